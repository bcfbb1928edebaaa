/*
 * Keeps two maps: a template set at construction and a working clone that play mutates. It also
 * holds explorer and thinker tables keyed by name. ResetMap empties both tables and replaces the
 * working map with a fresh clone of the template, discarding changes made during play.
 */
using System.Collections.Generic;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine
{
	public class Maze2D
	{
		private readonly MazeMap staticMap  = null;
		private          MazeMap dynamicMap = null;
		private readonly Dictionary<string, MazeExplorer>  explorers;
		private readonly Dictionary<string, Thinker> thinkers;

		#region protected members
		protected MazeMap StaticMap { get { return staticMap; } }

		protected MazeMap Map { get { return dynamicMap; } }

		protected IDictionary<string, MazeExplorer> Explorers { get { return explorers; } }

		protected IDictionary<string, Thinker> Thinkers { get { return thinkers; } }

		protected Maze2D(MazeMap mazeMap)
		{
			staticMap = mazeMap;
			dynamicMap= staticMap.Clone() as MazeMap;

			explorers = new Dictionary<string, MazeExplorer>();
			thinkers  = new Dictionary<string, Thinker>();
		}
		#endregion

		/// <summary>
		/// Exit comes from the working map while Name and the sizes come from the template; Clone
		/// passes the same values to the copy, so the two agree.
		/// </summary>
		public IPosition Exit { get { return Map.Exit; } }

		public string Name { get { return staticMap.Name; } }

		public int Width { get { return staticMap.Width; } }

		public int Height { get { return staticMap.Height; } }

		#region protected methods

		protected void ResetMap()
		{
			explorers.Clear();
			thinkers.Clear();

			dynamicMap = staticMap.Clone() as MazeMap;
		}
		#endregion
	}
}
