/*
 * Turns every cell of the map except the entrance and exit into a Path element, leaving a fully
 * open field; the render and skin hooks do nothing.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
    [NameAttribute("Util -> Clear")]
    [Author("GrapeCity")]
    public class PathGen : IMazeMapGenerator
    {
        #region Implementation of IMazeMapGenerator

        public void SetupRenderSupport(Control screen)
        {
        }

        public void SetupSkinSupport(IMazeSkin skin)
        {
        }

        /// <summary>
        /// Returns false for a null map or if any step throws, and true once every cell other than
        /// the entrance and exit has been set.
        /// </summary>
        public bool Generate(int seed, IMazeMapEditor map)
        {
            try
            {
                // This generator will generate a maze containing all path
                if (map == null)
                {
                    return false;
                }

                int width = map.Width;
                int height = map.Height;

                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        // The entrance and exit cells are skipped, so whatever elements they
                        // already hold are kept.
                        if (x == map.Entrance.X && y == map.Entrance.Y) continue;
                        if (x == map.Exit.X && y == map.Exit.Y) continue;

                        map.SetElement(x, y, new Path(map));
                    }
                }

                return true;
            }
            catch
            {
                // Any exception raised while filling the map is swallowed and reported only as a
                // false result.
                return false;
            }
        }

        #endregion
    }
}
