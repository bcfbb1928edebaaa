/*
 * Pairs a Type with its display name from NameAttribute; ToString returns that name, so list
 * controls show it.
 */
using System;

namespace GrapeCity.Competition.Maze.Debuger
{
	public class NamedType
	{
		private readonly Type namedType;

		private readonly string name;

		public NamedType(Type type)
		{
			namedType = type;
			name = NameAttribute.GetName(type);
		}

		public Type Type
		{
			get { return namedType; }
		}

		public override string ToString()
		{
			return name;
		}
	}
}
