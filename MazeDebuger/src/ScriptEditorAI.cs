/*
 * Loads a user-written AI at run time. Think opens the script editor, and if it closes with OK,
 * the first type implementing IMazeAI is created, initialized and handed the same maze and
 * explorer. The created AI is kept so later Hear and Terminate calls are forwarded to it. Failures
 * are reported through explorer.Say instead of being thrown.
 */
using System;

namespace GrapeCity.Competition.Maze.Debuger
{
	[Name("AI Script Editor")]
	[Author("GrapeCity")]
	public class ScriptEditorAI : IMazeAI
	{
		private IMazeAI userAI;
		private IExplorer currentExplorer;

		public void Initialize()
		{

		}

		public void Terminate()
		{
			if (userAI != null)
				userAI.Terminate();
		}

		public void Think(IMaze maze, IExplorer explorer)
		{
			currentExplorer = explorer;

			ScriptEditorDialog editor = new ScriptEditorDialog();

			if (editor.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				System.Reflection.Assembly assembly = editor.CompiledAssembly;

				if (assembly == null)
					explorer.Say("The assembly is null.", null);
				else
				{
					Type userType = FindFirstAI(assembly);

					if (userType == null)
						explorer.Say("Can not find IMazeAI.", null);
					else
					{
						try
						{
							// userAI is assigned before the null check, so a failed cast leaves it
							// null, and Hear and Terminate then skip it.
							userAI = Activator.CreateInstance(userType) as IMazeAI;

							if (userAI == null)
							{
								explorer.Say("Can not create IMazeAI instance.", null);
								return;
							}

							userAI.Initialize();
						}
						catch (Exception ex)
						{
							explorer.Say("Error on intilize IMazeAI instance. - " + ex.Message, null);
							return;
						}

						try
						{
							userAI.Think(maze, explorer);
						}
						catch (Exception ex)
						{
							explorer.Say("Error when think - " + ex.Message, ex);
						}
					}
				}
			}
		}

		public void Hear(string name, string message, object information)
		{
			try
			{
				if (userAI != null)
					userAI.Hear(name, message, information);
			}
			catch (Exception ex)
			{
				if (currentExplorer != null)
					currentExplorer.Say("Error when Hear - " + ex.Message, ex);
			}
		}

		private static Type FindFirstAI(System.Reflection.Assembly assembly)
		{
			try
			{
				foreach (Type type in assembly.GetTypes())
				{
					// GetInterface matches by name, and the typeof comparison keeps only this
					// exact IMazeAI; a failure inside GetTypes returns null.
					if (type.GetInterface("IMazeAI") == typeof(IMazeAI)) return type;
				}
			}
			catch
			{
				return null;
			}

			return null;
		}
	}
}
