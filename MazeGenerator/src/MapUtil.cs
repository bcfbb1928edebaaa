/*
 * Wraps an IMazeMapEditor and passes element, size and validity calls straight through to it. On
 * top of those calls it adds generator helpers: entrance and exit tests, a blocking test, a wall
 * fill, and lists of neighbouring cells or directions. All bounds checks go through the wrapped
 * map's IsValidPosition, except IsBlock and IsBoundary, which compare against Width and Height
 * themselves.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Collections.Generic;

namespace GrapeCity.Competition.Maze.Generators
{
	internal class MapUtil : IMazeMapEditor
	{
		readonly IMazeMapEditor map = null;

		public MazeElement GetElement(IPosition position)
		{
			return map.GetElement(position);
		}
		public MazeElement GetElement(int x, int y)
		{
			return map.GetElement(x, y);
		}

		public MapUtil(IMazeMapEditor map)
		{
			this.map = map;
		}

		public void SetElement(IPosition position, MazeElement element)
		{
			map.SetElement(position, element);
		}

		public void SetElement(int x, int y, MazeElement element)
		{
			map.SetElement(x, y, element);
		}
		public bool IsValidPosition(IPosition position)
		{
			return map.IsValidPosition(position);
		}

		public bool IsValidPosition(int x, int y)
		{
			return map.IsValidPosition(x, y);
		}

		public string Name { get { return map.Name; } }

		public int Width { get { return map.Width; } }

		public int Height { get { return map.Height; } }

		public IPosition Entrance { get { return map.Entrance; } }

		public IPosition Exit { get { return map.Exit; } }

		/// <summary>
		/// Matches by coordinates through Position.Equality, so any IPosition with the entrance's X
		/// and Y counts.
		/// </summary>
		public bool IsEntrance(IPosition position)
		{
			return Position.Equality(map.Entrance, position);
		}

		public bool IsExit(IPosition position)
		{
			return Position.Equality(map.Exit, position);
		}

		/// <summary>
		/// A cell is editable only if it is inside the map and is neither the entrance nor the
		/// exit.
		/// </summary>
		public bool IsEditablePosition(IPosition position)
		{
			if (!map.IsValidPosition(position)) return false;
			if (Position.Equality(position, map.Entrance)) return false;
			if (Position.Equality(position, map.Exit)) return false;

			return true;
		}

		/// <summary>
		/// Cells outside the map, empty cells, walls and locked doors block. An unlocked door or
		/// any other element does not.
		/// </summary>
		public bool IsBlock(int x, int y)
		{
			if (x < 0 || x >= map.Width) return true;
			if (y < 0 || y >= map.Height) return true;

			var element = map.GetElement(x, y);
			if (element == null)
				return true;

			if (element is Wall)
				return true;

			if (element is Door)
			{
				Door door = (Door)element;
				if (door.IsLocked)
					return true;
			}

			return false;
		}

		public bool IsBlock(IPosition position)
		{
			// Reads position.X and Y directly, so a null position throws here and is not treated
			// as blocked.
			return IsBlock(position.X, position.Y);
		}

		/// <summary>
		/// Does the same as WallGen but with no null check or exception handling. Each call writes
		/// a new Wall instance to every cell except the entrance and exit.
		/// </summary>
		public void FillWalls()
		{
			int width = map.Width;
			int height = map.Height;

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (x == map.Entrance.X && y == map.Entrance.Y)
						continue;

					if (x == map.Exit.X && y == map.Exit.Y)
						continue;

					map.SetElement(x, y, new Wall(map));
				}
			}
		}

		public IPosition[] CloseTo(IPosition position)
		{
			List<IPosition> dir = new List<IPosition>();

			// Casts 0..3 to Direction, which assumes the first four enum values are the four moves
			// (RandomUtil.NextDirection does the same). Neighbours outside the map are dropped, so
			// a corner cell gets 2 entries.
			for (int i = 0; i < 4; i++)
			{
				Position pos = Position.GetPositionByDirection(position, (Direction)i);
				if (map.IsValidPosition(pos))
					dir.Add(pos);
			}

			return dir.ToArray();
		}

		public IPosition[] SurroundTo(IPosition position)
		{
			List<IPosition> dir = new List<IPosition>();

			for (int i = 0; i < 4; i++)
			{
				Position pos = Position.GetPositionByDirection(position, (Direction)i);
				if (map.IsValidPosition(pos))
					dir.Add(pos);
			}

			// Diagonals are added after the orthogonal neighbours, in the order (-1,-1), (-1,+1),
			// (+1,-1), (+1,+1). A corner cell of a map at least 2x2 yields 3 entries, an inner
			// cell 8.
			Position pos1 = new Position(position.X - 1, position.Y - 1);
			if (map.IsValidPosition(pos1))
				dir.Add(pos1);

			Position pos2 = new Position(position.X - 1, position.Y + 1);
			if (map.IsValidPosition(pos2))
				dir.Add(pos2);

			Position pos3 = new Position(position.X + 1, position.Y - 1);
			if (map.IsValidPosition(pos3))
				dir.Add(pos3);

			Position pos4 = new Position(position.X + 1, position.Y + 1);
			if (map.IsValidPosition(pos4))
				dir.Add(pos4);

			return dir.ToArray();
		}

		/// <summary>
		/// Diagonals only, in the same order as SurroundTo, so there are at most 4 and a corner
		/// cell yields 1.
		/// </summary>
		public IPosition[] CornerTo(IPosition position)
		{
			List<IPosition> dir = new List<IPosition>();

			Position pos1 = new Position(position.X - 1, position.Y - 1);
			if (map.IsValidPosition(pos1))
				dir.Add(pos1);

			Position pos2 = new Position(position.X - 1, position.Y + 1);
			if (map.IsValidPosition(pos2))
				dir.Add(pos2);

			Position pos3 = new Position(position.X + 1, position.Y - 1);
			if (map.IsValidPosition(pos3))
				dir.Add(pos3);

			Position pos4 = new Position(position.X + 1, position.Y + 1);
			if (map.IsValidPosition(pos4))
				dir.Add(pos4);

			return dir.ToArray();
		}

		public Direction[] GetValidDirections(IPosition position)
		{
			List<Direction> dir = new List<Direction>();

			for (int i = 0; i < 4; i++)
			{
				Position pos = Position.GetPositionByDirection(position, (Direction)i);
				if (map.IsValidPosition(pos))
					dir.Add((Direction)i);
			}

			return dir.ToArray();
		}

		/// <summary>
		/// Also drops the direction that leads onto ignore, for example the cell just stepped from.
		/// </summary>
		public Direction[] GetValidDirections(IPosition position, IPosition ignore)
		{
			List<Direction> dir = new List<Direction>();

			for (int i = 0; i < 4; i++)
			{
				Position pos = Position.GetPositionByDirection(position, (Direction)i);
				if (map.IsValidPosition(pos) && !Position.Equality(pos, ignore))
					dir.Add((Direction)i);
			}

			return dir.ToArray();
		}

		/// <summary>
		/// Only tests the edge coordinates. A position outside the map, such as X = -1, returns
		/// false.
		/// </summary>
		public bool IsBoundary(IPosition position)
		{
			if (position.X == 0 || position.Y == 0)
				return true;

			if (position.X == map.Width - 1 || position.Y == map.Height - 1)
				return true;

			return false;
		}
	}
}
