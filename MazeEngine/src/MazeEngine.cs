/*
 * Registers explorers and their thinkers under unique names and answers the look, move and message
 * requests an explorer sends during a game. Each request enters through an explicit IMazeEngine
 * method and is routed to a protected virtual hook, so subclasses can add rules. A move is only
 * judged here and the position is not changed: it is allowed when the target admits the explorer,
 * the current cell lets it out, and the explorer can move.
 */
using System;
using System.Collections.Generic;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine
{
	public class MazeEngine : Maze2D, IMazeEngine
	{
		/// <summary>
		/// 使用指定参赛者信息生成一个游戏参赛者。
		/// </summary>
		/// <param name="thinkerType">参赛者所使用的编程算法。</param>
		public MazeExplorer CreateExplorer(Type thinkerType)
		{
			string thinkerName = NameAttribute.GetName(thinkerType);
			string explorerName;

			// Counts up from 1 until a name is free; with "Bot(1)" taken, the next explorer
			// becomes "Bot(2)".
			int order = 1;
			do
			{
				explorerName = string.Format("{0}({1})", thinkerName, order);
				++order;
			} while(Explorers.ContainsKey(explorerName));

			return CreateExplorer(explorerName, thinkerType);
		}

		/// <summary>
		/// 使用指定参赛者信息生成一个游戏参赛者。
		/// </summary>
		/// <param name="name">参赛者的名称，要求为唯一。</param>
		/// <param name="thinkerType">参赛者所使用的编程算法。</param>
		public MazeExplorer CreateExplorer(string name, Type thinkerType)
		{
			System.Diagnostics.Trace.Assert(!string.IsNullOrEmpty(name));

			if(thinkerType==null)
				throw new NullReferenceException("thinker type is null.");

			if(Explorers.ContainsKey(name))
				throw new InvalidOperationException(string.Format("The explorer '{0}' is already exists.", name));

			// The thinker is keyed by the explorer name, so each explorer gets its own thinker,
			// and RemoveExplorer finds it through explorer.Thinker.
			string thinkerName = name;
			try
			{
				MazeExplorer explorer = new MazeExplorer(name, thinkerName);
				Explorers.Add(name, explorer);

				if(!Thinkers.ContainsKey(thinkerName))
					Thinkers.Add(thinkerName, new Thinker(thinkerType));

				return explorer;
			}
			catch(Exception exception)
			{
				// Rolls back a partly made registration, for example when the thinker type cannot
				// be created, then rethrows the error wrapped.
				RemoveExplorer(name);

				throw new TypeInitializationException(thinkerName, exception);
			}
		}

		/// <summary>
		/// 删除一个参赛者。
		/// </summary>
		/// <param name="name">被删除的参赛者。</param>
		public void RemoveExplorer(string name)
		{
			if(Explorers.ContainsKey(name))
			{
				MazeExplorer explorer = Explorers[name];

				// Detaches the explorer from the engine before dropping it, with its thinker.
				if(explorer.InGame)
				{
					explorer.LeaveGame();
				}

				Explorers.Remove(name);
				Thinkers.Remove(explorer.Thinker);
			}
		}

		#region as IMazeEngine implement

		public MazeEngine(MazeMap maze)
			: base(maze)
		{ }

		void IMazeEngine.Say(MazeExplorer mazeExplorer, string message, object information)
		{
			OnExplorerSay(mazeExplorer, message, information);
		}
		protected virtual void OnExplorerSay(MazeExplorer e, string message, object information)
		{
			// Copied to an array first, so the loop walks a snapshot of the explorer table. The
			// speaker is skipped by name, and explorers without a thinker hear nothing.
			MazeExplorer[] explorers = new MazeExplorer[Explorers.Count];
			Explorers.Values.CopyTo(explorers, 0);

			foreach(MazeExplorer explorer in explorers)
			{
				if(explorer.Name == e.Name)
				{
					continue;
				}

				Thinker thinker;
				if(Thinkers.TryGetValue(explorer.Thinker, out thinker))
				{
					thinker.Hear(e.Name, message, information);
				}
			}
		}

		bool IMazeEngine.Wisper(MazeExplorer mazeExplorer, string name, string message, object information)
		{
			return OnExplorerWisper(mazeExplorer, name, message, information);
		}
		protected virtual bool OnExplorerWisper(MazeExplorer e, string name, string message, object information)
		{
			MazeExplorer explorer;
			if(!Explorers.TryGetValue(name, out explorer) || explorer == null)
				return false;

			Thinker thinker;
			// Looked up by the target name, which works because each thinker is stored under its
			// explorer's name. An exception from the listener turns into false.
			if(!Thinkers.TryGetValue(name, out thinker) || thinker == null)
				return false;

			try
			{
				thinker.Hear(e.Name, message, information);

				return true;
			}
			catch
			{
				return false;
			}
		}

		PositionInfo IMazeEngine.Look(MazeExplorer mazeExplorer, Direction direction)
		{
			return OnExplorerLook(mazeExplorer, direction);
		}
		protected virtual PositionInfo OnExplorerLook(MazeExplorer e, Direction direction)
		{
			// Off-grid targets and empty cells both report Wall.
			Position target = Position.GetPositionByDirection(e, direction);

			if(Map.IsValidPosition(target))
			{
				MazeElement item = Map.GetElement(target);
				if(item != null)
					return item.ElementInfo;
			}

			return PositionInfo.Wall;
		}

		bool IMazeEngine.Move(MazeExplorer mazeExplorer, Direction direction)
		{
			return OnExplorerMove(mazeExplorer, direction);
		}
		protected virtual bool OnExplorerMove(MazeExplorer e, Direction direction)
		{
			Position current = Position.GetPositionByDirection(e, Direction.None);
			Position target  = Position.GetPositionByDirection(e, direction);

			if(Map.IsValidPosition(current) && Map.IsValidPosition(target))
			{
				MazeElement current_item = Map.GetElement(current);
				MazeElement target_item  = Map.GetElement(target);

				if(current_item != null && target_item != null)
				{
					// The target check runs first, so a refusal there skips CanExplorerOut and
					// CanMove. Both cells must be on the grid and non-null, otherwise the move is
					// refused.
					return target_item.CanExplorerIn(e) && current_item.CanExplorerOut(e) && e.CanMove();
				}
			}

			return false;
		}

		#endregion
	}
}
