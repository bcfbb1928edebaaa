/*
 * A small modal window that turns key presses into explorer moves. W/A/S/D arrive through KeyPress
 * and the arrow keys through KeyDown, and KeyPreview lets the form see them before its label does.
 * After every move, AutoClose compares the explorer with the maze exit and closes the window on a
 * match, which ends the ShowDialog call that opened it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Debuger
{
	public class ManualControlDialog : Form
	{
		readonly IExplorer explorer;
		readonly IMaze maze;

		public ManualControlDialog(IMaze maze, IExplorer explorer)
		{
			InitializeComponent();

			this.maze = maze;
			this.explorer = explorer;
		}

		private void ManualControlDialog_Load(object sender, EventArgs e)
		{
			this.Text = explorer.Name;
		}

		/// <summary>
		/// Letters are matched in either case, and any other character is ignored.
		/// </summary>
		private void ManualControlDialog_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 'W' || e.KeyChar == 'w')
			{
				explorer.Move(Direction.Up);

				AutoClose();

				return;
			}

			if (e.KeyChar == 'S' || e.KeyChar == 's')
			{
				explorer.Move(Direction.Down);

				AutoClose();

				return;
			}

			if (e.KeyChar == 'A' || e.KeyChar == 'a')
			{
				explorer.Move(Direction.Left);

				AutoClose();

				return;
			}

			if (e.KeyChar == 'D' || e.KeyChar == 'd')
			{
				explorer.Move(Direction.Right);

				AutoClose();

				return;
			}
		}

		/// <summary>
		/// Arrow keys raise KeyDown but produce no KeyPress character, so one key press never moves
		/// the explorer twice.
		/// </summary>
		private void ManualControlDialog_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Up)
			{
				explorer.Move(Direction.Up);

				AutoClose();

				return;
			}

			if (e.KeyCode == Keys.Down)
			{
				explorer.Move(Direction.Down);

				AutoClose();

				return;
			}

			if (e.KeyCode == Keys.Left)
			{
				explorer.Move(Direction.Left);

				AutoClose();

				return;
			}

			if (e.KeyCode == Keys.Right)
			{
				explorer.Move(Direction.Right);

				AutoClose();

				return;
			}
		}

		/// <summary>
		/// The exit test compares coordinates only, and until they match the window stays open for
		/// more moves.
		/// </summary>
		private void AutoClose()
		{
			if (explorer.X == maze.Exit.X && explorer.Y == maze.Exit.Y)
			{
				MessageBox.Show("You slove the maze!!!");

				Close();
			}
		}

		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(13, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(115, 42);
			this.label1.TabIndex = 0;
			this.label1.Text = "Active this form and use Arrow Key to control the explorer.";
			// 
			// ManualControlDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(131, 67);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "ManualControlDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Manual Control";
			this.Load += new System.EventHandler(this.ManualControlDialog_Load);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ManualControlDialog_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ManualControlDialog_KeyDown);
			this.ResumeLayout(false);

		}
		private Label label1;
	}
}
