/*
 * A cell that admits any explorer and, when its stay hook runs, moves that explorer to a stored
 * target position. The target defaults to a new position built from the map's entrance, and Clone
 * gives the new map's transport the same target.
 */
using System;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine.Elements
{
	[Serializable]
	public class Transport : MazeElement
	{
		Position m_transportTo;

		public Transport(IMazeMap mazeMap)
			: base (mazeMap)
		{
			m_transportTo = new Position(mazeMap.Entrance);
		}

		public override MazeElement Clone(IMazeMap map)
		{
			Transport transport = new Transport(map);
			transport.TransportTo = TransportTo;

			return transport;
		}

		public override PositionInfo ElementInfo
		{
			get { return PositionInfo.Transport; }
		}

		public Position TransportTo
		{
			get { return m_transportTo; }
			set { m_transportTo = value; }
		}

		#region as MazeElement
		public override bool CanExplorerIn(IMazeExplorer explorer)
		{
			return true;
		}

		public override void OnExplorerStay(IMazeExplorer explorer)
		{
			// An off-grid target leaves the explorer where it is.
			if(!MazeMap.IsValidPosition(TransportTo))
				return;

			IMobile mobile = (IMobile)explorer;

			mobile.X = TransportTo.X;
			mobile.Y = TransportTo.Y;
		}

		#endregion

	}
}
