/*
 * Keeps one GraphicsEngine at a time and wraps creating, loading, saving, generating, running,
 * pausing and stopping it for the UI. The screen control, skin and recorder are shared: each
 * engine built here gets all three, and the Recorder setter also pushes a new recorder into the
 * current engine. Each Can* property tells the UI whether the matching action applies, based on
 * whether a game exists and whether it is running. Run, Pause, Stop, Update and SaveMaze use game
 * without a null check, so callers must check the matching Can* property first. Settings are read
 * once in the constructor and written back when the application exits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.EmbeddedEngine;
using GrapeCity.Competition.Maze.Generators;
using MAZESPACE;

namespace GrapeCity.Competition.Maze
{
	internal class MazeGameConsole
	{
		private readonly MazeSettings settings;
		private GraphicsEngine game;
		private readonly MazeSkin skin;
		private readonly Control screen;
		private readonly List<String> assemblies;
		private readonly List<MazePlayer> players;
		private readonly List<String> recentMaps;
		private IEngineRecorder recorder;
        /// <summary>
        /// Empty after CreateMaze and set by LoadMaze and SaveMaze(string); SaveMaze() uses it to
        /// decide whether a path is already known.
        /// </summary>
        private String mazeFilename;

		internal MazeGameConsole(Control ScreenWinControl)
		{
            screen = ScreenWinControl;
			skin = new MazeSkin();
			assemblies = new List<string>();
            recentMaps = new List<string>();
			players = new List<MazePlayer>();
			settings = new MazeSettings();
			ApplySettings();
			// Hooks application exit so that skin colours, assemblies and recent maps are saved
			// through SaveSettings.
			Application.ApplicationExit += Application_ApplicationExit;
		}

		internal String MapFileName
		{
			get { return mazeFilename; }
		}
		internal MazeSkin Skin
		{
			get { return skin; }
		}

		internal List<String> Assemblies
		{
			get { return assemblies; }
		}

		internal List<String> RecentMaps
		{
			get { return recentMaps; }
		}

		internal List<MazePlayer> Players
		{
			get { return players; }
		}

		internal MazeStatus Status
		{
			get
			{
				// Without a game, the status carries only the file name.
				if (game != null)
					return new MazeStatus(game.Name, game.Width, game.Height, mazeFilename, game.Exit, game.ReachBlocks,
					                      game.TotalBlocks, game.MazeExplorers);
				else
					return new MazeStatus(mazeFilename);
			}
		}

		internal bool CanCreateMaze
		{
			get { return game == null || !game.Running; }
		}

		internal void CreateMaze(Int32 height, Int32 width, String name)
		{
			// The previous engine is shut down before it is replaced.
			if (game != null) game.Shutdown();
			game = new GraphicsEngine(name, width, height)
			       	{
			       		Screen = screen,
			       		Skin = skin,
			       		Recorder = recorder
			       	};
            // An empty name makes SaveMaze() return false until a path is given through
            // SaveMaze(string).
            mazeFilename = string.Empty;
		}

		internal void CreateMaze(Int32 height, Int32 width, String name, IPosition entrance, IPosition exit)
		{
			if (game != null) game.Shutdown();
			var map = new MazeMap(name, width, height, entrance, exit);
			game = new GraphicsEngine(map)
			       	{
			       		Screen = screen,
			       		Skin = skin,
			       		Recorder = recorder
			       	};
            mazeFilename = string.Empty;
		}

		internal bool CanLoadMaze
		{
			get { return game == null || !game.Running; }
		}

		/// <summary>
		/// The file is read before the current game is touched, and any exception returns false. On
		/// failure the running game and its file name stay as they were.
		/// </summary>
		internal Boolean LoadMaze(String filename)
		{
			MazeMap map;
			try
			{
				IFormatter f = new BinaryFormatter();
				// The binder limits which types the stream may create, so a file with other types
				// fails here.
				f.Binder = new MazeMapBinder();
				using (Stream m = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					map = (MazeMap)f.Deserialize(m);
				}
			} catch
			{
				return false;
			}

			// The old engine is shut down only after the new map has been read.
			if (game != null) game.Shutdown();
			game = new GraphicsEngine(map)
			       	{
			       		Screen = screen,
			       		Skin = skin,
			       		Recorder = recorder
			       	};
            mazeFilename = filename;
			return true;
		}

		internal bool CanSaveMaze
		{
			get { return game != null; }
		}

        internal Boolean SaveMaze()
		{
            if (String.IsNullOrEmpty(mazeFilename)) return false;
            SaveMaze(mazeFilename);
            return true;
		}

		/// <summary>
		/// Records the path first, so later SaveMaze() calls write to it. Unlike LoadMaze, file
		/// errors reach the caller.
		/// </summary>
		internal void SaveMaze(String name)
		{
			mazeFilename = name;
			IFormatter f = new BinaryFormatter();
            using (Stream m = new FileStream(name, FileMode.Create, FileAccess.Write, FileShare.None))
                f.Serialize(m, game.MazeMap);
		}


		internal bool CanRun
		{
			get { return game != null && !game.Running; }
		}

		internal bool NeedConfigExplorer
		{
			get { return players.Count == 0; }	
		}

        /// <summary>
        /// Adds one explorer per configured player on every call, then sets the tick interval, skin
        /// and screen before starting.
        /// </summary>
        internal void Run(Int32 delay)
        {
            foreach (var player in players)
            {
                game.CreateExplorer(player.Name, player.AIType);
            }
            game.Interval = delay;
            game.Skin = skin;
            game.Screen = screen;
            game.Start();
        }
		

		internal bool CanPause
		{
			get { return game != null && game.Running ; }
		}

        internal void Pause()
        {
            // This is a toggle, so the same call both pauses and resumes.
            game.Paused = !game.Paused;
        }

        internal Boolean CanStop
        {
            get { return game != null && game.Running; }
        }

        internal void Stop()
        {
            // Stops the engine, resets it and forces a redraw so that the reset state is shown.
            game.Stop();
            game.Reset();
            game.ForceUpdate();
        }
        
		internal bool CanGenerateMaze
		{
			get { return game != null && !game.Running; }
		}

		internal void GenerateMaze(int seed, Type generator)
		{
			try
			{
				// The type needs a public parameterless constructor. If it is not an
				// IMazeMapGenerator, `as` yields null and nothing happens; creation or generation
				// errors are shown in a message box.
				var g = Activator.CreateInstance(generator) as IMazeMapGenerator;
				if (g != null)
				{
                    g.SetupRenderSupport(this.screen);
					g.SetupSkinSupport(skin);
                    game.GenerateMap(g, seed);
				}
			} catch (Exception ex)
			{
                MessageBox.Show("Can not load maze generator. because " + ex.Message + "\r\nTrace:" + ex.StackTrace);
			}
		}

		internal bool CanConfigExplorer
		{
			get { return game == null || !game.Running ; }
		}

		internal void AdjustScreenSize(Int32 width, Int32 height)
		{
			if (game == null) return;
			// Integer division gives the largest square block size that fits both ways. For
			// example, 800x600 with a 40x30 maze gives 20 and 20, so 20; 50x50 with a 100x100 maze
			// gives 0, which is raised to 1.
			var w = width / game.Width;
			var h = height / game.Height;
			skin.BlockSize = Math.Max(Math.Min(w, h), 1);
			screen.Refresh();
		}

		internal void Update()
		{
			game.ForceUpdate();
		}

		internal IEngineRecorder Recorder
		{
			get { return recorder; }
			set
			{
				// Stored for engines built later and applied to the current one at once.
				recorder = value;
				if (game != null) game.Recorder = value;
			}
		}

		private void ApplySettings()
		{
			// AddRange appends to the lists, so calling this more than once would duplicate
			// entries.
			skin.SkinColors = settings.SkinColors;
			if (settings.Assemblies != null) assemblies.AddRange(settings.Assemblies);
			if (settings.RecentMaps != null) recentMaps.AddRange(settings.RecentMaps);
		}

		public void SaveSettings()
		{
			settings.SkinColors = skin.SkinColors;
			// Hands over the live lists themselves, so the settings object and this console share
			// them.
			settings.Assemblies = assemblies;
			settings.RecentMaps = recentMaps;
			settings.Save();
		}

		private void Application_ApplicationExit(object sender, EventArgs e)
		{
			SaveSettings();
		}

		/// <summary>
		/// A maze file may make only the types of a map: the engine's and MazeLib's own, and a
		/// trigger's list of door positions.
		/// </summary>
		private sealed class MazeMapBinder : SerializationBinder
		{
			/// <summary>
			/// The assembly name is ignored. The type name is looked up in MazeMap's assembly and
			/// then in Position's, with List&lt;Position&gt; matched by full name. Any other name
			/// throws, which makes LoadMaze return false.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = typeof(MazeMap).Assembly.GetType(typeName) ?? typeof(Position).Assembly.GetType(typeName);
				if (type == null && typeName == typeof(List<Position>).FullName) type = typeof(List<Position>);
				if (type == null) throw new SerializationException(typeName + " is no part of a maze.");
				return type;
			}
		}
	}
}
