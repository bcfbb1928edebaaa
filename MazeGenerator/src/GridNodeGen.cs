/*
 * Walls the map with WallGen and then opens only the node cells from GridGen.GetGraphNodes. This
 * leaves single path cells spaced two apart with no links between them. The seed is unused, and
 * entrance and exit cells are left as they are.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
	[Author("GrapeCity")]
	[Name("Util -> Grid Node")]
	public class GridNodeGen : IMazeMapGenerator
	{
		public void SetupRenderSupport(Control screen)
		{
		}

		public void SetupSkinSupport(IMazeSkin skin)
		{
		}

		public bool Generate(int seed, IMazeMapEditor mapEditor)
		{
			var gen = new WallGen();
			gen.Generate(0, mapEditor);

			MapUtil map = new MapUtil(mapEditor);

			Position[,] graphNode = GridGen.GetGraphNodes(map.Width, map.Height);

			foreach (Position g in graphNode)
			{
				if (map.IsExit(g) || map.IsEntrance(g))
					continue;

				map.SetElement(g, new Path(mapEditor));
			}

			return true;
		}
	}
}
