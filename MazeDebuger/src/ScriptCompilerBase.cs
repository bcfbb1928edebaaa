/*
 * Shared compile logic for script languages, where subclasses supply only a CodeDom provider.
 * Compile builds the source in memory and returns the loaded assembly, while Build writes a DLL to
 * a chosen path and returns success. Both use the same fixed reference list and format messages
 * through GenerateOutputText. Any exception from the provider is caught, and its message is
 * returned as the error text.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Text;

namespace GrapeCity.Competition.Maze.Debuger
{
    public abstract class ScriptCompilerBase
    {
        private static readonly string[] ReferencedAssemblies = new string[] { "System.dll", "System.Data.dll", "System.Xml.dll", "MazeLib.dll" };

        protected abstract CodeDomProvider CodeDomProvider { get; }

        public Assembly Compile(string sourceCode, out string compileError)
        {
            CompilerResults results;

            try
            {
                // Build Parameters
                CompilerParameters cp = new CompilerParameters();
                cp.GenerateInMemory = true;
                cp.TreatWarningsAsErrors = false;
                cp.WarningLevel = 1;
                cp.ReferencedAssemblies.AddRange(ReferencedAssemblies);

                // Build Resules
                results = CodeDomProvider.CompileAssemblyFromSource(cp, sourceCode);

                compileError = GenerateOutputText(results);
            }
            catch (Exception e)
            {
                // results is never assigned on this path, so returning here is required before the
                // Errors check below.
                compileError = e.Message;
                return null;
            }

            // results.Errors also carries warnings, so a compile that yields only warnings still
            // returns null here.
            if (results.Errors.Count == 0)
                return results.CompiledAssembly;
            else
                return null;
        }

        public bool Build(string sourceCode, string outputName, out string compileError)
        {
            CompilerResults results;

            try
            {
                // Build Parameters
                CompilerParameters cp = new CompilerParameters();
                cp.GenerateExecutable = false;
                cp.OutputAssembly = outputName;
                cp.GenerateInMemory = false;
                cp.TreatWarningsAsErrors = false;
                cp.ReferencedAssemblies.AddRange(ReferencedAssemblies);

                // Build Resules
                results = CodeDomProvider.CompileAssemblyFromSource(cp, sourceCode);

                compileError = GenerateOutputText(results);
            }
            catch (Exception e)
            {
                compileError = e.Message;
                return false;
            }

            // As in Compile, any entry in Errors, whether warning or error, makes this false.
            if (results.Errors.Count == 0)
                return true;
            else
                return false;
        }

        private static string GenerateOutputText(CompilerResults results)
        {
            StringBuilder compileError = new StringBuilder();

            if (results.Errors.Count > 0)
            {
                // compile failed, display warnings and errors.
                foreach (CompilerError err in results.Errors)
                {
                    compileError.Append(string.Format("Line {0},Col {1},Error {2} - {3} \n",
                        err.Line, err.Column, err.ErrorNumber, err.ErrorText));
                }

                return compileError.ToString();
            }
            else
            {
                compileError.Append(
                    string.Format("Compile complete -- {0} errors", results.Errors.Count));

                return compileError.ToString();
            }
        }

    }
}
