/*
 * Builds a maze with loops. It first runs the graph carver with a path length equal to the map
 * width, which favors long straight runs. It then scans every cell row by row and opens each one
 * CanConnect accepts, except the entrance and exit. A cell opened earlier in the scan already
 * counts as open when later cells are tested.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
    [Name("Lv1. Loop Maze")]
    [Author("GrapeCity")]
    public class LoopMazeGen : IMazeMapGenerator
    {
        public void SetupRenderSupport(Control screen)
        {
        }

        public void SetupSkinSupport(IMazeSkin skin)
        {
        }

        public bool Generate(int seed, IMazeMapEditor mapEditor)
        {
            GraphMazeGen.GenerateGraphMaze(seed, mapEditor, mapEditor.Width);

            MapUtil map = new MapUtil(mapEditor);
            int width = mapEditor.Width;
            int height = mapEditor.Height;
            for (int row = 0; row < height; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    Position pos = new Position(column, row);

                    if(map.IsEntrance(pos) || map.IsExit(pos))
                    { }
                    else if(CanConnect(map, pos))
                    {
                        map.SetElement(pos, new Path(mapEditor));
                    }
                }
            }


            return true;
        }

        /// <summary>
        /// Rejects boundary cells. Otherwise the cell needs exactly two open side neighbors, with
        /// one subtracted for each exit beside it, and at most three open corner neighbors. For
        /// example, two sides and three corners pass, while two sides and four corners, or three
        /// sides, fail.
        /// </summary>
        private static bool CanConnect(MapUtil map, IPosition current)
        {
            int openSides = 0;
            int openCorners = 0;

            if (map.IsBoundary(current) == true)
                return false;

            var close = map.CloseTo(current);
            foreach (var test in close)
            {
                if (map.IsBlock(test) == false)
                    openSides++;
                // An exit beside the cell lowers the side count by one, so a cell touching an exit
                // needs one more open side to reach exactly two.
                if (map.IsExit(test))
                    openSides--;
            }


            var corner = map.CornerTo(current);
            foreach (var test in corner)
            {
                if (map.IsBlock(test) == false)
                    openCorners++;
            }

            return openSides == 2 && openCorners <= 3;
        }

    }
}
