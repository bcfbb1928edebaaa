/*
 * Wraps an explorer behind a weak reference and passes every read and action through to it, so
 * holding this wrapper does not keep the explorer alive. Each call resolves the target afresh and
 * throws once the explorer has been collected or is not an IExplorer.
 */
using System;

namespace GrapeCity.Competition.Maze.Engine.Explorers
{
	sealed class MazeExplorerClient : IExplorer, IPosition
	{
		readonly WeakReference explorer;

		IExplorer Explorer
		{
			get
			{
				if (!explorer.IsAlive)
					throw new ObjectDisposedException("Explorer");

				IExplorer target = explorer.Target as IExplorer;
				if (target == null)
					throw new NullReferenceException("Explorer");

				return target;
			}
		}

		internal MazeExplorerClient(IExplorer explorer)
		{
			this.explorer = new WeakReference(explorer);
		}

		public string Name { get { return Explorer.Name; } }
		public int Steps { get { return Explorer.Steps; } }
		public PositionInfo Current { get { return Explorer.Current; } }
		public IPosition Location { get { return Explorer.Location; } }

		/// <summary>
		/// X and Y read through Location on each call, so they reflect the explorer's current
		/// position.
		/// </summary>
		public int X { get { return Explorer.Location.X; } }
		public int Y { get { return Explorer.Location.Y; } }

		public PositionInfo Look(Direction direction)
		{
			return Explorer.Look(direction);
		}

		public void Say(string message, object information)
		{
			Explorer.Say(message, information);
		}

		public bool Whisper(string name, string message, object information)
		{
			return Explorer.Whisper(name, message, information);
		}

		public void Stay()
		{
			Explorer.Stay();
		}

		public bool Move(Direction direction)
		{
			return Explorer.Move(direction);
		}
	}
}
