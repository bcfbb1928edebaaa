/*
 * Inverts a map cell by cell: a Path becomes a new Wall and a Wall becomes a new Path. Any other
 * element is left unchanged. The seed is unused, and running it twice restores the original
 * Path/Wall layout with new element instances.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
	[Name("Util -> Reverse")]
	[Author("GrapeCity")]
	public class ReverseGen : IMazeMapGenerator
	{
		public void SetupRenderSupport(Control screen)
		{
		}

		public void SetupSkinSupport(IMazeSkin skin)
		{
		}

		public bool Generate(int seed, IMazeMapEditor map)
		{
			int width = map.Width;
			int height = map.Height;

			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					if (map.GetElement(x, y) is Path)
					{
						map.SetElement(x, y, new Wall(map));
					}
					else if (map.GetElement(x, y) is Wall)
					{
						map.SetElement(x, y, new Path(map));
					}
				}
			}

			return true;
		}
	}
}
