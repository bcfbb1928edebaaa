/*
 * A blocking map cell that keeps the base rule refusing entry. MazeMap.GetElement also returns a
 * fresh Wall for any off-grid coordinate.
 */
using System;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine.Elements
{
	[Serializable]
	public class Wall : MazeElement
	{
		public Wall(IMazeMap mazeMap)
			: base(mazeMap)
		{ }

		public override MazeElement Clone(IMazeMap map)
		{
			return new Wall(map);
		}

		public override PositionInfo ElementInfo
		{
			get { return PositionInfo.Wall; }
		}
	}
}
