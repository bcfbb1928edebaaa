/*
 * A script editor window whose three toolbar actions share the selected compiler and the script
 * text. Run compiles in memory and, on success, keeps the assembly in CompiledAssembly and closes
 * with DialogResult.OK for the caller to read. Compile does the same compile but only reports the
 * outcome. Save asks for a file, checks that a language is selected and the script is not empty,
 * and builds a DLL there. The language list is filled with the compilers found by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Debuger
{
    public partial class ScriptEditorDialog : Form
    {
        /// <summary>
        /// Stays null until Run succeeds; ScriptEditorAI reads it after an OK result.
        /// </summary>
        private Assembly compiledAssembly = null;

        public ScriptEditorDialog()
        {
            InitializeComponent();

            // The combo holds NamedType items shown by name, and the first one found is
            // preselected.
            languageToolStripComboBox.Items.AddRange(SearchCompilers());

            if (languageToolStripComboBox.Items.Count > 0)
                languageToolStripComboBox.SelectedIndex = 0;
        }

        public Assembly CompiledAssembly
        {
            get { return compiledAssembly; }
        }

        private static NamedType[] SearchCompilers()
        {
            // Only the assembly declaring IScriptCompiler is searched. ScriptCompilerBase itself
            // does not implement the interface, so it is not listed.
            Assembly asm = typeof(IScriptCompiler).Assembly;
            List<NamedType> list = new List<NamedType>();

            foreach (Type type in asm.GetTypes())
            {
                if (type.GetInterface("IScriptCompiler") == typeof(IScriptCompiler))
                {
                    list.Add(new NamedType(type));
                }
            }

            return list.ToArray();
        }

        private string UserScript
        {
            get
            {
                // Empty text becomes null, so Save can report it before compiling.
                if (string.IsNullOrEmpty(scriptTextBox.Text))
                    return null;
                else
                    return scriptTextBox.Text;
            }
        }

        private IScriptCompiler UserSelectedCompiler
        {
            get
            {
                NamedType type = languageToolStripComboBox.SelectedItem as NamedType;

                if (type != null)
                {
                    try
                    {
                        // A new compiler is created on every read; a missing selection or a failed
                        // creation gives null.
                        return Activator.CreateInstance(type.Type) as IScriptCompiler;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                    return null;
            }
        }

        private string UserSelectedAssemblyName
        {
            get
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    return saveFileDialog.FileName;
                else
                    return null;
            }
        }

        private void ShowCompileError(string error)
        {
            MessageBox.Show(this, error, "Compile Result",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void runToolStripButton_Click(object sender, EventArgs e)
        {
            string error;
            IScriptCompiler compiler = UserSelectedCompiler;
            string userScript = UserScript;

            Assembly assembly = compiler.Compile(userScript, out error);

            if (assembly != null)
            {
                compiledAssembly = assembly;
                // Setting DialogResult on the modal form is what makes ShowDialog return OK to
                // ScriptEditorAI.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                ShowCompileError(error);
            }
        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            string outputName;

            // A cancelled or blank file choice stops the save here, before any compiling.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                outputName = saveFileDialog.FileName;
            else
                outputName = null;

            if (string.IsNullOrEmpty(outputName))
                return;

            IScriptCompiler compiler = UserSelectedCompiler;

            if (compiler == null)
            {
                ShowUserCompilerMustSelected();
                return;
            }

            string userScript = UserScript;

            if (userScript == null)
            {
                ShowUserScriptCannotEmpty();
                return;
            }

            string error;

            // Build writes the DLL to outputName, and the error text holds either compiler
            // messages or an exception message.
            if (compiler.Build(userScript, outputName, out error))
                ShowUserBuildComplete();
            else
                ShowCompileError(error);
        }

        private void ShowUserScriptCannotEmpty()
        {
            MessageBox.Show(this, "Script can not empty.", "Compile Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void ShowUserCompilerMustSelected()
        {
            MessageBox.Show(this, "You must select a language.", "Compile Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void ShowUserBuildComplete()
        {
            MessageBox.Show(this, "Build success.", "Compile Result",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void compileToolStripButton_Click(object sender, EventArgs e)
        {
            string error;
            IScriptCompiler compiler = UserSelectedCompiler;
            string userScript = UserScript;

            // The compiled assembly is discarded here; only Run keeps it for the caller.
            Assembly assembly = compiler.Compile(userScript, out error);

            if (assembly != null)
            {
                ShowUserBuildComplete();
            }
            else
            {
                ShowCompileError(error);
            }
        }
    }
}
