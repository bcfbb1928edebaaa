/*
 * Lets a person drive the explorer: each Think call opens a modal key-control dialog and blocks
 * until it closes, and the other callbacks do nothing.
 */
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Debuger
{
	[Name("Manual Control Walker")]
	[Author("GrapeCity")]
	public class ManualAI : IMazeAI
	{
		#region IMazeAI Members

		public void Initialize()
		{

		}

		public void Terminate()
		{

		}

		public void Think(IMaze maze, IExplorer explorer)
		{
			using (ManualControlDialog dialog = new ManualControlDialog(maze, explorer))
				dialog.ShowDialog();
		}

		public void Hear(string name, string message, object information)
		{

		}

		#endregion
	}
}
