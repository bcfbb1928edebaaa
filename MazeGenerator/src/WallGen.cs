/*
 * Overwrites every cell except the entrance and exit with a new Wall. GridGen and GridNodeGen use
 * it as the first pass before carving.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
	[Author("GrapeCity")]
	[Name("Util -> Walls")]
	public class WallGen : IMazeMapGenerator
	{
		public void SetupRenderSupport(Control screen)
		{
		}

		public void SetupSkinSupport(IMazeSkin skin)
		{
		}

		public bool Generate(int seed, IMazeMapEditor map)
		{
			try
			{
				// A null map returns false. Exceptions thrown while writing cells also return
				// false, and cells already walled stay walled.
				if (map == null)
					return false;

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

				return true;
			}
			catch
			{
				return false;
			}
		}
	}
}
