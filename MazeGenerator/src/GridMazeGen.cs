/*
 * Grid maze generator that reuses the graph carver with a path length of 0. The walk therefore
 * picks a new random direction at every step, giving twisty, short corridors.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
    [Author("GrapeCity")]
    [Name("Lv3. Grid Maze")]
    public class GridMazeGen : IMazeMapGenerator
    {
        public void SetupRenderSupport(Control screen)
        {
        }

        public void SetupSkinSupport(IMazeSkin skin)
        {
        }

        public bool Generate(int seed, IMazeMapEditor mapEditor)
        {
            GraphMazeGen.GenerateGraphMaze(seed, mapEditor, 0);
            return true;
        }
    }
}
