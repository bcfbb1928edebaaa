/*
 * A map cell marking where explorers start. It always admits an explorer and holds no state, so
 * Clone just builds a fresh entrance bound to the given map.
 */
using System;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine.Elements
{
	[Serializable]
	public class Entrance : MazeElement
	{
		public Entrance(IMazeMap mazeMap)
			: base(mazeMap)
		{ }

		public override MazeElement Clone(IMazeMap map)
		{
			return new Entrance(map);
		}

		public override PositionInfo ElementInfo
		{
			get { return PositionInfo.Entrance; }
		}

		public override bool CanExplorerIn(IMazeExplorer explorer)
		{
			return true;
		}
	}
}
