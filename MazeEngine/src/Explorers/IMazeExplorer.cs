/*
 * Contracts for a maze explorer: settable X and Y coordinates plus read-only Looks and Blocks
 * integers.
 */
namespace GrapeCity.Competition.Maze.Engine.Explorers
{
	public interface IMazeExplorer :IMobile, IExplorer, IPosition	{
		 int Looks
			{get ;}
		 int Blocks
			{get;}
	}

	public interface IMobile{
		int X
		{
			get;
			set;
		}
		int Y
		{
			get;
			set;
		}
	}
}
