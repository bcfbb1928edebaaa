/*
 * Dialog for editing a MazeSkin's block colours. On Load, each of the nine pickers takes the
 * skin's colour for its block. OK writes every picker back into the same skin object the caller
 * passed in, and Cancel closes without writing. Default fills the pickers with the skin's default
 * colours without committing them.
 */
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.EmbeddedEngine;
using MAZESPACE;

namespace GrapeCity.Competition.Maze.UI
{
	internal class BlockColorDialog : Form
	{
        private Button buttonCancel;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Controls.ColorPicker colorPath;
        private Controls.ColorPicker colorWall;
        private Controls.ColorPicker colorTrigger;
        private Controls.ColorPicker colorDoorOpen;
        private Controls.ColorPicker colorDoorLocked;
        private Controls.ColorPicker colorEntrance;
        private Controls.ColorPicker colorExit;
        private Label label8;
        private Controls.ColorPicker colorExplorer;
        private Label label12;
        private Controls.ColorPicker colorTransport;
        private Button buttonOK;
        private Button buttonReset;
		/// <summary>
		/// Shared with the caller and changed only by SaveColors.
		/// </summary>
		private readonly MazeSkin skin;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: every picker starts black until LoadColors replaces the colours when
		/// the form loads.
		/// </summary>
		private void InitializeComponent()
		{
			buttonCancel = new Button();
			tableLayoutPanel1 = new TableLayoutPanel();
			label1 = new Label();
			colorPath = new Controls.ColorPicker();
			label2 = new Label();
			colorWall = new Controls.ColorPicker();
			label5 = new Label();
			colorDoorLocked = new Controls.ColorPicker();
			label4 = new Label();
			colorDoorOpen = new Controls.ColorPicker();
			label3 = new Label();
			colorTrigger = new Controls.ColorPicker();
			label12 = new Label();
			colorTransport = new Controls.ColorPicker();
			label6 = new Label();
			colorEntrance = new Controls.ColorPicker();
			label7 = new Label();
			colorExit = new Controls.ColorPicker();
			label8 = new Label();
			colorExplorer = new Controls.ColorPicker();
			buttonOK = new Button();
			buttonReset = new Button();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(280, 387);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(95, 32);
			buttonCancel.TabIndex = 0;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			buttonCancel.Click += buttonCancel_Click;
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.ColumnCount = 4;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70F));
			tableLayoutPanel1.Controls.Add(label1, 0, 0);
			tableLayoutPanel1.Controls.Add(colorPath, 1, 0);
			tableLayoutPanel1.Controls.Add(label2, 2, 0);
			tableLayoutPanel1.Controls.Add(colorWall, 3, 0);
			tableLayoutPanel1.Controls.Add(label5, 2, 1);
			tableLayoutPanel1.Controls.Add(colorDoorLocked, 3, 1);
			tableLayoutPanel1.Controls.Add(label4, 0, 1);
			tableLayoutPanel1.Controls.Add(colorDoorOpen, 1, 1);
			tableLayoutPanel1.Controls.Add(label3, 0, 2);
			tableLayoutPanel1.Controls.Add(colorTrigger, 1, 2);
			tableLayoutPanel1.Controls.Add(label12, 0, 3);
			tableLayoutPanel1.Controls.Add(colorTransport, 1, 3);
			tableLayoutPanel1.Controls.Add(label6, 0, 5);
			tableLayoutPanel1.Controls.Add(colorEntrance, 1, 5);
			tableLayoutPanel1.Controls.Add(label7, 0, 6);
			tableLayoutPanel1.Controls.Add(colorExit, 1, 6);
			tableLayoutPanel1.Controls.Add(label8, 2, 5);
			tableLayoutPanel1.Controls.Add(colorExplorer, 3, 5);
			tableLayoutPanel1.Location = new Point(35, 35);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 8;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			tableLayoutPanel1.Size = new Size(340, 320);
			tableLayoutPanel1.TabIndex = 1;
			// 
			// label1
			// 
			label1.Anchor = AnchorStyles.None;
			label1.AutoSize = true;
			label1.Location = new Point(34, 12);
			label1.Name = "label1";
			label1.Size = new Size(32, 15);
			label1.TabIndex = 0;
			label1.Text = "Path";
			// 
			// colorPath
			// 
			colorPath.Anchor = AnchorStyles.None;
			colorPath.BackColor = Color.Black;
			colorPath.Cursor = Cursors.Hand;
			colorPath.Location = new Point(119, 4);
			colorPath.Name = "colorPath";
			colorPath.SelectedColor = Color.Black;
			colorPath.Size = new Size(32, 32);
			colorPath.TabIndex = 1;
			// 
			// label2
			// 
			label2.Anchor = AnchorStyles.None;
			label2.AutoSize = true;
			label2.Location = new Point(204, 12);
			label2.Name = "label2";
			label2.Size = new Size(31, 15);
			label2.TabIndex = 0;
			label2.Text = "Wall";
			// 
			// colorWall
			// 
			colorWall.Anchor = AnchorStyles.None;
			colorWall.BackColor = Color.Black;
			colorWall.Cursor = Cursors.Hand;
			colorWall.Location = new Point(289, 4);
			colorWall.Name = "colorWall";
			colorWall.SelectedColor = Color.Black;
			colorWall.Size = new Size(32, 32);
			colorWall.TabIndex = 1;
			// 
			// label5
			// 
			label5.Anchor = AnchorStyles.None;
			label5.AutoSize = true;
			label5.Location = new Point(177, 52);
			label5.Name = "label5";
			label5.Size = new Size(85, 15);
			label5.TabIndex = 0;
			label5.Text = "Door (Locked)";
			// 
			// colorDoorLocked
			// 
			colorDoorLocked.Anchor = AnchorStyles.None;
			colorDoorLocked.BackColor = Color.Black;
			colorDoorLocked.Cursor = Cursors.Hand;
			colorDoorLocked.Location = new Point(289, 44);
			colorDoorLocked.Name = "colorDoorLocked";
			colorDoorLocked.SelectedColor = Color.Black;
			colorDoorLocked.Size = new Size(32, 32);
			colorDoorLocked.TabIndex = 1;
			// 
			// label4
			// 
			label4.Anchor = AnchorStyles.None;
			label4.AutoSize = true;
			label4.Location = new Point(12, 52);
			label4.Name = "label4";
			label4.Size = new Size(75, 15);
			label4.TabIndex = 0;
			label4.Text = "Door (Open)";
			// 
			// colorDoorOpen
			// 
			colorDoorOpen.Anchor = AnchorStyles.None;
			colorDoorOpen.BackColor = Color.Black;
			colorDoorOpen.Cursor = Cursors.Hand;
			colorDoorOpen.Location = new Point(119, 44);
			colorDoorOpen.Name = "colorDoorOpen";
			colorDoorOpen.SelectedColor = Color.Black;
			colorDoorOpen.Size = new Size(32, 32);
			colorDoorOpen.TabIndex = 1;
			// 
			// label3
			// 
			label3.Anchor = AnchorStyles.None;
			label3.AutoSize = true;
			label3.Location = new Point(27, 92);
			label3.Name = "label3";
			label3.Size = new Size(46, 15);
			label3.TabIndex = 0;
			label3.Text = "Trigger";
			// 
			// colorTrigger
			// 
			colorTrigger.Anchor = AnchorStyles.None;
			colorTrigger.BackColor = Color.Black;
			colorTrigger.Cursor = Cursors.Hand;
			colorTrigger.Location = new Point(119, 84);
			colorTrigger.Name = "colorTrigger";
			colorTrigger.SelectedColor = Color.Black;
			colorTrigger.Size = new Size(32, 32);
			colorTrigger.TabIndex = 1;
			// 
			// label12
			// 
			label12.Anchor = AnchorStyles.None;
			label12.AutoSize = true;
			label12.Location = new Point(20, 132);
			label12.Name = "label12";
			label12.Size = new Size(59, 15);
			label12.TabIndex = 0;
			label12.Text = "Transport";
			// 
			// colorTransport
			// 
			colorTransport.Anchor = AnchorStyles.None;
			colorTransport.BackColor = Color.Black;
			colorTransport.Cursor = Cursors.Hand;
			colorTransport.Location = new Point(119, 124);
			colorTransport.Name = "colorTransport";
			colorTransport.SelectedColor = Color.Black;
			colorTransport.Size = new Size(32, 32);
			colorTransport.TabIndex = 1;
			// 
			// label6
			// 
			label6.Anchor = AnchorStyles.None;
			label6.AutoSize = true;
			label6.Location = new Point(22, 212);
			label6.Name = "label6";
			label6.Size = new Size(56, 15);
			label6.TabIndex = 0;
			label6.Text = "Entrance";
			// 
			// colorEntrance
			// 
			colorEntrance.Anchor = AnchorStyles.None;
			colorEntrance.BackColor = Color.Black;
			colorEntrance.Cursor = Cursors.Hand;
			colorEntrance.Location = new Point(119, 204);
			colorEntrance.Name = "colorEntrance";
			colorEntrance.SelectedColor = Color.Black;
			colorEntrance.Size = new Size(32, 32);
			colorEntrance.TabIndex = 1;
			// 
			// label7
			// 
			label7.Anchor = AnchorStyles.None;
			label7.AutoSize = true;
			label7.Location = new Point(36, 252);
			label7.Name = "label7";
			label7.Size = new Size(27, 15);
			label7.TabIndex = 0;
			label7.Text = "Exit";
			// 
			// colorExit
			// 
			colorExit.Anchor = AnchorStyles.None;
			colorExit.BackColor = Color.Black;
			colorExit.Cursor = Cursors.Hand;
			colorExit.Location = new Point(119, 244);
			colorExit.Name = "colorExit";
			colorExit.SelectedColor = Color.Black;
			colorExit.Size = new Size(32, 32);
			colorExit.TabIndex = 1;
			// 
			// label8
			// 
			label8.Anchor = AnchorStyles.None;
			label8.AutoSize = true;
			label8.Location = new Point(193, 212);
			label8.Name = "label8";
			label8.Size = new Size(53, 15);
			label8.TabIndex = 0;
			label8.Text = "Explorer";
			// 
			// colorExplorer
			// 
			colorExplorer.Anchor = AnchorStyles.None;
			colorExplorer.BackColor = Color.Black;
			colorExplorer.Cursor = Cursors.Hand;
			colorExplorer.Location = new Point(289, 204);
			colorExplorer.Name = "colorExplorer";
			colorExplorer.SelectedColor = Color.Black;
			colorExplorer.Size = new Size(32, 32);
			colorExplorer.TabIndex = 1;
			// 
			// buttonOK
			// 
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(179, 387);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(95, 32);
			buttonOK.TabIndex = 0;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			buttonOK.Click += buttonOK_Click;
			// 
			// buttonReset
			// 
			buttonReset.Location = new Point(35, 387);
			buttonReset.Name = "buttonReset";
			buttonReset.Size = new Size(95, 32);
			buttonReset.TabIndex = 0;
			buttonReset.Text = "Default";
			buttonReset.UseVisualStyleBackColor = true;
			buttonReset.Click += buttonReset_Click;
			// 
			// BlockColorDialog
			// 
			AcceptButton = buttonOK;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new Size(412, 441);
			Controls.Add(tableLayoutPanel1);
			Controls.Add(buttonReset);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "BlockColorDialog";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Block Colors";
			Load += BlockColorDialog_Load;
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		internal BlockColorDialog(MazeSkin skin)
		{
			InitializeComponent();
			// Assigned after InitializeComponent, which works because colours are first read in
			// the Load handler.
			this.skin = skin;
		}

		private void BlockColorDialog_Load(object sender, System.EventArgs e)
		{
			LoadColors();
		}

		private void LoadColors()
		{
			// The skin is indexed by the block's integer value and returns an object that is cast
			// to Color.
			colorPath.SelectedColor = (Color)skin[(int)MazeBLOCK.FLOOR];
			colorTrigger.SelectedColor = (Color)skin[(int)MazeBLOCK.TRIGGER];
			colorWall.SelectedColor = (Color)skin[(int)MazeBLOCK.WALL];
			colorExplorer.SelectedColor = (Color)skin[(int)MazeBLOCK.EXPLORER];
			colorExit.SelectedColor = (Color)skin[(int)MazeBLOCK.EXIT];
			colorEntrance.SelectedColor = (Color)skin[(int)MazeBLOCK.ENTRANCE];
			colorDoorOpen.SelectedColor = (Color)skin[(int)MazeBLOCK.DOOR_OPEN];
			colorDoorLocked.SelectedColor = (Color)skin[(int)MazeBLOCK.DOOR_LOCK];
            colorTransport.SelectedColor = (Color)skin[(int)MazeBLOCK.TRANSPORT];
		}

		private void SaveColors()
		{
			skin[(int)MazeBLOCK.FLOOR] = colorPath.SelectedColor;
			skin[(int)MazeBLOCK.TRIGGER] = colorTrigger.SelectedColor;
			skin[(int)MazeBLOCK.WALL] = colorWall.SelectedColor;
			skin[(int)MazeBLOCK.EXPLORER] = colorExplorer.SelectedColor;
			skin[(int)MazeBLOCK.EXIT] = colorExit.SelectedColor;
			skin[(int)MazeBLOCK.ENTRANCE] = colorEntrance.SelectedColor;
			skin[(int)MazeBLOCK.DOOR_OPEN] = colorDoorOpen.SelectedColor;
			skin[(int)MazeBLOCK.DOOR_LOCK] = colorDoorLocked.SelectedColor;
            skin[(int)MazeBLOCK.TRANSPORT] = colorTransport.SelectedColor;
		}

		/// <summary>
		/// Writes the colours before closing; the button's DialogResult of OK becomes the dialog's
		/// result.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			SaveColors();
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void buttonReset_Click(object sender, System.EventArgs e)
		{
			// Shows the default colours; the skin takes them only on OK.
			Color[] colors = skin.SkinColors;
			skin.ResetColor();
			LoadColors();
			skin.SkinColors = colors;
		}
	}
}
