/*
 * Pairs a Type with the name NameAttribute.GetName reads from it. ToString returns that name, so
 * anything that shows the object as text shows the name.
 */
using System;

namespace GrapeCity.Competition.Maze.Generators
{
	public class NamedType
	{
		readonly Type namedType = null;

		readonly string name = string.Empty;

		public NamedType(Type type)
		{
			namedType = type;
			name = NameAttribute.GetName(type);
		}

		public Type Type { get { return namedType; } }

		public override string ToString()
		{
			return name;
		}
	}
}
