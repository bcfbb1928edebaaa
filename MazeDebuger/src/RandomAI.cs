/*
 * Walks at random until Terminate sets the stop flag or the explorer reaches the exit, announcing
 * its escape when it gets out.
 */
using System;

namespace GrapeCity.Competition.Maze.Debuger
{
	[Name("Random Walker")]
	[Author("GrapeCity")]
	public class RandomAI : IMazeAI
	{
		private bool terminated = false;

		#region IMazeAI Members

		public void Think(IMaze maze, IExplorer explorer)
		{
			try
			{
				Random random = new Random();

				while (!terminated)
				{
					// Next(5) yields 0 to 4, and each value is cast straight to a Direction.
					explorer.Move((Direction)random.Next(5));

					if (explorer.Current == PositionInfo.Exit)
					{
						explorer.Say("Too easy, I get out!!", null);

						break;
					}
				}
			}
			finally
			{

			}
		}

		public void Hear(string name, string message, object information)
		{

		}

		public void Initialize()
		{

		}

		public void Terminate()
		{
			terminated = true;
		}

		#endregion
	}
}
