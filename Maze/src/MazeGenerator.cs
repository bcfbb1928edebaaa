/*
 * Pairs a generator type with the display name NameAttribute gives it, so the type's ToString
 * returns that name in lists.
 */
using System;

using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Generators;

namespace GrapeCity.Competition.Maze
{
	class MazeGenerator
	{
		readonly Type type;
		readonly string name;

		internal MazeGenerator(Type type)
		{
			this.type = type;
			name = NameAttribute.GetName(type);
		}

		internal Type Type
		{
			get { return type; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
