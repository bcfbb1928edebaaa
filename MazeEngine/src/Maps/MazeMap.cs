/*
 * Stores a maze as a width-by-height grid of elements with fixed entrance and exit positions. The
 * constructor fills the grid with Path cells plus one Entrance and one Exit. Editors then replace
 * other cells through SetElement, and lookups treat off-grid coordinates as walls. Clone builds a
 * grid of the same shape and rebinds each element to the copy.
 */
using System;
using System.Diagnostics;

namespace GrapeCity.Competition.Maze.Engine.Maps
{
	[Serializable]
	public class MazeMap : IMazeMapEditor, IMazeMap, IMaze, ICloneable
	{
		public MazeMap(string name)
			: this(name, 10, 10)
		{ }
		/// <summary>
		/// By default the entrance sits at the far corner and the exit at (0,0); a 10 by 10 map
		/// gets its entrance at (9,9).
		/// </summary>
		public MazeMap(string name, int width, int height)
			: this(name, width, height, new Position(width - 1, height - 1), new Position(0, 0))
		{ }

		readonly string m_name = string.Empty;
		readonly IPosition m_entrance = Position.Zero;
		readonly IPosition m_exit	  = Position.Zero;

		readonly MazeElement[,] m_mazeElements = null;

		public MazeMap(string name, int width, int height, IPosition entrance, IPosition exit)
		{
			Trace.Assert(name != null && name.Length != 0);
			Trace.Assert(width >= 5);
			Trace.Assert(height >= 5);

			m_name = name;
			m_entrance = entrance;
			m_exit	   = exit;

			m_mazeElements = new MazeElement[width, height];

			bool entranceFlag	= false;
			bool exitFlag		= false;

			for (int x = 0; x < width; ++x)
			{
				for(int y = 0; y < height; ++y)
				{
					// Entrance is tested first, so if entrance and exit share a cell only an
					// Entrance is placed and the exit assertion after the loop fails. Either
					// position lying off the grid also fails its assertion.
					if ((x == m_entrance.X) && (y == m_entrance.Y))
					{
						m_mazeElements[x, y] = new GrapeCity.Competition.Maze.Engine.Elements.Entrance(this);
						entranceFlag = true;
					}
					else if ((x == m_exit.X) && (y == m_exit.Y))
					{
						m_mazeElements[x, y] = new GrapeCity.Competition.Maze.Engine.Elements.Exit(this);
						exitFlag = true;
					}
					else
					{
						m_mazeElements[x, y] = new GrapeCity.Competition.Maze.Engine.Elements.Path(this);
					}
				}
			}

			Trace.Assert(entranceFlag);
			Trace.Assert(exitFlag);
		}

		#region as IMazeMapEditor implement

		public string Name { get { return m_name; } }

		public int Width { get { return m_mazeElements.GetLength(0); } }

		public int Height { get { return m_mazeElements.GetLength(1); } }

		public IPosition Entrance { get { return m_entrance; } }
		public IPosition Exit { get { return m_exit; } }

		public bool IsValidPosition(IPosition position)
		{
			return IsValidPosition(position.X, position.Y);
		}

		public bool IsValidPosition(int x, int y)
		{
			if (x < 0 || x >= Width)
				return false;

			if (y < 0 || y >= Height)
				return false;

			return true;
		}

		public MazeElement GetElement(IPosition position)
		{
			return GetElement(position.X, position.Y);
		}

		public MazeElement GetElement(int x, int y)
		{
			if (IsValidPosition(x, y))
				return m_mazeElements[x, y];

			// Off-grid reads return a new Wall each time rather than null; for example, (-1, 0) on
			// any map yields a Wall.
			return new Elements.Wall(this);
		}

		public void SetElement(IPosition position, MazeElement element)
		{
			SetElement(position.X, position.Y, element);
		}
		public void SetElement(int x, int y, MazeElement element)
		{
			// Entrance and exit cells may not be replaced, which keeps the single Entrance and
			// Exit the constructor placed.
			System.Diagnostics.Trace.Assert(IsValidPosition(x, y));
			System.Diagnostics.Trace.Assert((Entrance.X != x) || (Entrance.Y != y));
			System.Diagnostics.Trace.Assert((Exit.X != x) || (Exit.Y != y));

			m_mazeElements[x, y] = element;
		}

		#endregion

		#region as ICloneable implement
		public object Clone()
		{
			MazeMap clone = new MazeMap(Name, Width, Height, Entrance, Exit);

			int width = Width;
			int height = Height;

			for (int x = 0; x < width; ++x)
			{
				for (int y = 0; y < height; ++y)
				{
					// The constructor has already filled the clone with default cells. Each source
					// element is then cloned onto the new map, so MazeElement position searches
					// find it in the copy.
					if (m_mazeElements[x, y] != null)
					{
						clone.m_mazeElements[x, y] = m_mazeElements[x, y].Clone(clone);
					}
				}
			}

			return clone;
		}
		#endregion
	}
}
