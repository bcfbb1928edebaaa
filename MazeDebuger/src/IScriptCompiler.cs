/*
 * Contract for turning source text into an in-memory assembly or a DLL on disk, with compiler
 * messages returned through an out string.
 */
using System.Reflection;

namespace GrapeCity.Competition.Maze.Debuger
{
	public interface IScriptCompiler
	{
		Assembly Compile(string sourceCode, out string compileError);
		bool Build(string sourceCode, string outputName, out string compileError);
	}
}
