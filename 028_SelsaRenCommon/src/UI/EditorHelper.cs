/*
 * Opens a script file in an editor chosen by OpenEditor.EditorType. Built-in editors go through
 * OpenEditor.OpenScript, Management Studio versions through OpenEditor.OpenManagementStudio, and
 * any other program is started from a configured command line. That command line is a template
 * whose %...% placeholders GetInstantiatedCmdLine fills from an IDatabaseInfo and the file path.
 * The external path then splits the filled line into program and arguments and starts it through
 * the shell. Failures on that path are shown as warning boxes, not thrown.
 */
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;

using System.Drawing;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Class contains static methods for displaying scripts in different editors.
    /// </summary>
    public class EditorHelper
    {
        #region Placeholders
        /// <summary>
        /// StringBuilder.Replace matches these tokens case-sensitively and replaces every
        /// occurrence, so "%server%" is left as typed.
        /// </summary>
        public const string SERVER = "%Server%";
        public const string DATABASE = "%Database%";
        public const string USERNAME = "%Username%";
        public const string PASSWORD = "%Password%";
        public const string FILEPATH = "%FilePath%";

        #endregion

        #region Support for placeholders

        /// <summary>
        /// Without dbInfo, only %FilePath% is replaced and the other tokens stay as literal text. A
        /// null or empty login or password removes its token. For example, "ed.exe -S %Server%
        /// %FilePath%" with server db1 becomes "ed.exe -S db1 " followed by the path after
        /// StrUtils.EncloseInQuotes.
        /// </summary>
        public static string GetInstantiatedCmdLine(string cmdLine, IDatabaseInfo dbInfo, string filepath)
        {
            StringBuilder sb = new StringBuilder(cmdLine);
            if (dbInfo != null)
            {
                sb.Replace(SERVER, dbInfo.ServerName);
                sb.Replace(DATABASE, dbInfo.DatabaseName);
                sb.Replace(USERNAME, (!string.IsNullOrEmpty(dbInfo.Login)) ? dbInfo.Login : "");
                sb.Replace(PASSWORD, (!string.IsNullOrEmpty(dbInfo.Password)) ? dbInfo.Password : "");
            }
            sb.Replace(FILEPATH, StrUtils.EncloseInQuotes(filepath));
            return sb.ToString();
        }

        /// <summary>
        /// Applies exactly the same substitutions as GetInstantiatedCmdLine, so both return the
        /// same text for the same input.
        /// </summary>
        public static string RenderArgs(string args, IDatabaseInfo dbInfo, string filepath)
        {
            StringBuilder sb = new StringBuilder(args);
            if (dbInfo != null)
            {
                sb.Replace(SERVER, dbInfo.ServerName);
                sb.Replace(DATABASE, dbInfo.DatabaseName);
                sb.Replace(USERNAME, (!string.IsNullOrEmpty(dbInfo.Login)) ? dbInfo.Login : "");
                sb.Replace(PASSWORD, (!string.IsNullOrEmpty(dbInfo.Password)) ? dbInfo.Password : "");
            }
            sb.Replace(FILEPATH, StrUtils.EncloseInQuotes(filepath));
            return sb.ToString(); 
        }

        #endregion

        #region Open Script
        /// <summary>
        /// Fills the placeholders first, then splits the result into program and arguments. If the
        /// split fails a warning is shown, and the method still goes on with the prog and args
        /// values SplitCmdLine returned.
        /// </summary>
        private static void OpenExternalEditor(IDatabaseInfo session, string fileName, string externalEditor)
        {
            Process proc = new Process();
            // With shell execution, the program name is resolved by the shell rather than having
            // to be a full executable path.
            proc.StartInfo.UseShellExecute = true;

            string prog, args;
            if (!StrUtils.SplitCmdLine(EditorHelper.GetInstantiatedCmdLine(externalEditor, session, fileName), out prog, out args))
            {
                // This may happen if user has messed with configuration manually.
                MetroMessage.Warning("Can't parse external editor string", MessageBoxButtons.OK);
            }
            proc.StartInfo.FileName = prog;
            proc.StartInfo.Arguments = args;

            try
            {
                // Any start failure is caught and shown with the program name. The Process object
                // is neither kept nor waited on.
                proc.Start();
            }
            catch (System.Exception)
            {
                MetroMessage.Warning(string.Format("Can't start external editor{0}{1}", System.Environment.NewLine, prog), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Opens file containing script in one of installed editors.
        /// </summary>
        /// <param name="session">Session.</param>
        /// <param name="caption">Title for editor.</param>
        /// <param name="fileName">Name of the file containing the script.</param>
        /// <param name="noExecute">If true no operations on DataBase Server are permitted in VBScript and SQLQueryAnalyzer editors.</param>		
        /// <param name="editor">Editor to use.</param>
        /// <param name="externalEditor">Command-line to start external editor.</param>		
        public static void ShowScript(IDatabaseInfo session, string caption, string fileName, bool noExecute, Icon logoIcon, OpenEditor.EditorType editor, string externalEditor)
        {
            // An editor value with no case here does nothing.
            switch (editor)
            {
                case OpenEditor.EditorType.apexVbScriptEditor:
                    OpenEditor.OpenScript(session, fileName, OpenEditor.EditorType.apexVbScriptEditor, noExecute, caption, logoIcon);
                    break;

                // Both editor types reach the same call, with the chosen type passed through.
                case OpenEditor.EditorType.selsaRenEditor:
                case OpenEditor.EditorType.selsaRenLfeEditor:
                    OpenEditor.OpenScript(session, fileName, editor, noExecute, caption, logoIcon);
                    break;

                // Each Management Studio entry maps to its matching SSMSVersion, and caption,
                // noExecute and logoIcon are not used on these paths.
                case OpenEditor.EditorType.managementStudio:
                    OpenEditor.OpenManagementStudio(session, fileName, OpenEditor.SSMSVersion.SSMS2005);
                    break;

                case OpenEditor.EditorType.managementStudio2008:
                    OpenEditor.OpenManagementStudio(session, fileName, OpenEditor.SSMSVersion.SSMS2008);
                    break;

                case OpenEditor.EditorType.managementStudio2012:
                    OpenEditor.OpenManagementStudio(session, fileName, OpenEditor.SSMSVersion.SSMS2012);
                    break;

                case OpenEditor.EditorType.managementStudio2014:
                    OpenEditor.OpenManagementStudio(session, fileName, OpenEditor.SSMSVersion.SSMS2014);
                    break;

                case OpenEditor.EditorType.managementStudio2016:
                    OpenEditor.OpenManagementStudio(session, fileName, OpenEditor.SSMSVersion.SSMS2016);
                    break;

                // Only this path uses the externalEditor command line.
                case OpenEditor.EditorType.otherEditor:
                    OpenExternalEditor(session, fileName, externalEditor);
                    break;
            }
        }

        #endregion
    }
}
