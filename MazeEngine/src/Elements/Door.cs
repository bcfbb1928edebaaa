/*
 * A map cell that admits an explorer only while unlocked. It starts locked, Open and Close flip
 * the lock flag, and Clone carries the current lock state onto the copy built for another map.
 */
using System;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine.Elements
{
	[Serializable]
	public class Door : MazeElement
	{
		bool m_locked = true;

		public Door(IMazeMap mazeMap)
			: base(mazeMap)
		{ }

		public override MazeElement Clone(IMazeMap map)
		{
			Door door  = new Door(map);
			door.m_locked = this.m_locked;

			return door;
		}

		public bool IsLocked
		{
			get { return m_locked; }
			set { m_locked = value; }
		}

		public override PositionInfo ElementInfo
		{
			get { return PositionInfo.Door; }
		}

		public void Open()
		{
			m_locked = false;
		}

		public void Close()
		{
			m_locked = true;
		}
		
		public override bool CanExplorerIn(IMazeExplorer explorer)
		{
			return !m_locked;
		}
	}
}
