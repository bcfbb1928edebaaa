using System;
using System.Collections.Generic;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;
using System.Threading;
using GrapeCity.Competition.Maze.Engine.Elements;

namespace GrapeCity.Competition.Maze.Engine
{
	public class MazeGame : MazeEngine, IMazeGame
	{
		int totalBlocks = 0;
		long lastRenderTick = 0;
		long nextRenderTick = 0;

		/// <summary>
		/// 40 frames a second, 25 ms per paced move.
		/// </summary>
		int interval = 1000/40;
		bool running = false;
		bool paused  = false;

		/// <summary>
		/// A collection of reachable positions
		/// </summary>
		readonly Dictionary<int, Position> reachBlocks = null;

		protected MazeGame(MazeMap maze)
			: base(maze)
		{
			reachBlocks     = new Dictionary<int, Position>();

			interval = 1000/40;
			running  = false;
			paused   = false;

			InitialReachs();
		}

		#region protected methods
		protected void InitialReachs()
		{
			totalBlocks = 0;
			lock (reachBlocks) reachBlocks.Clear();

			int width = Map.Width;
			int height= Map.Height;

			for(int y = 0; y < height; ++y)
			{
				for(int x = 0; x < width; ++x)
				{
					// Counts every non-wall cell, including doors, teleports, entrance and exit,
					// as reachable.
					if(!(Map.GetElement(x, y) is Wall))
					{
						++totalBlocks;
					}
				}
			}
		}
		#endregion

		public int TotalBlocks { get { return totalBlocks; } }

		/// <summary>
		/// Gets the count of reachable positions.
		/// </summary>
		public int ReachBlocks { get { return reachBlocks.Count; } }

		/// <summary>
		/// Gets a array of <see cref="MazeExplorer"/>.
		/// </summary>
		public MazeExplorer[] MazeExplorers
		{
			get
			{
				MazeExplorer[] explorers = new MazeExplorer[Explorers.Count];
				Explorers.Values.CopyTo(explorers, 0);

				return explorers;
			}
		}

		/// <summary>
		/// Gets or sets a value of integer to define the speed of explorer move.
		/// </summary>
		public int Interval
		{
			get { return interval; }
			set { interval = value; }
		}

		/// <summary>
		/// Gets a value represents the status of the game.
		/// </summary>
		public bool Running { get { return running; } }

		/// <summary>
		/// Gets or sets a value indicates whether the game was paused.
		/// </summary>
		public bool Paused { get { return paused; } set { paused = value; } }

		#region IMazeGame implement

		public void Start()
		{
			if (running)
				return;

			running = true;
			paused  = false;

			// Recounts cells here because the map may have been edited since construction.
			InitialReachs();

			OnGameStart();

			foreach(var e in Explorers.Values)
			{
				e.JoinGame(Map.Entrance, this);

				// Each thinker runs on its own pool thread, so engine callbacks come in
				// concurrently.
				ThreadPool.QueueUserWorkItem(ExecuteThinker, e.Name);
			}
		}

		protected virtual void OnGameStart()
		{ }

		public void Stop()
		{
			if (!running)
				return;

			foreach (var e in Explorers.Values)
			{
				Thinker thinker;
				// An explorer without a thinker has nothing to terminate.
				if (!Thinkers.TryGetValue(e.Thinker, out thinker) || thinker == null)
					continue;

				thinker.Terminate();
			}

			running = false;
			paused  = false;

			OnGameStop();
		}

		protected virtual void OnGameStop()
		{ }

		public void Reset()
		{
			// Stop first so thinkers are terminated before counters and positions are cleared.
			Stop();

			foreach (MazeExplorer e in Explorers.Values)
			{
				e.Reset();
			}

			lock (reachBlocks) reachBlocks.Clear();
		
			ResetMap();
		}

		#endregion
		
		private void ExecuteThinker(object context)
		{
			string id = context as string;

			if (id != null)
			{
				MazeExplorer explorer;
				if (!Explorers.TryGetValue(id, out explorer) || explorer == null)
					return;

				Thinker thinker;
				if (!Thinkers.TryGetValue(explorer.Thinker, out thinker) || thinker == null)
					return;

				try
				{
					// An Initialize failure is ignored so Think still runs.
					thinker.Initialize();
				}
				catch
				{}
				try
				{
					thinker.Think(new MazeMapClient(Map), new MazeExplorerClient(explorer));
				}
				finally
				{
					// Terminate runs after Think even when it throws; Stop may call it a second
					// time.
					thinker.Terminate();
				}
			}
		}
		
		protected override PositionInfo OnExplorerLook(MazeExplorer e, Direction direction)
		{
			// Before start or after stop every look reports Path.
			if(!running)
				return PositionInfo.Path;

			return base.OnExplorerLook(e, direction);
		}

		protected override bool OnExplorerMove(MazeExplorer e, Direction direction)
		{
			if (!running)
				return false;

			bool result = base.OnExplorerMove(e, direction);

			if (result)
			{
				Position position = Position.GetPositionByDirection(e, direction);
				e.X = position.X;
				e.Y = position.Y;

				// Same hash key as reachBlocks; revisits do not add a count. Thinkers move on
				// their own threads, so the check and the add are made under one lock.
				int ID = position.ToString().GetHashCode();
				lock (reachBlocks)
				{
					if (!reachBlocks.ContainsKey(ID))
					{
						reachBlocks.Add(ID, position);
					}
				}

				MazeElement element = Map.GetElement(position);
				if (element != null)
					element.OnExplorerStay(e);
			}
			
			// Paces both successful and blocked moves, so blocks also cost display time.
			OnAction();

			return result;
		}

		void OnAction()
		{
			// Polls every 25 ms, holding the thinker thread until unpaused.
			while (Paused){System.Threading.Thread.Sleep(25);}

			OnUpdate();

			if (interval > 0)
			{
				long start = Time.Milliseconds;
				OnRender();
				// Render time is taken off the interval; e.g. interval 25 and render 5 ms leaves
				// a sleep of 20.
				long elapsed = Math.Max(0, Time.Milliseconds - start);

				int t = interval - (int)elapsed;
				if (t > 0) 
					System.Threading.Thread.Sleep(t);
			}
		}

		protected virtual void OnUpdate()
		{ }

		protected virtual void OnRender()
		{ }
	}
}
