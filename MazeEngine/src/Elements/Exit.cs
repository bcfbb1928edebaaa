/*
 * A map cell marking the exit. It always admits an explorer and holds no state, so Clone simply
 * builds a new exit bound to the target map.
 */
using System;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine.Elements
{
	[Serializable]
	public class Exit : MazeElement
	{
		public Exit(IMazeMap mazeMap)
			: base(mazeMap)
		{ }

		public override MazeElement Clone(IMazeMap map)
		{
			return new Exit(map);
		}

		public override PositionInfo ElementInfo
		{
			get { return PositionInfo.Exit; }
		}

		public override bool CanExplorerIn(IMazeExplorer explorer)
		{
			return true;
		}
	}
}
