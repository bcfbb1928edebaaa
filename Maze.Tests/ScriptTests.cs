/*
 * Checks the script compilers and the AI script editor. Compile returns either an assembly, whose
 * first IMazeAI type is read for its Name, or null with an error text that names the line. Build
 * writes a DLL that can be loaded. PlayInEditor starts a game whose ScriptEditorAI explorer opens
 * ScriptEditorDialog. It then finds that form and runs the script on the dialog's thread with
 * BeginInvoke, while an IdleAI explorer records what the script says.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.Debuger;
using GrapeCity.Competition.Maze.Engine.Explorers;
using GrapeCity.Competition.Maze.Engine.Maps;
using Xunit;

namespace GrapeCity.Competition.Maze.Tests
{
	public class ScriptTests
	{
		const string VBScript = @"Imports GrapeCity.Competition.Maze

<Name(""VB AI"")>
Public Class VBAI
	Implements IMazeAI

	Public Sub Initialize() Implements IMazeAI.Initialize
	End Sub

	Public Sub Terminate() Implements IMazeAI.Terminate
	End Sub

	Public Sub Think(maze As IMaze, explorer As IExplorer) Implements IMazeAI.Think
		explorer.Move(Direction.Left)
	End Sub

	Public Sub Hear(name As String, message As String, information As Object) Implements IMazeAI.Hear
	End Sub
End Class
";

		static string StartingScript()
		{
			using (ScriptEditorDialog editor = new ScriptEditorDialog())
			{
				// The editor's starting text, a C# AI named "My AI".
				return GeneratorTests.Find<TextBox>(editor, "scriptTextBox").Text;
			}
		}

		/// <summary>
		/// The type ScriptEditorAI plays: the first one that implements IMazeAI.
		/// </summary>
		static Type FirstAI(Assembly assembly)
		{
			// Compares the found interface with typeof(IMazeAI), so a same-named interface from
			// another assembly is not taken.
			return Array.Find(assembly.GetTypes(), type => type.GetInterface("IMazeAI") == typeof(IMazeAI));
		}

		[Theory]
		[InlineData(typeof(CSharpScriptCompiler), null, "My AI")]
		[InlineData(typeof(VBScriptCompiler), VBScript, "VB AI")]
		public void ScriptCompilesToAnAI(Type compilerType, string script, string name)
		{
			IScriptCompiler compiler = (IScriptCompiler)Activator.CreateInstance(compilerType);
			string error;

			// A null script means the editor's starting C# script.
			Assembly assembly = compiler.Compile(script ?? StartingScript(), out error);

			Assert.True(assembly != null, error);
			// On success, the error text holds the compiler's summary rather than being empty.
			Assert.Equal("Compile complete -- 0 errors", error);
			Assert.Equal(name, NameAttribute.GetName(FirstAI(assembly)));
		}

		[Theory]
		[InlineData(typeof(CSharpScriptCompiler), "using System;\n\npublic class Broken { int x = \"text\"; }", "Line 3")]
		[InlineData(typeof(VBScriptCompiler), "Public Class Broken\n\tDim x As Integer = Undefined\nEnd Class", "Line 2")]
		public void ScriptWithAnErrorGivesNoAssemblyAndItsLine(Type compilerType, string script, string line)
		{
			IScriptCompiler compiler = (IScriptCompiler)Activator.CreateInstance(compilerType);
			string error;

			Assert.Null(compiler.Compile(script, out error));

			Assert.Contains(line, error);
		}

		[Fact]
		public void BuildWritesADllThatLoads()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll");
			string error;

			// Build reports failure through its result and its error text.
			Assert.True(new CSharpScriptCompiler().Build(StartingScript(), path, out error), error);

			// LoadFile loads the DLL from its path so its types can be searched.
			Assert.NotNull(FirstAI(Assembly.LoadFile(path)));
		}

		/// <summary>
		/// Plays the script in the editor that an explorer of the AI Script Editor opens on a 5 by 5
		/// map, from (2, 2); an idle explorer hears what it says.
		/// </summary>
		static TestGame PlayInEditor(string language, string script)
		{
			TestGame game = new TestGame(new MazeMap("test", 5, 5, new Position(2, 2), new Position(0, 0)));
			game.CreateExplorer("script", typeof(ScriptEditorAI));
			game.CreateExplorer("ear", typeof(IdleAI));
			game.Start();
			Form editor = null;
			// The dialog is opened by the script explorer on another thread; the test polls
			// OpenForms for up to 10 s.
			Assert.True(SpinWait.SpinUntil(() => (editor = Application.OpenForms["ScriptEditorDialog"]) != null, 10000));

			// BeginInvoke runs the clicks on the dialog's own thread without waiting for them.
			editor.BeginInvoke(new MethodInvoker(delegate
			{
				ToolStrip tools = GeneratorTests.Find<ToolStrip>(editor, "toolStrip1");
				ToolStripComboBox languages = (ToolStripComboBox)tools.Items["languageToolStripComboBox"];
				languages.SelectedIndex = languages.FindStringExact(language);
				GeneratorTests.Find<TextBox>(editor, "scriptTextBox").Text = script;
				tools.Items["runToolStripButton"].PerformClick();
			}));
			return game;
		}

		static bool Heard(string text)
		{
			lock (IdleAI.Heard) return IdleAI.Heard.Contains(text);
		}

		[Fact]
		public void ScriptEditorRunsTheScriptsAIInVB()
		{
			TestGame game = PlayInEditor("VB.NET (Visual Studio 2005)", VBScript);

			// From (2, 2) the VB AI moves Left, so X reaching 1 shows the script was played.
			Assert.True(SpinWait.SpinUntil(() => game["script"].X == 1, 30000));
			game.Stop();
		}

		[Fact]
		public void ScriptThatFailsToInitializeIsNotPlayed()
		{
			// The starting script is edited to throw from Initialize and to say "thinking" where
			// it would look around.
			TestGame game = PlayInEditor("C# 2.0 (Visual Studio 2005)", StartingScript()
				.Replace("Initialize()\n\t{", "Initialize()\n\t{ throw new Exception(\"init\");")
				.Replace("// Look around", "explorer.Say(\"thinking\", null); //"));

			// The ear records the error the script explorer says when Initialize throws.
			Assert.True(SpinWait.SpinUntil(() => Heard("script: Error on intilize IMazeAI instance. - init"), 30000));
			// Think would come at once, on the same thread.
			Assert.False(SpinWait.SpinUntil(() => Heard("script: thinking"), 1000));
			game.Stop();
		}
	}
}
