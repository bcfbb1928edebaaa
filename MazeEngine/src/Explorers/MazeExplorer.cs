/*
 * Holds one explorer's game state: its position, its start point, and counts of looks, moves and
 * refused moves. Looks, moves and messages are forwarded to the engine it joined. JoinGame must
 * run before Look, Move, Say or Whisper, because those call through the engine reference, which is
 * null until then and again after LeaveGame. Reset zeroes the counters and puts the position back
 * at the start point.
 */
using System.Diagnostics;

namespace GrapeCity.Competition.Maze.Engine.Explorers
{
	public class MazeExplorer : IMazeExplorer, IMobile, IExplorer, IPosition
	{
		IMazeEngine m_game = null;
		readonly string m_name = string.Empty;
		Position m_startPosition;
		string m_thinker = string.Empty;
		/// <summary>
		/// X and Y write straight into this field, which is how the game and a transport relocate
		/// the explorer after an allowed move.
		/// </summary>
		Position m_position;
		int m_steps = 0;
		int m_looks = 0;
		int m_blocks = 0;

		public bool InGame { get { return m_game != null; } }

		public string Thinker { get { return m_thinker; } set { m_thinker = value; } }

		public int Looks { get { return m_looks; } }
		public int Blocks { get { return m_blocks; } }

		public int X { get { return m_position.X; } set { m_position.X = value; } }
		public int Y { get { return m_position.Y; } set { m_position.Y = value; } }

		public MazeExplorer(string name, string thinkerName)
		{
			Trace.Assert(!string.IsNullOrEmpty(name));

			m_name   = name;
			m_steps  = 0;
			m_looks  = 0;
			m_blocks = 0;
			m_thinker= thinkerName;
		}

		#region as IMazeExplorer implement
		public string Name { get { return m_name; } }

		public int Steps { get { return m_steps; } }

		public PositionInfo Current
		{
			get
			{
				return Look(Direction.None);
			}
		}

		public IPosition Location { get { return m_position; } }

		public PositionInfo Look(Direction direction)
		{
			// Current also goes through here, so reading it counts as a look.
			System.Threading.Interlocked.Increment(ref m_looks);
			
			return m_game.Look(this, direction);
		}

		public void Say(string message, object information)
		{
			m_game.Say(this, message, information);
		}

		public bool Whisper(string name, string message, object information)
		{
			return m_game.Wisper(this, name, message, information);
		}

		public void Stay()
		{
			Move(Direction.None);
		}

		public bool Move(Direction direction)
		{
			// A refused move adds to Blocks instead of Steps, and a Stay the engine accepts counts
			// as a step. Interlocked keeps the counts right when several threads call in.
			if (m_game.Move(this, direction))
			{
				System.Threading.Interlocked.Increment(ref m_steps);
				return true;
			}
			else
			{
				System.Threading.Interlocked.Increment(ref m_blocks);
				return false;
			}
		}
		#endregion

		#region Game logic

		public void JoinGame(IPosition position, IMazeEngine maze)
		{
			m_game = maze;
			m_startPosition = new Position(position);
			m_position = new Position(position);
		}

		public void LeaveGame()
		{
			m_game = null;
			m_startPosition = Position.Zero;
			m_position = Position.Zero;
		}

		public void Reset()
		{
			m_steps  = 0;
			m_looks  = 0;
			m_blocks = 0;
			m_position = new Position(m_startPosition);
		}
		#endregion

		#region explorer implement

		public virtual bool CanMove()
		{
			return true;
		}
		#endregion
	}
}
