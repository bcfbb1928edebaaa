using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Debuger
{
	partial class ScriptEditorDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ScriptEditorDialog));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.runToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.compileToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.languageToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.scriptTextBox = new System.Windows.Forms.TextBox();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.toolStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.runToolStripButton,
						this.saveToolStripButton,
						this.compileToolStripButton,
						this.toolStripSeparator1,
						this.toolStripLabel1,
						this.languageToolStripComboBox});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(709, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// runToolStripButton
			// 
			this.runToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("runToolStripButton.Image")));
			this.runToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.runToolStripButton.Name = "runToolStripButton";
			this.runToolStripButton.Size = new System.Drawing.Size(49, 22);
			this.runToolStripButton.Text = "Run";
			this.runToolStripButton.Click += new System.EventHandler(this.runToolStripButton_Click);
			// 
			// saveToolStripButton
			// 
			this.saveToolStripButton.Enabled = false;
			this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
			this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveToolStripButton.Name = "saveToolStripButton";
			this.saveToolStripButton.Size = new System.Drawing.Size(52, 22);
			this.saveToolStripButton.Text = "Save";
			this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
			// 
			// compileToolStripButton
			// 
			this.compileToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("compileToolStripButton.Image")));
			this.compileToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.compileToolStripButton.Name = "compileToolStripButton";
			this.compileToolStripButton.Size = new System.Drawing.Size(71, 22);
			this.compileToolStripButton.Text = "Compile";
			this.compileToolStripButton.Click += new System.EventHandler(this.compileToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(63, 22);
			this.toolStripLabel1.Text = "Language:";
			// 
			// languageToolStripComboBox
			// 
			this.languageToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.languageToolStripComboBox.Name = "languageToolStripComboBox";
			this.languageToolStripComboBox.Size = new System.Drawing.Size(250, 25);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.toolStripStatusLabel});
			this.statusStrip1.Location = new System.Drawing.Point(0, 482);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(709, 22);
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
			// 
			// scriptTextBox
			// 
			this.scriptTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scriptTextBox.Font = new System.Drawing.Font("Verdana", 9.36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.scriptTextBox.Location = new System.Drawing.Point(0, 25);
			this.scriptTextBox.Multiline = true;
			this.scriptTextBox.Name = "scriptTextBox";
			this.scriptTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.scriptTextBox.Size = new System.Drawing.Size(709, 457);
			this.scriptTextBox.TabIndex = 2;
			this.scriptTextBox.Text = resources.GetString("scriptTextBox.Text");
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Filter = "AI Assembly(*.dll)|*.dll";
			this.saveFileDialog.InitialDirectory = "c:\\";
			this.saveFileDialog.Title = "Save Assembly";
			// 
			// ScriptEditorDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(709, 504);
			this.Controls.Add(this.scriptTextBox);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "ScriptEditorDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Maze Script Editor";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		private ToolStrip toolStrip1;
		private StatusStrip statusStrip1;
		private ToolStripButton runToolStripButton;
		private TextBox scriptTextBox;
		private ToolStripStatusLabel toolStripStatusLabel;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripLabel toolStripLabel1;
		private ToolStripComboBox languageToolStripComboBox;
		private ToolStripButton saveToolStripButton;
		private SaveFileDialog saveFileDialog;
		private ToolStripButton compileToolStripButton;

		#endregion

	}
}
