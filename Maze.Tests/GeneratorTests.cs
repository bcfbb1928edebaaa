/*
 * Checks the map generators and the editor dialogs. Generated runs a generator on a fresh MazeMap,
 * whose default entrance is the bottom-right cell and exit the top-left. Draw turns the result
 * into text for exact or partial comparison, and ExitReachable runs a breadth-first search from
 * the entrance. The dialog tests cannot click anything while ShowDialog blocks. Drive therefore
 * schedules the clicks on a Windows Forms timer that fires inside the dialog's own message loop,
 * and Find locates controls by their designer names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Visiters;
using GrapeCity.Competition.Maze.Generators;
using Xunit;

namespace GrapeCity.Competition.Maze.Tests
{
	public class GeneratorTests
	{
		/// <summary>
		/// One character a cell, a line a row: # wall, . path, D door, T trigger, P transport, E
		/// entrance, X exit.
		/// </summary>
		internal static string Draw(IMazeMap map)
		{
			StringBuilder text = new StringBuilder();
			for (int y = 0; y < map.Height; y++)
			{
				for (int x = 0; x < map.Width; x++)
					text.Append("?EX.#D?T?P"[(int)map.GetElement(x, y).ElementInfo]);
				text.Append('\n');
			}
			return text.ToString();
		}

		static MazeMap Generated(Type generator, int seed, int width, int height)
		{
			MazeMap map = new MazeMap("test", width, height);
			// Generate must report success; the generator is made through its parameterless
			// constructor.
			Assert.True(((IMazeMapGenerator)Activator.CreateInstance(generator)).Generate(seed, map));
			return map;
		}

		/// <summary>
		/// Walks from the entrance through every cell that is not a wall or a locked door.
		/// </summary>
		static bool ExitReachable(IMazeMap map)
		{
			// Breadth-first search: seen holds every cell queued so far, so no cell is enqueued
			// twice.
			HashSet<Position> seen = new HashSet<Position> { new Position(map.Entrance) };
			Queue<Position> next = new Queue<Position>(seen);
			while (next.Count > 0)
			{
				Position cell = next.Dequeue();
				// Stops as soon as the exit is dequeued; an emptied queue means there is no open
				// route.
				if (Position.Equality(cell, map.Exit))
					return true;
				for (int d = 0; d < 4; d++)
				{
					Position to = Position.GetPositionByDirection(cell, (Direction)d);
					MazeElement element = map.GetElement(to);
					// seen.Add is checked last, so a cell is marked only once it is known to be
					// passable.
					if (map.IsValidPosition(to) && !(element is Wall) && !(element is Door && ((Door)element).IsLocked) && seen.Add(to))
						next.Enqueue(to);
				}
			}
			return false;
		}

		[Theory]
		[InlineData(typeof(PathGen), "X....\n.....\n.....\n.....\n....E\n")]
		[InlineData(typeof(WallGen), "X####\n#####\n#####\n#####\n####E\n")]
		[InlineData(typeof(GridNodeGen), "X#.#.\n#####\n.#.#.\n#####\n.#.#E\n")]
		[InlineData(typeof(GridGen), "X....\n.#.#.\n.....\n.#.#.\n....E\n")]
		public void UtilGeneratorsLayWallsAndPathsAsTheirCommentsSay(Type generator, string expected)
		{
			// With seed 1 on 5 × 5, GridNodeGen walls every odd row and every odd column, and
			// GridGen only cells where x and y are both odd; the entrance at (4, 4) and the exit
			// at (0, 0) stay in place.
			Assert.Equal(expected, Draw(Generated(generator, 1, 5, 5)));
		}

		[Fact]
		public void ReverseSwapsPathsAndWallsAndKeepsOtherElements()
		{
			MazeMap map = new MazeMap("test", 5, 5);
			map.SetElement(1, 1, new Wall(map));
			map.SetElement(2, 2, new Door(map));

			Assert.True(new ReverseGen().Generate(0, map));

			// Every path becomes a wall and the wall at (1, 1) becomes a path, while the door,
			// entrance and exit are kept.
			Assert.Equal("X####\n#.###\n##D##\n#####\n####E\n", Draw(map));
		}

		[Fact]
		public void RandomMapRepeatsBySeedAndMixesWallsAndPaths()
		{
			string map = Draw(Generated(typeof(SimpleRandomMapGen), 3, 20, 20));

			Assert.Equal(map, Draw(Generated(typeof(SimpleRandomMapGen), 3, 20, 20)));
			// The same seed must give the same map, and a different seed a different one.
			Assert.NotEqual(map, Draw(Generated(typeof(SimpleRandomMapGen), 4, 20, 20)));
			// Counts the '#' characters: between 40 and 160 walls out of 400 cells, that is 10% to
			// 40%.
			Assert.InRange(map.Split('#').Length - 1, 40, 160);
			Assert.StartsWith("X", map);
			Assert.EndsWith("E\n", map);
		}

		// Seed 5 on the Lv2. Random Maze draws Left first at the exit on the left edge.
		[Theory]
		[InlineData(typeof(LoopMazeGen), 1)]
		[InlineData(typeof(GraphMazeGen), 1)]
		[InlineData(typeof(SimpleMazeMapGen), 5)]
		[InlineData(typeof(GridMazeGen), 1)]
		public void MazeGeneratorsJoinTheEntranceToTheExitAndRepeatBySeed(Type generator, int seed)
		{
			// An 11 by 9 map puts the exit at (0, 0) and the entrance at (10, 8); each generator
			// must leave a route between them and at least one wall.
			MazeMap map = Generated(generator, seed, 11, 9);

			Assert.True(ExitReachable(map));
			Assert.Contains("#", Draw(map));
			Assert.Equal(Draw(map), Draw(Generated(generator, seed, 11, 9)));
			Assert.Equal(PositionInfo.Exit, map.GetElement(0, 0).ElementInfo);
			Assert.Equal(PositionInfo.Entrance, map.GetElement(10, 8).ElementInfo);
		}

		/// <summary>
		/// Runs drive on the dialog's own message loop once the blocking call below has shown it.
		/// </summary>
		internal static void Drive(Action drive)
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			// Tick is raised on the thread's message loop, so drive runs once ShowDialog has
			// started pumping; stopping first makes it fire only once.
			timer.Tick += delegate
			{
				timer.Stop();
				drive();
			};
			timer.Start();
		}

		internal static T Find<T>(Form form, string name) where T : Control
		{
			// Searches nested containers too and takes the first match; a missing name throws.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void ManualEditorGeneratesByStyleAndSeedThenReturns()
		{
			MazeMap map = new MazeMap("test", 11, 9);
			Image shown = null;
			Drive(delegate
			{
				Form editor = Application.OpenForms["MazeEditorDialog"];
				Find<Control>(editor, "editorScreen").Refresh();
				// The editor's cached screen picture is read by reflection so the test can later
				// see that it was disposed.
				shown = (Image)typeof(MazeEditorDialog).GetField("m_screenCache", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
				ToolStrip tools = Find<ToolStrip>(editor, "toolStrip1");
				ToolStripComboBox style = (ToolStripComboBox)tools.Items["generatorToolStripComboBox"];
				// "Lv2. Straight Maze" with seed 7 must give the same map as GraphMazeGen with
				// seed 7.
				style.SelectedIndex = style.FindStringExact("Lv2. Straight Maze");
				tools.Items["seedToolStripTextBox"].Text = "7";
				tools.Items["seedToolStripButton"].PerformClick();
				// Return closes the editor and lets the blocking Generate call below finish.
				tools.Items["returnToolStripButton"].PerformClick();
			});

			// Blocks while the editor is shown; the seed 3 given here is replaced by the 7 typed
			// into the dialog.
			Assert.True(new ManualMazeEditor().Generate(3, map));

			Assert.Equal(Draw(Generated(typeof(GraphMazeGen), 7, 11, 9)), Draw(map));
			// The picture drawn before the new maze is let go.
			Assert.Throws<ArgumentException>(() => shown.Width);
		}

		[Fact]
		public void ElementEditorLocksADoorOnOkOnly()
		{
			MazeMap map = new MazeMap("test", 5, 5);
			Door door = new Door(map);
			ElementEditorDialog dialog = new ElementEditorDialog(door);
			Drive(delegate
			{
				Find<CheckBox>(dialog, "lockedCheckBox").Checked = false;
				Find<Button>(dialog, "cancelButton").PerformClick();
			});
			// Cancel must leave the door as it was, and a new door is locked.
			dialog.ShowDialog();
			Assert.True(door.IsLocked);

			dialog = new ElementEditorDialog(door);
			Drive(delegate
			{
				Find<CheckBox>(dialog, "lockedCheckBox").Checked = false;
				Find<Button>(dialog, "okButton").PerformClick();
			});

			// OK applies the cleared box, unlocking the door.
			Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			Assert.False(door.IsLocked);
		}

		[Fact]
		public void ElementEditorSetsATriggersStyleAndDoors()
		{
			MazeMap map = new MazeMap("test", 5, 5);
			map.SetElement(1, 1, new Door(map));
			map.SetElement(3, 3, new Door(map));
			Trigger trigger = new Trigger(map);
			trigger.Link(new Position(1, 1));
			map.SetElement(2, 2, trigger);
			ElementEditorDialog dialog = new ElementEditorDialog(trigger, map);
			Drive(delegate
			{
				CheckedListBox doors = Find<CheckedListBox>(dialog, "doorsCheckedListBox");
				// The list shows every door on the map, in map order, not only the linked ones.
				Assert.Equal(new object[] { new Position(1, 1), new Position(3, 3) }, doors.Items.Cast<object>());
				doors.SetItemChecked(0, false);
				doors.SetItemChecked(1, true);
				Find<ComboBox>(dialog, "styleComboBox").SelectedItem = TriggerStyle.AlwaysClose;
				Find<Button>(dialog, "okButton").PerformClick();
			});

			dialog.ShowDialog();

			Assert.Equal(TriggerStyle.AlwaysClose, trigger.Style);
			// Only the door checked at OK stays linked; the one at (1, 1) is dropped.
			Assert.Equal(new[] { new Position(3, 3) }, trigger.Doors);
		}

		[Fact]
		public void ElementEditorSetsATransportTarget()
		{
			MazeMap map = new MazeMap("test", 5, 5);
			Transport transport = new Transport(map);
			ElementEditorDialog dialog = new ElementEditorDialog(transport, map);
			Drive(delegate
			{
				Find<NumericUpDown>(dialog, "xNumericUpDown").Value = 2;
				Find<NumericUpDown>(dialog, "yNumericUpDown").Value = 1;
				Find<Button>(dialog, "okButton").PerformClick();
			});

			dialog.ShowDialog();

			// The two numbers become the transport's target.
			Assert.Equal(new Position(2, 1), transport.TransportTo);
		}
	}
}
