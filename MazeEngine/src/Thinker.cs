/*
 * Wraps an IMazeAI instance created from a given type and forwards the game's calls to it. Name
 * and Author are read from attributes on that type.
 */
using System;

namespace GrapeCity.Competition.Maze.Engine
{
	public class Thinker : IMazeAI
	{
		readonly IMazeAI instance;
		readonly Type thinkerType;

		public Thinker(Type typeOfMazeAI)
		{
			if (typeOfMazeAI == null)
				throw new NullReferenceException("AI type is null.");

			// Any failure, including a type that does not implement IMazeAI, is rethrown as a
			// TypeInitializationException naming the type. MazeEngine.CreateExplorer wraps that
			// exception once more.
			try
			{
				instance = Activator.CreateInstance(typeOfMazeAI) as IMazeAI;
				if (instance == null)
					throw new NullReferenceException("AI instance is null.");

				thinkerType = typeOfMazeAI;
			}
			catch (Exception ex)
			{
				throw new TypeInitializationException(typeOfMazeAI.FullName, ex);
			}
		}

		public string Name
		{
			get { return NameAttribute.GetName(thinkerType); }
		}

		public string Author
		{
			get { return AuthorAttribute.GetName(thinkerType); }
		}
		public string FullName { get { return thinkerType.AssemblyQualifiedName; } }

		public void Initialize()
		{
			instance.Initialize();
		}

		public void Terminate()
		{
			instance.Terminate();
		}

		public void Think(IMaze maze, IExplorer explorer)
		{
			instance.Think(maze, explorer);
		}

		public void Hear(string name, string message, object information)
		{
			instance.Hear(name, message, information);
		}

	}
}
