/*
 * Chooses what a trigger does to its linked doors while occupied.
 */
namespace GrapeCity.Competition.Maze.Engine.Elements
{
	public enum TriggerStyle
	{
		AlwaysOpen=0,
		AlwaysClose=1,
		OpenOrClose=2,
	}
}
