/*
 * Plugs a VB.NET CodeDom provider into the shared compile and build logic, making a new provider
 * on each access.
 */
using System.CodeDom.Compiler;
using Microsoft.VisualBasic;

namespace GrapeCity.Competition.Maze.Debuger
{
	[Name("VB.NET (Visual Studio 2005)")]
	[Author("MazeDebuger")]
	public class VBScriptCompiler : ScriptCompilerBase, IScriptCompiler
	{
		protected override CodeDomProvider CodeDomProvider
		{
			get { return new VBCodeProvider(); }
		}
	}
}
