/*
 * Collects a maze name, a width and height from 5 to 200, and, when the box is checked, entrance
 * and exit coordinates whose upper bounds follow the size. The caller reads the values after OK.
 * Entrance and Exit are built whenever they are asked for, so HasEntranceExit decides whether they
 * count.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.UI
{
	/// <summary>
	/// Asks for a new maze's name and size, and for its entrance and exit when they are to be set.
	/// </summary>
	internal class NewMazeDialog : Form
	{
		private Label labelName;
		private TextBox textName;
		private Label labelWidth;
		private NumericUpDown numericWidth;
		private Label labelHeight;
		private NumericUpDown numericHeight;
		private CheckBox checkEntranceExit;
		private Label labelEntrance;
		private NumericUpDown numericEntranceX;
		private NumericUpDown numericEntranceY;
		private Label labelExit;
		private NumericUpDown numericExitX;
		private NumericUpDown numericExitY;
		private Button buttonOK;
		private Button buttonCancel;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			labelName = new Label();
			textName = new TextBox();
			labelWidth = new Label();
			numericWidth = new NumericUpDown();
			labelHeight = new Label();
			numericHeight = new NumericUpDown();
			checkEntranceExit = new CheckBox();
			labelEntrance = new Label();
			numericEntranceX = new NumericUpDown();
			numericEntranceY = new NumericUpDown();
			labelExit = new Label();
			numericExitX = new NumericUpDown();
			numericExitY = new NumericUpDown();
			buttonOK = new Button();
			buttonCancel = new Button();
			((System.ComponentModel.ISupportInitialize)numericWidth).BeginInit();
			((System.ComponentModel.ISupportInitialize)numericHeight).BeginInit();
			((System.ComponentModel.ISupportInitialize)numericEntranceX).BeginInit();
			((System.ComponentModel.ISupportInitialize)numericEntranceY).BeginInit();
			((System.ComponentModel.ISupportInitialize)numericExitX).BeginInit();
			((System.ComponentModel.ISupportInitialize)numericExitY).BeginInit();
			SuspendLayout();
			// 
			// labelName
			// 
			labelName.AutoSize = true;
			labelName.Location = new Point(12, 15);
			labelName.Name = "labelName";
			labelName.Size = new Size(38, 13);
			labelName.Text = "Name:";
			// 
			// textName
			// 
			textName.Location = new Point(100, 12);
			textName.Name = "textName";
			textName.Size = new Size(170, 20);
			textName.TabIndex = 0;
			textName.Text = "New Maze";
			// 
			// labelWidth
			// 
			labelWidth.AutoSize = true;
			labelWidth.Location = new Point(12, 43);
			labelWidth.Name = "labelWidth";
			labelWidth.Size = new Size(38, 13);
			labelWidth.Text = "Width:";
			// 
			// numericWidth
			// 
			numericWidth.Location = new Point(100, 41);
			numericWidth.Maximum = 200;
			numericWidth.Minimum = 5;
			numericWidth.Name = "numericWidth";
			numericWidth.Size = new Size(60, 20);
			numericWidth.TabIndex = 1;
			numericWidth.Value = 21;
			numericWidth.ValueChanged += numericSize_ValueChanged;
			// 
			// labelHeight
			// 
			labelHeight.AutoSize = true;
			labelHeight.Location = new Point(12, 71);
			labelHeight.Name = "labelHeight";
			labelHeight.Size = new Size(41, 13);
			labelHeight.Text = "Height:";
			// 
			// numericHeight
			// 
			numericHeight.Location = new Point(100, 69);
			numericHeight.Maximum = 200;
			numericHeight.Minimum = 5;
			numericHeight.Name = "numericHeight";
			numericHeight.Size = new Size(60, 20);
			numericHeight.TabIndex = 2;
			numericHeight.Value = 15;
			numericHeight.ValueChanged += numericSize_ValueChanged;
			// 
			// checkEntranceExit
			// 
			checkEntranceExit.AutoSize = true;
			checkEntranceExit.Location = new Point(15, 100);
			checkEntranceExit.Name = "checkEntranceExit";
			checkEntranceExit.Size = new Size(137, 17);
			checkEntranceExit.TabIndex = 3;
			checkEntranceExit.Text = "Set entrance and exit";
			checkEntranceExit.UseVisualStyleBackColor = true;
			checkEntranceExit.CheckedChanged += checkEntranceExit_CheckedChanged;
			// 
			// labelEntrance
			// 
			labelEntrance.AutoSize = true;
			labelEntrance.Location = new Point(12, 130);
			labelEntrance.Name = "labelEntrance";
			labelEntrance.Size = new Size(80, 13);
			labelEntrance.Text = "Entrance X, Y:";
			// 
			// numericEntranceX
			// 
			numericEntranceX.Enabled = false;
			numericEntranceX.Location = new Point(100, 128);
			numericEntranceX.Name = "numericEntranceX";
			numericEntranceX.Size = new Size(60, 20);
			numericEntranceX.TabIndex = 4;
			// 
			// numericEntranceY
			// 
			numericEntranceY.Enabled = false;
			numericEntranceY.Location = new Point(170, 128);
			numericEntranceY.Name = "numericEntranceY";
			numericEntranceY.Size = new Size(60, 20);
			numericEntranceY.TabIndex = 5;
			// 
			// labelExit
			// 
			labelExit.AutoSize = true;
			labelExit.Location = new Point(12, 158);
			labelExit.Name = "labelExit";
			labelExit.Size = new Size(56, 13);
			labelExit.Text = "Exit X, Y:";
			// 
			// numericExitX
			// 
			numericExitX.Enabled = false;
			numericExitX.Location = new Point(100, 156);
			numericExitX.Name = "numericExitX";
			numericExitX.Size = new Size(60, 20);
			numericExitX.TabIndex = 6;
			// 
			// numericExitY
			// 
			numericExitY.Enabled = false;
			numericExitY.Location = new Point(170, 156);
			numericExitY.Name = "numericExitY";
			numericExitY.Size = new Size(60, 20);
			numericExitY.TabIndex = 7;
			// 
			// buttonOK
			// 
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(114, 195);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(75, 23);
			buttonOK.TabIndex = 8;
			buttonOK.Text = "OK";
			buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(195, 195);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.TabIndex = 9;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// NewMazeDialog
			// 
			AcceptButton = buttonOK;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new Size(284, 230);
			Controls.Add(labelName);
			Controls.Add(textName);
			Controls.Add(labelWidth);
			Controls.Add(numericWidth);
			Controls.Add(labelHeight);
			Controls.Add(numericHeight);
			Controls.Add(checkEntranceExit);
			Controls.Add(labelEntrance);
			Controls.Add(numericEntranceX);
			Controls.Add(numericEntranceY);
			Controls.Add(labelExit);
			Controls.Add(numericExitX);
			Controls.Add(numericExitY);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "NewMazeDialog";
			StartPosition = FormStartPosition.CenterParent;
			Text = "New Maze";
			((System.ComponentModel.ISupportInitialize)numericWidth).EndInit();
			((System.ComponentModel.ISupportInitialize)numericHeight).EndInit();
			((System.ComponentModel.ISupportInitialize)numericEntranceX).EndInit();
			((System.ComponentModel.ISupportInitialize)numericEntranceY).EndInit();
			((System.ComponentModel.ISupportInitialize)numericExitX).EndInit();
			((System.ComponentModel.ISupportInitialize)numericExitY).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		internal NewMazeDialog()
		{
			InitializeComponent();
			// The size boxes get their handlers only after their values are set, so this call
			// gives the coordinate boxes their first bounds: 21 x 15 allows X up to 20 and Y up to
			// 14.
			numericSize_ValueChanged(this, System.EventArgs.Empty);
			// The map's own defaults: the entrance at the bottom-right corner, the exit at the
			// top-left.
			numericEntranceX.Value = numericEntranceX.Maximum;
			// With the default size the entrance starts at (20, 14), and the exit stays at (0, 0).
			numericEntranceY.Value = numericEntranceY.Maximum;
		}

		internal string MazeName
		{
			get { return textName.Text; }
		}

		internal int MazeWidth
		{
			get { return (int)numericWidth.Value; }
		}

		internal int MazeHeight
		{
			get { return (int)numericHeight.Value; }
		}

		/// <summary>
		/// Whether the maze is made with the entrance and exit given here.
		/// </summary>
		internal bool HasEntranceExit
		{
			get { return checkEntranceExit.Checked; }
		}

		internal IPosition Entrance
		{
			get { return new Position((int)numericEntranceX.Value, (int)numericEntranceY.Value); }
		}

		internal IPosition Exit
		{
			get { return new Position((int)numericExitX.Value, (int)numericExitY.Value); }
		}

		/// <summary>
		/// Keeps the entrance and exit on the map.
		/// </summary>
		private void numericSize_ValueChanged(object sender, System.EventArgs e)
		{
			// Shrinking the maze lowers the maximum, and NumericUpDown pulls a larger value down
			// to it: a width of 10 caps X at 9, so an entrance X of 20 becomes 9.
			numericEntranceX.Maximum = numericExitX.Maximum = numericWidth.Value - 1;
			numericEntranceY.Maximum = numericExitY.Maximum = numericHeight.Value - 1;
		}

		private void checkEntranceExit_CheckedChanged(object sender, System.EventArgs e)
		{
			numericEntranceX.Enabled = numericEntranceY.Enabled = checkEntranceExit.Checked;
			numericExitX.Enabled = numericExitY.Enabled = checkEntranceExit.Checked;
		}
	}
}
