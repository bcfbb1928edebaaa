/*
 * A maze cell that explorers can always enter and that, while an explorer stays on it, acts on
 * every linked position holding a Door. Depending on Style it opens, closes or toggles each door.
 * Clone gives a trigger bound to another map its own door list and the same style.
 */
using System;
using System.Collections.Generic;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine.Elements
{
	[Serializable]
	public class Trigger : MazeElement
	{
		private readonly List<Position> m_doors=new List<Position>();
		/// <summary>
		/// By default the trigger toggles each linked door.
		/// </summary>
		private TriggerStyle m_style=TriggerStyle.OpenOrClose;

		public Trigger(IMazeMap mazeMap)
			:base(mazeMap)
		{}

		public override MazeElement Clone(IMazeMap map)
		{
			Trigger result=new Trigger(map);

			// The clone gets its own list, so linking or unlinking on one trigger leaves the other
			// unchanged.
			result.m_doors.AddRange(m_doors);
			result.m_style=m_style;

			return result;
		}
		public List<Position> Doors
		{
			get{return m_doors;}
		}
		public override PositionInfo ElementInfo
		{
			get{return PositionInfo.Trigger;}
		}
		
		/// <summary>
		///  陷阱生效的效果
        /// 范围-打开、始终关闭、智能关
		/// </summary>
		public TriggerStyle Style
		{
			get{return m_style;}
			set{m_style=value;}
		}

		public void Link(IPosition doorPosition)
		{
			// Wrapping the position in a new Position means the list stores Position values rather
			// than the caller's IPosition.
			Position door=new Position(doorPosition);
			if(!Doors.Contains(door))
				Doors.Add(door);
		}

		public void UnLink(IPosition doorPosition)
		{
			Position door=new Position(doorPosition);
			if(Doors.Contains(door))
				Doors.Remove(door);
		}

		public override bool CanExplorerIn(IMazeExplorer explorer)
		{
			return true;
		}

		public override void OnExplorerStay(IMazeExplorer explorer)
		{
			foreach(Position position in Doors)
			{
				// Linked positions that do not currently hold a Door are skipped.
				Door door=MazeMap.GetElement(position) as Door;
				if(door!=null)
				{
					if(Style==TriggerStyle.OpenOrClose)
					{
						// A locked door is opened and an unlocked door is closed.
						if(door.IsLocked)
							door.Open();
						else
							door.Close();
					}
					else if(Style==TriggerStyle.AlwaysClose)
					{
						door.Close();
					}
					else
					{
						// The remaining style, AlwaysOpen, opens the door.
						door.Open();
					}
				}
			}
		}
	}
}
