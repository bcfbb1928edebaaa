/*
 * Drives MazeGameConsole on a PictureBox in a shown form, through Window. Window also takes the
 * console's records of what explorers say and counts repaints requested from other threads. Tests
 * build or generate mazes, add MazePlayer entries, and run, pause and stop the game. They wait on
 * the test thread with Window.Wait, which pumps the form's messages. Other tests cover saving and
 * loading maze files with BinaryFormatter, MazeSettings round trips, MazeSkin colours and
 * BlockColorDialog; the dialog is driven through GeneratorTests.Drive.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.Debuger;
using GrapeCity.Competition.Maze.EmbeddedEngine;
using GrapeCity.Competition.Maze.Engine.Elements;
using Path = System.IO.Path;
using GrapeCity.Competition.Maze.Engine.Explorers;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Generators;
using GrapeCity.Competition.Maze.UI;
using GrapeCity.Competition.Maze.Utils;
using MAZESPACE;
using Xunit;

namespace GrapeCity.Competition.Maze.Tests
{
	/// <summary>
	/// The console on a screen in a shown window, as MazeGameForm makes it, with its log.
	/// </summary>
	class Window : IDisposable, IEngineRecorder
	{
		internal readonly Form Form = new Form();
		internal readonly MazeGameConsole Console;
		/// <summary>
		/// Lines in the form "name: text", locked because WriteRecord runs on the explorers'
		/// threads.
		/// </summary>
		internal readonly List<string> Log = new List<string>();
		/// <summary>
		/// Incremented when the screen is invalidated from a thread other than the one that made
		/// it.
		/// </summary>
		internal int ForeignRefreshes;

		internal Window()
		{
			PictureBox screen = new PictureBox();
			// Mono's paint breaks when another thread changes what is to be painted.
			screen.Invalidated += delegate { if (screen.InvokeRequired) ++ForeignRefreshes; };
			Form.Controls.Add(screen);
			// Showing the form first creates the screen's handle, which InvokeRequired needs to
			// tell threads apart.
			Form.Show();
			Console = new MazeGameConsole(screen);
			// Routes what explorers say and whisper to WriteRecord.
			Console.Recorder = this;
		}

		public void WriteRecord(string name, string text)
		{
			lock (Log) Log.Add(name + ": " + text);
		}

		/// <summary>
		/// Runs the window's messages until the condition holds, for ten seconds at most.
		/// </summary>
		internal bool Wait(Func<bool> condition, int milliseconds = 10000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// The test runs on the form's thread, so DoEvents is what lets queued window messages,
			// such as repaints, run while it waits.
			while (!condition() && watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
			}
			// Rechecked after the loop, so a condition that turns true right at the deadline still
			// counts.
			return condition();
		}

		internal int Moves()
		{
			int moves = 0;
			foreach (MazeExplorer e in Console.Status.Explorers)
				moves += e.Steps + e.Blocks;
			return moves;
		}

		public void Dispose()
		{
			// Stops the game only if it can be stopped, then disposes the form, which holds the
			// screen.
			if (Console.CanStop) Console.Stop();
			Form.Dispose();
		}
	}

	/// <summary>
	/// Notes when a file makes one.
	/// </summary>
	[Serializable]
	class NoMaze : IDeserializationCallback
	{
		internal static bool Made;

		public void OnDeserialization(object sender)
		{
			// Set only if the deserialization of a NoMaze completes, so a test can tell whether a
			// load got that far.
			Made = true;
		}
	}

	public class ProgramTests
	{
		static string TempFile(string text)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void TwoRandomWalkersReachTheExitAndSayIt()
		{
			using (Window window = new Window())
			{
				// A 5 × 5 map with no walls: the entrance is at the bottom right and the exit at
				// (0, 0).
				window.Console.CreateMaze(5, 5, "open");
				window.Console.Players.Add(new MazePlayer("a", typeof(RandomAI)));
				window.Console.Players.Add(new MazePlayer("b", typeof(RandomAI)));

				window.Console.Run(1);

				// Each RandomAI says one line on reaching the exit, so two records mean both
				// explorers are out.
				Assert.True(window.Wait(() => { lock (window.Log) return window.Log.Count == 2; }));
				Assert.Contains("a: Says: Too easy, I get out!!", window.Log);
				Assert.Contains("b: Says: Too easy, I get out!!", window.Log);
				MazeStatus status = window.Console.Status;
				// No more than the 25 cells of the map can be reached.
				Assert.InRange(status.ReachBlocks, 8, 25);
				// Any repaint requested off the form's thread would show up in this count.
				Assert.Equal(0, window.ForeignRefreshes);
				MazeExplorer[] explorers = status.Explorers;
				// Sorts ascending by Steps through a comparer built from the property name.
				Array.Sort(explorers, ListComparer<MazeExplorer>.FromProperty("Steps"));
				Assert.True(explorers[0].Steps <= explorers[1].Steps);
				Assert.All(explorers, e => Assert.Equal(new Position(0, 0), new Position(e)));
			}
		}

		[Fact]
		public void PauseHoldsTheExplorersAndStopResetsTheGame()
		{
			using (Window window = new Window())
			{
				window.Console.CreateMaze(5, 5, "walled");
				// WallGen walls every cell but the entrance and exit, so the walker can only bump
				// and never gets out.
				window.Console.GenerateMaze(0, typeof(WallGen));
				window.Console.Players.Add(new MazePlayer("a", typeof(RandomAI)));
				window.Console.Run(25);
				Assert.True(window.Wait(() => window.Moves() > 5));

				window.Console.Pause();
				// A short wait lets a move already under way finish before the count is taken.
				window.Wait(() => false, 100);
				int held = window.Moves();
				window.Wait(() => false, 300);
				// While the game is paused, no move may happen in 300 ms.
				Assert.Equal(held, window.Moves());

				// A second Pause resumes the game.
				window.Console.Pause();
				Assert.True(window.Wait(() => window.Moves() > held));

				window.Console.Stop();
				// Stop clears the explorers and the reached count and allows a new run.
				Assert.Empty(window.Console.Status.Explorers);
				Assert.Equal(0, window.Console.Status.ReachBlocks);
				Assert.True(window.Console.CanRun);
			}
		}

		[Fact]
		public void GeneratedMazeRepeatsBySeedAndSavesWithItsDoorsAndTransports()
		{
			using (Window window = new Window())
			{
				string first = Path.GetTempFileName(), second = Path.GetTempFileName(), other = Path.GetTempFileName();
				window.Console.CreateMaze(9, 11, "seeded");
				window.Console.GenerateMaze(7, typeof(SimpleMazeMapGen));
				window.Console.SaveMaze(first);
				window.Console.CreateMaze(9, 11, "seeded");
				window.Console.GenerateMaze(7, typeof(SimpleMazeMapGen));
				window.Console.SaveMaze(second);
				window.Console.GenerateMaze(8, typeof(SimpleMazeMapGen));
				window.Console.SaveMaze(other);
				// Seed 7 twice gives identical files, and seed 8 a different one.
				Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(second));
				Assert.NotEqual(File.ReadAllBytes(first), File.ReadAllBytes(other));

				MazeMap map = new MazeMap("elements", 5, 5);
				Door door = new Door(map);
				door.Open();
				map.SetElement(1, 1, door);
				Transport transport = new Transport(map);
				transport.TransportTo = new Position(3, 1);
				map.SetElement(2, 2, transport);
				Trigger trigger = new Trigger(map);
				trigger.Link(new Position(1, 1));
				map.SetElement(3, 3, trigger);
				using (Stream file = File.Create(first))
					new BinaryFormatter().Serialize(file, map);

				Assert.True(window.Console.LoadMaze(first));
				// With no argument, SaveMaze writes back to the file last loaded.
				Assert.True(window.Console.SaveMaze());
				Assert.Equal(first, window.Console.MapFileName);
				using (Stream file = File.OpenRead(first))
					map = (MazeMap)new BinaryFormatter().Deserialize(file);

				Assert.False(((Door)map.GetElement(1, 1)).IsLocked);
				Assert.Equal(new Position(3, 1), ((Transport)map.GetElement(2, 2)).TransportTo);
				// The door state, transport target and trigger link must survive the load and the
				// save.
				Assert.Equal(new[] { new Position(1, 1) }, ((Trigger)map.GetElement(3, 3)).Doors);
			}
		}

		[Fact]
		public void AFileThatIsNoMazeIsRefusedAndTheMazeKept()
		{
			using (Window window = new Window())
			{
				string maze = Path.GetTempFileName();
				window.Console.CreateMaze(5, 5, "kept");
				window.Console.SaveMaze(maze);

				// Plain text and a serialized object of another type are both refused.
				Assert.False(window.Console.LoadMaze(TempFile("not a maze")));
				string other = Path.GetTempFileName();
				using (Stream file = File.Create(other))
					new BinaryFormatter().Serialize(file, new NoMaze());
				Assert.False(window.Console.LoadMaze(other));
				// The NoMaze's callback never ran, so the load stopped before its deserialization
				// finished.
				Assert.False(NoMaze.Made);

				// The earlier maze and its file name stay in place.
				Assert.Equal(maze, window.Console.MapFileName);
				Assert.StartsWith("Maze: kept", window.Console.Status.ToString());
			}
		}

		[Fact]
		public void SettingsAreWrittenAndReadBack()
		{
			// Reads the settings as they are now, so the finally block can put them back.
			MazeSettings before = new MazeSettings();
			try
			{
				MazeSettings settings = new MazeSettings();
				settings.SkinColors = new[] { Color.Red, Color.Blue };
				settings.Assemblies = new List<string> { "ai.dll" };
				settings.RecentMaps = new List<string> { "a.maze", "b.maze" };
				settings.Save();

				// A new instance loads what Save wrote.
				MazeSettings read = new MazeSettings();

				Assert.Equal(settings.SkinColors, read.SkinColors);
				Assert.Equal(settings.Assemblies, read.Assemblies);
				Assert.Equal(settings.RecentMaps, read.RecentMaps);
			}
			finally
			{
				before.Save();
			}
		}

		[Fact]
		public void SkinPaintsALockedAndAnOpenDoorInTheirColours()
		{
			MazeSkin skin = new MazeSkin();
			MazeMap map = new MazeMap("doors", 5, 5);
			Door door = new Door(map);
			using (Bitmap bitmap = new Bitmap(40, 20))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				// At size 20, block (0, 0) fills pixels 0–19 and block (1, 0) pixels 20–39 across,
				// so (10, 10) and (30, 10) are their centres.
				skin.PaintElement(g, 0, 0, 20, door);
				door.Open();
				skin.PaintElement(g, 1, 0, 20, door);

				// A new door is locked, so the first square takes DOOR_LOCK and the second,
				// painted after Open, takes DOOR_OPEN.
				Assert.Equal(((Color)skin[(int)MazeBLOCK.DOOR_LOCK]).ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
				Assert.Equal(((Color)skin[(int)MazeBLOCK.DOOR_OPEN]).ToArgb(), bitmap.GetPixel(30, 10).ToArgb());
			}
		}

		[Fact]
		public void BlockColorDialogDefaultResetsTheSkinOnOk()
		{
			MazeSkin skin = new MazeSkin();
			Color wall = (Color)skin[(int)MazeBLOCK.WALL];
			skin[(int)MazeBLOCK.WALL] = Color.Pink;
			BlockColorDialog dialog = new BlockColorDialog(skin);
			GeneratorTests.Drive(delegate
			{
				// Reset and then OK must bring back the default wall colour that Pink replaced.
				GeneratorTests.Find<Button>(dialog, "buttonReset").PerformClick();
				GeneratorTests.Find<Button>(dialog, "buttonOK").PerformClick();
			});

			Assert.Equal(DialogResult.OK, dialog.ShowDialog());

			Assert.Equal(wall, skin[(int)MazeBLOCK.WALL]);
		}
	}
}
