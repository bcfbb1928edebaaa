/*
 * Draws a running maze game onto a Windows Forms control and keeps a trail of recent explorer
 * steps. Assigning Screen attaches PaintMaze to the control's Paint event, and OnRender asks the
 * control to refresh on its own thread. Each paint draws a cached bitmap of every map cell, then
 * draws doors, the footprint trail and the explorers on top. The bitmap is rebuilt only when the
 * skin's block size differs from the one it was drawn at, or after ForceUpdate. Moves add to the
 * footprint queue while painting reads it, so both sides take a lock on it. Say and whisper
 * messages also go to the recorder when one is set.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Explorers;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Generators;

namespace GrapeCity.Competition.Maze.EmbeddedEngine
{
	class GraphicsEngine : MazeGame
	{
		private Image screenCache = null;
		/// <summary>
		/// Block size the cached bitmap was drawn at; zero means the next paint must rebuild it.
		/// </summary>
		private int screenBlockSize = 0;
		//control screencanvas
		private Control screen;
		private IMazeSkin mazeSkin;
		private IEngineRecorder recorder;
		
		/// <summary>
		/// Oldest step first; shared between the move handler and PaintMaze, so every access locks
		/// on it.
		/// </summary>
		private Queue<Position> explorerFootprint;
		private List<Position> doorList;
		/// <summary>
		/// Trail cap is Width + Height, so a 20 by 15 map keeps the last 35 steps.
		/// </summary>
		private int footprintLenght;

		internal GraphicsEngine(string name, int width, int height)
			: this(new MazeMap(name, width, height))
		{
		}

		internal GraphicsEngine(MazeMap maze)
			: base(maze)
		{
			explorerFootprint = new Queue<Position>();
			doorList = new List<Position>();
			footprintLenght = Map.Width + Map.Height;
		}

		internal MazeMap MazeMap
		{
			get { return StaticMap; }
		}

		internal IEngineRecorder Recorder
		{
			get
			{
				return recorder;
			}
			set
			{
				recorder = value;
			}
		}

		internal Control Screen
		{
			get
			{
				return screen;
			}
			set
			{
				if (screen != value)
				{
					// A null control is ignored, so the current screen and its Paint handler stay
					// in place.
					if (value == null) return;

					this.screen = value;
					this.screen.Paint += new PaintEventHandler(this.PaintMaze);
				}
			}
		}

		internal IMazeSkin Skin
		{
			get { return mazeSkin; }
			set { mazeSkin = value; }
		}

		/// <summary>
		/// Door cells are collected here because the cached bitmap is drawn once, while PaintMaze
		/// redraws each door from its current element on every paint.
		/// </summary>
		protected override void OnGameStart()
		{
			this.explorerFootprint.Clear();
			int w = this.Map.Width;
			int h = this.Map.Height;
			for (int i = 0; i < w; i++)
			{
				for (int j = 0; j < h; j++)
				{
					var m = this.Map.GetElement(i, j);
					if (m is GrapeCity.Competition.Maze.Engine.Elements.Door)
					{
						this.doorList.Add(new Position(i, j));
					}
				}
			}
		}

		protected override void OnExplorerSay(MazeExplorer e, String message, Object information)
		{
			if (this.recorder != null) this.recorder.WriteRecord(e.Name, "Says: " + message);
			base.OnExplorerSay(e, message, information);
		}

		protected override bool OnExplorerWisper(MazeExplorer e, String name, String message, Object information)
		{
			if (this.recorder != null) this.recorder.WriteRecord(e.Name, String.Format("Wisper to {0}: {1}", name, message));
			return base.OnExplorerWisper(e, name, message, information);
		}

		protected override void OnRender()
		{
			// Moves come in on the thinkers' threads; the screen is refreshed on its own thread.
			if (this.screen != null) this.screen.Invoke(new MethodInvoker(this.screen.Refresh));
			// Lets the form handle input while the game loop runs on this thread.
			System.Windows.Forms.Application.DoEvents();
		}

		protected override void OnGameStop()
		{
			this.explorerFootprint.Clear();
		}

		protected override bool OnExplorerMove(MazeExplorer e, Direction direction)
		{
			// Taken before the base move, so the trail records the cell the explorer left.
			Position explorerPos = new Position(e);
			bool moved = base.OnExplorerMove(e, direction);
			// A successful stay (Direction.None) adds no trail step.
			if (moved && direction != Direction.None)
			{
				lock (explorerFootprint)
				{
					this.explorerFootprint.Enqueue(explorerPos);
					// Dropping the oldest step keeps the trail at footprintLenght entries at most.
					if (this.explorerFootprint.Count > this.footprintLenght)
						this.explorerFootprint.Dequeue();
				}
			}
			return moved;
		}

		protected virtual void PaintMaze(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Without a skin nothing is drawn, not even the cached bitmap.
			if (mazeSkin == null) return;

			Graphics g = e.Graphics;
			UpdateScreenCache();
			PaintFromCache(g);

			#region PaintDoor
			foreach (Position p in doorList)
			{
				var m = this.Map.GetElement(p);
				mazeSkin.PaintElement(g, p.X, p.Y, m);
			}
			#endregion PaintDoor

			Position[] footTrace;
			// The copy is made under the lock so a move cannot change the queue while it is being
			// drawn.
			lock (explorerFootprint) { footTrace = this.explorerFootprint.ToArray(); }
			foreach (var footprint in footTrace)
			{
				if (mazeSkin != null)
				{
					mazeSkin.PaintFootPrint(g, footprint.X, footprint.Y);
				}
			}

			foreach (var e1 in Explorers)
			{
				if (mazeSkin != null)
				{
					mazeSkin.PaintExplorer(g, e1.Value);
				}
			}

		}

		internal void ForceUpdate()
		{
			// Zeroing the block size makes the next UpdateScreenCache rebuild the bitmap.
			this.screenBlockSize = 0;
			this.InitialReachs();
		}

		private void UpdateScreenCache()
		{
			// The cache is kept while it exists and matches the skin's current block size.
			if (screenCache != null && mazeSkin != null && screenBlockSize == mazeSkin.BlockSize) return;
			int cols = Map.Width;
			int rows = Map.Height;
			screenBlockSize = mazeSkin.BlockSize;
			// The control is sized to the grid, so 30 columns by 20 rows at block size 16 gives
			// 480 by 320 pixels.
			screen.Width = cols * mazeSkin.BlockSize;
			screen.Height = rows * mazeSkin.BlockSize;
			if (screenCache != null) screenCache.Dispose();
			screenCache = new Bitmap(screen.Width, screen.Height);
			Graphics tempg = Graphics.FromImage(screenCache);
			for (int j = 0; j < rows; j++)
			{
				for (int i = 0; i < cols; i++)
					if (mazeSkin != null)
				{
					mazeSkin.PaintElement(tempg, i, j, Map.GetElement(i, j));
				}
			}
			tempg.Dispose();
		}

		private void PaintFromCache(Graphics g)
		{
			g.DrawImage(screenCache, 0, 0);
		}

		/// <summary>
		/// A null generator does nothing; a running game's live map is regenerated, otherwise the
		/// static map is regenerated and the map reset, and ForceUpdate then rebuilds the cache
		/// from the new layout.
		/// </summary>
		internal void GenerateMap(IMazeMapGenerator gen, int seed)
		{
			if (gen != null)
			{
				if (this.Running)
					gen.Generate(seed, this.Map);
				else
				{
					gen.Generate(seed, this.StaticMap);
					ResetMap();
				}
				ForceUpdate();
			}
		}

		internal void Shutdown()
		{
			// Removal works with a new delegate because delegates with the same target and method
			// compare equal.
			this.screen.Paint -= new PaintEventHandler(this.PaintMaze);
		}

	}
}
