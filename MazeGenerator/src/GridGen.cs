/*
 * Builds a grid maze by first walling the whole map with WallGen and then carving paths around a
 * lattice of node cells. GetGraphNodes places one node on every even column and on every second
 * row, counted from the bottom edge. Generate opens each node and its right, down and left
 * neighbours. The seed is never used, so the result depends only on the map size and its entrance
 * and exit.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
	[Author("GrapeCity")]
	[Name("Util -> Grid")]
	public class GridGen : IMazeMapGenerator
	{
		public void SetupRenderSupport(Control screen)
		{
		}

		public void SetupSkinSupport(IMazeSkin skin)
		{
		}

		public bool Generate(int seed, IMazeMapEditor mapEditor)
		{
			// The WallGen pass makes every cell a wall apart from entrance and exit. Its result is
			// ignored, and Generate still returns true.
			var gen = new WallGen();
			gen.Generate(0, mapEditor);

			MapUtil map = new MapUtil(mapEditor);

			Position[,] graphNode = GetGraphNodes(map.Width, map.Height);

			foreach (Position g in graphNode)
			{
				if(!map.IsExit(g) && !map.IsEntrance(g))
				{
					map.SetElement(g, new Path(mapEditor));
				}

				// Nodes are two columns apart, so a node's right cell is the next node's left
				// cell. A node row is therefore open from edge to edge.
				Position r = Position.GetPositionByDirection(g, Direction.Right);
				if (map.IsValidPosition(r) && !map.IsExit(r) && !map.IsEntrance(r))
				{
					map.SetElement(r, new Path(mapEditor));
				}

				// Only the cell below is opened, never the one above. Cells between node rows open
				// only under even columns.
				Position b = Position.GetPositionByDirection(g, Direction.Down);
				if (map.IsValidPosition(b) && !map.IsExit(b) && !map.IsEntrance(b))
				{
					map.SetElement(b, new Path(mapEditor));
				}
								
				Position l = Position.GetPositionByDirection(g, Direction.Left);
				if (map.IsValidPosition(l) && !map.IsExit(l) && !map.IsEntrance(l))
				{
					map.SetElement(l, new Path(mapEditor));
				}
			}

			return true;
		}

		/// <summary>
		/// Returns a fully filled [ceil(width/2), ceil(height/2)] array. Example: width 5 and
		/// height 4 give a 3x2 array with nodes at x 0, 2, 4 and y 1, 3.
		/// </summary>
		internal static Position[,] GetGraphNodes(int width, int height)
		{
			int xLength = width % 2 == 0 ? width / 2 : (width + 1) / 2;
			int yLength = height % 2 == 0 ? height / 2 : (height + 1) / 2;
			Position[,] nodes = new Position[xLength, yLength];
			int yOffset = 0;
			// With an even height the node rows shift to odd y, so the last row is a node row. Row
			// 0 then has y + yOffset = -1, and -1 % 2 is -1 in C#, so it is skipped.
			if (height % 2 == 0) yOffset = -1;

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (x % 2 == 0
						&& (y + yOffset) % 2 == 0)
					{
						int cx = x / 2;
						int cy = (y + yOffset) / 2;
						nodes[cx, cy] = new Position(x, y);
					}
				}
			}

			return nodes;
		}
	}
}
