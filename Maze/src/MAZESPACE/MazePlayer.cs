using System;
using GrapeCity.Competition.Maze;

namespace MAZESPACE
{
	/// <summary>
	/// An explorer to be created at each run: its unique name and the IMazeAI type that drives it.
	/// </summary>
	internal class MazePlayer
	{
		private readonly string name;
		private readonly Type aiType;

		internal MazePlayer(string name, Type aiType)
		{
			this.name = name;
			this.aiType = aiType;
		}

		internal string Name
		{
			get { return name; }
		}

		internal Type AIType
		{
			get { return aiType; }
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", name, NameAttribute.GetName(aiType));
		}
	}
}
