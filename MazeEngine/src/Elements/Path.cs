/*
 * An open map cell that any explorer may enter. MazeMap fills every cell other than the entrance
 * and exit with one, and Clone rebinds a fresh instance to the given map because it holds no
 * state.
 */
using System;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine.Elements
{
	/// <summary>
	/// The Path Maze Element
	/// </summary>
	[Serializable]
	public class Path : MazeElement
	{
		public Path(IMazeMap mazeMap)
			: base(mazeMap)
		{ }

		public override MazeElement Clone(IMazeMap map)
		{
			return new Path(map);
		}

		public override PositionInfo ElementInfo
		{
			get { return PositionInfo.Path; }
		}

		#region as MazeElement
		public override bool CanExplorerIn(IMazeExplorer explorer)
		{
			return true;
		}

		#endregion
	}
}
