/*
 * Entry point: sets up Windows Forms and runs the main maze form on an STA thread.
 */
using System;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.UI;

namespace GrapeCity.Competition.Maze
{
	internal class App
	{
		[STAThread]
		private static void Main()
		{
			Control.CheckForIllegalCrossThreadCalls = false;
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MazeGameForm());

		}
	}
}
