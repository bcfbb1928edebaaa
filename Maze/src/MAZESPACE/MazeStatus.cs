/*
 * Holds a read-only snapshot of a maze's name, size, file, exit, reached and total block counts,
 * and its explorers, for the status view. ToString renders the maze part as text. Explorers hands
 * out the array itself, which the main window then sorts in place.
 */
using System.Text;
using GrapeCity.Competition.Maze;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace MAZESPACE
{
	/// <summary>
	/// What the status view shows of the maze and its explorers at one moment.
	/// </summary>
	internal class MazeStatus
	{
		private readonly string name;
		private readonly int width;
		private readonly int height;
		private readonly string fileName;
		private readonly IPosition exit;
		private readonly int reachBlocks;
		private readonly int totalBlocks;
		private readonly MazeExplorer[] explorers;

		/// <summary>
		/// The status without a maze.
		/// </summary>
		internal MazeStatus(string fileName)
			: this(null, 0, 0, fileName, null, 0, 0, new MazeExplorer[0])
		{
		}

		internal MazeStatus(string name, int width, int height, string fileName, IPosition exit, int reachBlocks,
		                    int totalBlocks, MazeExplorer[] explorers)
		{
			this.name = name;
			this.width = width;
			this.height = height;
			this.fileName = fileName;
			this.exit = exit;
			this.reachBlocks = reachBlocks;
			this.totalBlocks = totalBlocks;
			this.explorers = explorers;
		}

		internal int ReachBlocks
		{
			get { return reachBlocks; }
		}

		internal MazeExplorer[] Explorers
		{
			get { return explorers; }
		}

		public override string ToString()
		{
			// A null name, which the one-argument constructor gives, shows only "No maze."
			// whatever the file name is.
			if (name == null)
				return "No maze.";

			StringBuilder text = new StringBuilder();
			text.AppendFormat("Maze: {0}\r\n", name);
			text.AppendFormat("Size: {0} x {1}\r\n", width, height);
			text.AppendFormat("File: {0}\r\n", fileName);
			text.AppendFormat("Exit: {0}\r\n", exit);
			// With 12 of 40 blocks reached this line reads "Reached: 12 / 40 blocks", and no line
			// break follows it.
			text.AppendFormat("Reached: {0} / {1} blocks", reachBlocks, totalBlocks);
			return text.ToString();
		}
	}
}
