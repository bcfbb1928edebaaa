/*
 * Plugs a C# CodeDom provider into the shared compile and build logic, making a new provider on
 * each access.
 */
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace GrapeCity.Competition.Maze.Debuger
{
	[Name("C# 2.0 (Visual Studio 2005)")]
	[Author("MazeDebuger")]
	public class CSharpScriptCompiler : ScriptCompilerBase, IScriptCompiler
	{
		protected override CodeDomProvider CodeDomProvider
		{
			get { return new CSharpCodeProvider(); }
		}
	}
}
