/*
 * Fills every cell except the entrance and exit with a random wall or path drawn from a Random
 * seeded with the seed. Cells are visited row by row, and skipped cells use no draw, so the same
 * seed and map give the same layout.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
	[Author("GrapeCity")]
	[Name("Lv1. Random Map")]
	public class SimpleRandomMapGen : IMazeMapGenerator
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
				if (map == null)
					return false;

				Random rnd = new Random(seed);

				int width = map.Width;
				int height = map.Height;
				
				for (int y = 0; y < height; y++)
				{
					for (int x = 0; x < width; x++)
					{
						if(x == map.Entrance.X && y == map.Entrance.Y)
							continue;

						if(x == map.Exit.X && y == map.Exit.Y)
							continue;

						int rndValue = rnd.Next(100);
						// Next(100) yields 0..99, so 76..99 gives a wall on about 24% of cells.
						if (rndValue > 75)
						{
							map.SetElement(x, y, new Wall(map));
						}
						else
						{
							map.SetElement(x, y, new Path(map));
						}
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
