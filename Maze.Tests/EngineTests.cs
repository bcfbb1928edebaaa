/*
 * Exercises the maze engine through a TestGame subclass of MazeGame, explorers driven by two test
 * AIs, and a bare MazeEngine. Each test builds a small MazeMap and places walls, doors, triggers
 * or transports with SetElement. It then starts the game so the explorers stand on the entrance,
 * moves or talks through MazeExplorer, and checks position, counters or what IdleAI recorded.
 * IdleAI.Heard and BusyAI's fields are static and never cleared, so they are shared by every test
 * in the run. Tests that read Heard therefore match on a fresh GUID, so earlier entries cannot
 * count.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Explorers;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Debuger;
using Xunit;

namespace GrapeCity.Competition.Maze.Tests
{
	/// <summary>
	/// Does nothing on its own; its only job is to record every Hear call so tests can see who was
	/// told what.
	/// </summary>
	[Name("Idle")]
	public class IdleAI : IMazeAI
	{
		/// <summary>
		/// Lines are stored as "speaker: message"; the list is locked on both write and read
		/// because Hear arrives on the speakers' threads.
		/// </summary>
		internal static readonly List<string> Heard = new List<string>();

		public void Initialize() { }
		public void Terminate() { }
		public void Think(IMaze maze, IExplorer explorer) { }

		public void Hear(string name, string message, object information)
		{
			lock (Heard) Heard.Add(name + ": " + message);
		}
	}

	/// <summary>
	/// Walks at random and notes every cell it moves into.
	/// </summary>
	[Name("Busy")]
	public class BusyAI : IMazeAI
	{
		/// <summary>
		/// Cells entered by all BusyAI explorers together; a HashSet, so a cell entered many times
		/// or by several explorers counts once.
		/// </summary>
		internal static readonly HashSet<Position> Entered = new HashSet<Position>();
		/// <summary>
		/// Counts explorers whose Think has finished; bumped with Interlocked because the explorers
		/// think on separate threads.
		/// </summary>
		internal static int Done;

		public void Initialize() { }
		public void Terminate() { }
		public void Hear(string name, string message, object information) { }

		public void Think(IMaze maze, IExplorer explorer)
		{
			// Seeding from the explorer's name gives each explorer its own walk.
			Random random = new Random(explorer.Name.GetHashCode());
			for (int i = 0; i < 20000; i++)
			{
				// Only a successful move is recorded, so a refused move adds no cell.
				if (explorer.Move((Direction)random.Next(4)))
					lock (Entered) Entered.Add(new Position(explorer.Location));
			}
			System.Threading.Interlocked.Increment(ref Done);
		}
	}

	/// <summary>
	/// The game loop as GraphicsEngine builds on it, with its live map in reach.
	/// </summary>
	class TestGame : MazeGame
	{
		internal TestGame(MazeMap map) : base(map) { }

		/// <summary>
		/// Exposes the protected Map the game plays on, which the trigger test shows is a different
		/// object from the map passed to the constructor.
		/// </summary>
		internal MazeMap LiveMap { get { return Map; } }

		/// <summary>
		/// Starts a game on the map with one idle explorer a name; all start on the entrance.
		/// </summary>
		internal static TestGame Start(MazeMap map, params string[] names)
		{
			TestGame game = new TestGame(map);
			foreach (string name in names)
				game.CreateExplorer(name, typeof(IdleAI));
			game.Start();
			return game;
		}

		/// <summary>
		/// Looks up an explorer by the name it was created with.
		/// </summary>
		internal MazeExplorer this[string name] { get { return Explorers[name]; } }
	}

	public class EngineTests
	{
		/// <summary>
		/// 5 by 5, all path, the entrance in the middle at (2, 2) and the exit at (0, 0).
		/// </summary>
		static MazeMap OpenMap()
		{
			return new MazeMap("test", 5, 5, new Position(2, 2), new Position(0, 0));
		}

		[Fact]
		public void MoveIsRefusedByWallAndLockedDoorAndAllowedThroughOpenDoor()
		{
			MazeMap map = OpenMap();
			map.SetElement(1, 2, new Wall(map));
			map.SetElement(3, 2, new Door(map));
			Door open = new Door(map);
			open.Open();
			map.SetElement(2, 1, open);
			// A new door starts locked, so (3, 2) blocks while (2, 1) was opened above.
			MazeExplorer e = TestGame.Start(map, "a")["a"];

			// From (2, 2), Left is the wall at (1, 2) and Right the locked door at (3, 2); both
			// refusals count as Blocks and leave the explorer in place.
			Assert.False(e.Move(Direction.Left));
			Assert.False(e.Move(Direction.Right));
			Assert.Equal(new Position(2, 2), new Position(e));
			// Up lowers y, so the explorer enters the open door at (2, 1).
			Assert.True(e.Move(Direction.Up));
			Assert.Equal(new Position(2, 1), new Position(e));
			Assert.Equal(1, e.Steps);
			Assert.Equal(2, e.Blocks);
		}

		[Theory]
		[InlineData(TriggerStyle.OpenOrClose, true, false)]
		[InlineData(TriggerStyle.OpenOrClose, false, true)]
		[InlineData(TriggerStyle.AlwaysClose, false, true)]
		[InlineData(TriggerStyle.AlwaysOpen, true, false)]
		public void TriggerSwitchesItsLinkedDoorByStyle(TriggerStyle style, bool lockedBefore, bool lockedAfter)
		{
			MazeMap map = OpenMap();
			Door door = new Door(map);
			door.IsLocked = lockedBefore;
			map.SetElement(2, 0, door);
			Trigger trigger = new Trigger(map);
			trigger.Style = style;
			trigger.Link(new Position(2, 0));
			map.SetElement(2, 1, trigger);
			TestGame game = TestGame.Start(map, "a");

			// Up puts the explorer on the trigger at (2, 1), which acts on its linked door at (2,
			// 0).
			Assert.True(game["a"].Move(Direction.Up));

			// Read from LiveMap because the game changes its own map; e.g. OpenOrClose on a locked
			// door leaves it unlocked, so the next Up into (2, 0) succeeds.
			Assert.Equal(lockedAfter, ((Door)game.LiveMap.GetElement(2, 0)).IsLocked);
			Assert.Equal(!lockedAfter, game["a"].Move(Direction.Up));
			// The map the game was made from keeps its door as it was.
			Assert.Equal(lockedBefore, door.IsLocked);
		}

		[Fact]
		public void TransportMovesTheExplorerToItsTarget()
		{
			MazeMap map = OpenMap();
			Transport transport = new Transport(map);
			transport.TransportTo = new Position(4, 3);
			map.SetElement(2, 1, transport);
			MazeExplorer e = TestGame.Start(map, "a")["a"];

			Assert.True(e.Move(Direction.Up));

			// The transport at (2, 1) sends the explorer straight on to (4, 3) rather than leaving
			// it on the transport cell.
			Assert.Equal(new Position(4, 3), new Position(e));
		}

		[Fact]
		public void LookOffTheMapIsWallAndBeforeStartIsPath()
		{
			// The entrance is on the left edge at (0, 2), so Left looks at (-1, 2), off the map.
			MazeMap map = new MazeMap("test", 5, 5, new Position(0, 2), new Position(4, 4));
			TestGame game = new TestGame(map);
			MazeExplorer e = game.CreateExplorer("a", typeof(IdleAI));
			// The explorer has joined but the game is not started, so looking off the map still
			// reports Path.
			e.JoinGame(map.Entrance, game);
			Assert.Equal(PositionInfo.Path, e.Look(Direction.Left));

			game.Start();

			// Once the game is started, the off-map cell reads as Wall and the explorer's own cell
			// as Entrance.
			Assert.Equal(PositionInfo.Wall, e.Look(Direction.Left));
			Assert.Equal(PositionInfo.Path, e.Look(Direction.Right));
			Assert.Equal(PositionInfo.Entrance, e.Current);
		}

		[Fact]
		public void SayReachesTheOthersButNotTheSpeaker()
		{
			TestGame game = TestGame.Start(OpenMap(), "a", "b", "c");
			string message = Guid.NewGuid().ToString();

			game["a"].Say(message, null);

			lock (IdleAI.Heard)
			{
				// Three explorers take part; exactly two matches shows that b and c heard the line
				// and a did not.
				Assert.Equal(2, IdleAI.Heard.FindAll(h => h == "a: " + message).Count);
			}
		}

		[Fact]
		public void WhisperReachesAKnownNameOnly()
		{
			TestGame game = TestGame.Start(OpenMap(), "a", "b");

			// An unknown name gives false rather than throwing.
			Assert.False(game["a"].Whisper("nobody", "hi", null));
			Assert.True(game["a"].Whisper("b", "hi", null));
		}

		[Fact]
		public void ReachedBlocksCountEveryCellThatExplorersOnManyThreadsEnter()
		{
			TestGame game = new TestGame(new MazeMap("wide", 40, 40));
			// No delay between moves, so 8 × 20000 attempts can finish within the 30-second wait.
			game.Interval = 0;
			for (int i = 0; i < 8; i++)
				game.CreateExplorer(typeof(BusyAI));

			game.Start();
			// Returns after 30 s even if not all are done; the next assert then fails on Done.
			SpinWait.SpinUntil(() => BusyAI.Done == 8, 30000);

			Assert.Equal(8, BusyAI.Done);
			// The engine's reached-cell count must agree with the set gathered by the AIs, with no
			// cell lost to threads racing.
			Assert.Equal(BusyAI.Entered.Count, game.ReachBlocks);
		}

		[Fact]
		public void CreateExplorerNumbersNamesAndRefusesADuplicate()
		{
			MazeEngine engine = new MazeEngine(OpenMap());

			// Names come from the Name attribute plus a counter: "Idle(1)", then "Idle(2)".
			Assert.Equal("Idle(1)", engine.CreateExplorer(typeof(IdleAI)).Name);
			Assert.Equal("Idle(2)", engine.CreateExplorer(typeof(IdleAI)).Name);
			// Giving an existing name explicitly throws.
			Assert.Throws<InvalidOperationException>(() => engine.CreateExplorer("Idle(1)", typeof(IdleAI)));
		}

		[Fact]
		public void AnExplorerMadeAgainUnderARemovedNameGetsItsNewAI()
		{
			TestGame game = new TestGame(OpenMap());
			game.CreateExplorer("a", typeof(IdleAI));
			game.RemoveExplorer("a");
			// A RandomAI now owns the name "a"; if the removed IdleAI were still attached, it
			// would record b's line.
			game.CreateExplorer("a", typeof(RandomAI));
			MazeExplorer b = game.CreateExplorer("b", typeof(IdleAI));
			// The game is not started, so b joins at the entrance itself in order to speak.
			b.JoinGame(OpenMap().Entrance, game);
			string message = Guid.NewGuid().ToString();

			b.Say(message, null);

			// The only IdleAI left is b's own, and a speaker does not hear itself, so no recorded
			// line may hold the message.
			lock (IdleAI.Heard) Assert.DoesNotContain("b: " + message, IdleAI.Heard);
		}

		[Fact]
		public void EveryMoveTakesTheInterval()
		{
			MazeExplorer e = TestGame.Start(OpenMap(), "a")["a"];
			Stopwatch watch = Stopwatch.StartNew();

			for (int i = 0; i < 20; i++)
				e.Move((Direction)(i % 4));

			// The test expects at least 20 ms a move under the game's default Interval, blocked or
			// not: 20 × 20 = 400 ms.
			Assert.True(watch.ElapsedMilliseconds >= 20 * 20, watch.ElapsedMilliseconds + " ms");
		}

		[Fact]
		public void MapCloneKeepsDoorStateAndTransportTarget()
		{
			MazeMap map = OpenMap();
			Door door = new Door(map);
			door.Open();
			map.SetElement(1, 1, door);
			Transport transport = new Transport(map);
			transport.TransportTo = new Position(4, 0);
			map.SetElement(3, 3, transport);

			// The clone must copy each element, including a door's lock state and a transport's
			// target.
			MazeMap clone = (MazeMap)map.Clone();

			Assert.False(((Door)clone.GetElement(1, 1)).IsLocked);
			Assert.Equal(new Position(4, 0), ((Transport)clone.GetElement(3, 3)).TransportTo);
			// A distinct Door object shows that the clone does not share elements with its source.
			Assert.NotSame(door, clone.GetElement(1, 1));
		}
	}
}
