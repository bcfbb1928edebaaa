/*
 * Contract for every map generator: two optional setup hooks, then Generate fills the given map
 * editor from a seed and reports success.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
	public interface IMazeMapGenerator
	{
		void SetupRenderSupport(Control screen);
		void SetupSkinSupport(IMazeSkin skin);

		bool Generate(int seed, IMazeMapEditor map);
	}
}
