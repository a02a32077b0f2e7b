using System;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.Editor
{
    public class Editors
    {
        /// <summary>
        /// Placeholders substituted into the external editor command line by RenderArgs. Matching
        /// is case-sensitive.
        /// </summary>
        public const string DATABASE = "%Database%";
        public const string FILEPATH = "%FilePath%";
        public const string PASSWORD = "%Password%";
        public const string SERVER = "%Server%";
        public const string USERNAME = "%Username%";

        /// <summary>
        /// Shows an editor for DDL and DML scripts
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="session">Database session info</param>
        /// <param name="caption">The script window caption</param>
        /// <param name="fileName">The file name of the file that will be executed</param>
        /// <param name="enableExecute">Whether the Execute command will be visible and activated</param>
        /// <param name="editor">The default editor</param>
        /// <param name="externalEditor">External editor parameters</param>
        /// <param name="defaultDir">The default directory for new files</param>
        /// <param name="mvoCheck">A value indicating whether the edited script will be checked for MVO</param>
        /// <param name="language">The <see cref="SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage">syntax highlighting language</see></param>
        /// <param name="connection">The optional <see cref="SelsaRen.Common.UI.Classes.IEditorConnection"/></param>
        public static void ShowEditor(IWin32Window owner, IBaseDatabaseInfo session,
            string caption, string fileName,
            bool enableExecute,EditorType editor, string externalEditor, string defaultDir = null, bool mvoCheck = true,
            UI.Classes.SyntaxHighlightLanguage language = UI.Classes.SyntaxHighlightLanguage.MsSql, SelsaRen.Common.UI.Classes.IEditorConnection connection = null)
        {
            // The execution result is not reported to callers of this overload.
            var isScriptExecuted = false;
            ShowEditor(owner, session, caption, fileName, defaultDir,
                enableExecute, ref isScriptExecuted, editor, externalEditor, mvoCheck, language, connection);
        }
        
        /// <summary>
        /// Shows an editor for DDL and DML scripts
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="session">Database session info</param>
        /// <param name="caption">The script window caption</param>
        /// <param name="fileName">The file name of the file that will be executed</param>
        /// <param name="defaultDir">The default directory for new files</param>
        /// <param name="enableExecute">Whether the Execute command will be visible and activated</param>
        /// <param name="isScriptExecuted">Get's whether the script has been executed or not</param>
        /// <param name="editor">The default editor</param>
        /// <param name="externalEditor">External editor parameters</param>
        /// <param name="mvoCheck">A value indicating whether the edited script will be checked for MVO</param>
        /// <param name="language">The <see cref="SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage">syntax highlighting language</see></param>
        /// <param name="connection">The optional <see cref="SelsaRen.Common.UI.Classes.IEditorConnection"/></param>
        public static void ShowEditor(IWin32Window owner, IBaseDatabaseInfo session,
            string caption, string fileName, string defaultDir,
            bool enableExecute, ref bool isScriptExecuted, EditorType editor, string externalEditor, bool mvoCheck = true, 
            UI.Classes.SyntaxHighlightLanguage language = UI.Classes.SyntaxHighlightLanguage.MsSql, SelsaRen.Common.UI.Classes.IEditorConnection connection = null)
        {
            switch (editor)
            {
                case EditorType.Ssms2005:
                case EditorType.Ssms2008:
                case EditorType.Ssms2012:
                case EditorType.Ssms2014:
                case EditorType.Ssms2016:
                case EditorType.Ssms17:
                case EditorType.Ssms18:
                    // A session that is not IDatabaseInfo becomes null, and SSMS then opens only
                    // the script with no connection arguments.
                    Ssms.OpenManagementStudio(owner, session as IDatabaseInfo, fileName, editor);
                    break;
                case EditorType.External:
                    OpenExternalEditor(owner, session, fileName, externalEditor);
                    break;
                // Every editor type other than SSMS and External falls back to the internal
                // editor, and only that path can set isScriptExecuted.
                default:
                    OpenInternalEditor(owner, session, fileName, defaultDir,
                        enableExecute, ref isScriptExecuted, caption, mvoCheck, language, connection);
                    break;
            }
        }

        /// <summary>
        /// Renders args with database file & edit path
        /// </summary>
        /// <param name="args">The formatted text</param>
        /// <param name="dbInfo">The database</param>
        /// <param name="filepath">The file path</param>
        /// <param name="isPreviewMode">Renders args for preview mode</param>
        /// <returns></returns>
        internal static string RenderArgs(string args, IBaseDatabaseInfo dbInfo, string filepath, bool isPreviewMode)
        {
            StringBuilder strBuild = new StringBuilder(args);
            // With no database info, the server, database and credential placeholders stay in the
            // text unchanged. Only the file path is always replaced.
            if (dbInfo != null)
            {
                strBuild.Replace(SERVER, dbInfo.ServerName);
                strBuild.Replace(DATABASE, dbInfo.DatabaseName);
                strBuild.Replace(USERNAME, !string.IsNullOrEmpty(dbInfo.Login) ? dbInfo.Login : "");
                // Preview mode masks the password as ****** so the rendered command can be shown
                // to the user. Otherwise the real password, or an empty string, is substituted.
                strBuild.Replace(PASSWORD, isPreviewMode == false ? (!string.IsNullOrEmpty(dbInfo.Password) ? dbInfo.Password : "") : "******");
            }
            // The file path is always wrapped in quotes, so the template must not quote %FilePath%
            // itself or the quotes would double.
            strBuild.Replace(FILEPATH, "\"" + filepath + "\"");
            return strBuild.ToString();
        }

        /// <summary>
        /// Runs an external editor
        /// </summary>
        /// <param name="owner">The window which has the control focus</param>
        /// <param name="session">Database session info</param>
        /// <param name="fileName">The file name of the file that will be opened in the external editor</param>
        /// <param name="externalEditor">The external editor executable</param>
        private static void OpenExternalEditor(IWin32Window owner, IBaseDatabaseInfo session, string fileName, string externalEditor)
        {
            string executable;
            string arguments;

            // The rendered line is split into executable and arguments. A parse failure is
            // reported and nothing is started.
            if (!StrUtils.SplitCmdLine(RenderArgs(externalEditor, session, fileName, false), out executable, out arguments))
            {
                MetroMessage.Warning(owner, "Can't parse external editor string", MessageBoxButtons.OK);
                return;
            }

            System.Diagnostics.Process process = new System.Diagnostics.Process
                                                     {
                                                         StartInfo =
                                                             {
                                                                 UseShellExecute = true,
                                                                 FileName = executable,
                                                                 Arguments = arguments
                                                             }
                                                     };
            try
            {
                process.Start();
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(owner, ex);
            }
        }

        /// <summary>
        /// Shows the internal editor for DDL and DML scripts 
        /// </summary>
        /// <param name="owner">The owner window</param>
        /// <param name="databaseInfo">Database session info</param>
        /// <param name="fileName">The file name of the file that will be opened in the internal editor</param>
        /// <param name="defaultDir">The default directory that will be used in case when the editor window
        /// will not contain any opened file.</param>
        /// <param name="enableExecute">Whether the Execute command will be visible and activated</param>
        /// <param name="caption">The script window caption</param>
        /// <param name="isScriptExecuted">Is script executed</param>
        /// <param name="mvoCheck">A value indicating whether the edited script will be checked for MVO</param>
        /// <param name="language">The <see cref="SelsaRen.Common.UI.Classes.SyntaxHighlightLanguage"/></param>
        /// <param name="connection">The optional <see cref="SelsaRen.Common.UI.Classes.IEditorConnection"/></param>
        private static void OpenInternalEditor(IWin32Window owner, IBaseDatabaseInfo databaseInfo, string fileName, string defaultDir,
            bool enableExecute, ref bool isScriptExecuted, string caption, bool mvoCheck,
            UI.Classes.SyntaxHighlightLanguage language = UI.Classes.SyntaxHighlightLanguage.MsSql, SelsaRen.Common.UI.Classes.IEditorConnection connection = null)
        {
            ScriptShower.ShowFile(owner, fileName, defaultDir, ref isScriptExecuted, caption, true, enableExecute, databaseInfo, null, mvoCheck, language, connection);
        }
    }
}
