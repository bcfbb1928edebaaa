/*
 * Lists each type in the assembly that defines IMazeMapGenerator that implements that interface,
 * selects the first one, and starts the seed at a random value. After OK the caller reads
 * Generator and Seed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.Generators;

namespace GrapeCity.Competition.Maze.UI
{
	/// <summary>
	/// Chooses one of the map generators of MazeGenerator.dll, listed by name, and a seed.
	/// </summary>
	internal class GenerateMazeDialog : Form
	{
		private Label labelGenerator;
		private ComboBox comboGenerator;
		private Label labelSeed;
		private NumericUpDown numericSeed;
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
			labelGenerator = new Label();
			comboGenerator = new ComboBox();
			labelSeed = new Label();
			numericSeed = new NumericUpDown();
			buttonOK = new Button();
			buttonCancel = new Button();
			((System.ComponentModel.ISupportInitialize)numericSeed).BeginInit();
			SuspendLayout();
			// 
			// labelGenerator
			// 
			labelGenerator.AutoSize = true;
			labelGenerator.Location = new Point(12, 15);
			labelGenerator.Name = "labelGenerator";
			labelGenerator.Size = new Size(33, 13);
			labelGenerator.Text = "Style:";
			// 
			// comboGenerator
			// 
			comboGenerator.DropDownStyle = ComboBoxStyle.DropDownList;
			comboGenerator.Location = new Point(60, 12);
			comboGenerator.MaxDropDownItems = 20;
			comboGenerator.Name = "comboGenerator";
			comboGenerator.Size = new Size(210, 21);
			comboGenerator.Sorted = true;
			comboGenerator.TabIndex = 0;
			// 
			// labelSeed
			// 
			labelSeed.AutoSize = true;
			labelSeed.Location = new Point(12, 45);
			labelSeed.Name = "labelSeed";
			labelSeed.Size = new Size(35, 13);
			labelSeed.Text = "Seed:";
			// 
			// numericSeed
			// 
			numericSeed.Location = new Point(60, 43);
			numericSeed.Maximum = int.MaxValue;
			numericSeed.Name = "numericSeed";
			numericSeed.Size = new Size(120, 20);
			numericSeed.TabIndex = 1;
			// 
			// buttonOK
			// 
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(114, 80);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(75, 23);
			buttonOK.TabIndex = 2;
			buttonOK.Text = "Generate";
			buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(195, 80);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.TabIndex = 3;
			buttonCancel.Text = "Cancel";
			buttonCancel.UseVisualStyleBackColor = true;
			// 
			// GenerateMazeDialog
			// 
			AcceptButton = buttonOK;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonCancel;
			ClientSize = new Size(284, 115);
			Controls.Add(labelGenerator);
			Controls.Add(comboGenerator);
			Controls.Add(labelSeed);
			Controls.Add(numericSeed);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "GenerateMazeDialog";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Generate Maze";
			((System.ComponentModel.ISupportInitialize)numericSeed).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		internal GenerateMazeDialog()
		{
			InitializeComponent();

			foreach (Type type in typeof(IMazeMapGenerator).Assembly.GetTypes())
			{
				if (type.GetInterface("IMazeMapGenerator") == typeof(IMazeMapGenerator))
				{
					comboGenerator.Items.Add(new MazeGenerator(type));
				}
			}
			if (comboGenerator.Items.Count > 0)
				comboGenerator.SelectedIndex = 0;

			// Random.Next returns 0 up to int.MaxValue - 1, which lies inside the box's default
			// minimum of 0 and its maximum of int.MaxValue.
			numericSeed.Value = new Random().Next();
		}

		internal Type Generator
		{
			// Needs a selected item, and the constructor selects one only when at least one
			// generator was found.
			get { return ((MazeGenerator)comboGenerator.SelectedItem).Type; }
		}

		internal int Seed
		{
			get { return (int)numericSeed.Value; }
		}
	}
}
