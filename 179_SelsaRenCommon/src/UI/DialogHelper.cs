using System;
using System.Windows.Forms;
using System.IO;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// DialogHelper class is a helper class for Open and Save dialog operations and importing and exporting profiles
    /// </summary>
    public static class DialogHelper
    {
        #region Constants
        /// <summary>
        /// ProfileFilter: "XML profiles (*.xml)|*.xml|All files (*.*)|*.*"
        /// </summary>
        public const string ProfileFilter = "XML profiles (*.xml)|*.xml|All files (*.*)|*.*";

        /// <summary>
        /// SnapshotFilter: "SelsaRen Diff snapshots (*.axsnp)|*.axsnp|All files (*.*)|*.*"
        /// <para> In SelsaRen Diff this is filter for Snapshot from file option in Start page as well as for local snapshot
        /// loading in Tasks page</para>
        /// </summary>
        public const string SnapshotFilter = "SelsaRen Diff snapshots (*.axsnp)|*.axsnp|All files (*.*)|*.*";

        public const string SqlScriptFilter = "SQL scripts (*.sql)|*.sql|All files (*.*)|*.*";
        public const string VbScriptFilter = "VB scripts (*.vbs)|*.vbs|All files (*.*)|*.*";

        #endregion

        /// <summary>
        /// Shows the open project dialog.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileExt">The file ext.</param>
        /// <returns></returns>
        public static bool ShowOpenFileDialog(ref string filePath, string fileExt)
        {
            // Opens a project file; on OK it writes the chosen path into filePath and returns
            // true, otherwise filePath is left unchanged.
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                bool ret = false;
                openDialog.Title = "Open project";
                openDialog.InitialDirectory = Environment.CurrentDirectory;
                openDialog.DefaultExt = ".xml";
                // Example: with fileExt "prj" the filter reads "All files (*.*)|*.*|Script project
                // files (*.prj)|*.prj".
                openDialog.Filter = "All files (*.*)|*.*" + "|" + "Script project files (*." + fileExt + ")|*."
                    + fileExt;
                // FilterIndex is 1-based, so 2 preselects the project-file entry rather than All
                // files.
                openDialog.FilterIndex = 2;

                if (openDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = openDialog.FileName;
                    ret = true;
                }

                return ret;
            }
        }

        /// <summary>
        /// Imports the profile.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static string ImportProfile(string path)
        {
            using (OpenFileDialog openProfile = new OpenFileDialog())
            {
                openProfile.DefaultExt = "xml";
                openProfile.Filter = ProfileFilter;
                // Proposes profile.xml inside the given folder; the result is an empty string on
                // cancel.
                openProfile.FileName = path + @"\" + "profile.xml";

                if (openProfile.ShowDialog() == DialogResult.OK)
                {
                    return openProfile.FileName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Exports the profile.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static string ExportProfile(string path)
        {
            using (SaveFileDialog saveProfile = new SaveFileDialog())
            {
                saveProfile.DefaultExt = "xml";
                saveProfile.Filter = ProfileFilter;
                saveProfile.FileName = path + @"\" + "profile.xml";

                if (saveProfile.ShowDialog() == DialogResult.OK)
                {
                    return saveProfile.FileName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Imports the profile.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="filename">Filename of the profile file</param>
        /// <returns></returns>
        public static string ImportProfile(string path, string filename)
        {
            using (OpenFileDialog openProfile = new OpenFileDialog())
            {
                openProfile.DefaultExt = "xml";
                openProfile.Filter = ProfileFilter;
                openProfile.FileName = path + "\\" + filename;

                if (openProfile.ShowDialog() == DialogResult.OK)
                {
                    return openProfile.FileName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Exports the profile.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="filename">Filename of the profile file</param>
        /// <returns></returns>
        public static string ExportProfile(string path, string filename)
        {
            using (SaveFileDialog saveProfile = new SaveFileDialog())
            {
                saveProfile.DefaultExt = "xml";
                saveProfile.Filter = ProfileFilter;
                saveProfile.FileName = path + "\\" + filename;

                if (saveProfile.ShowDialog() == DialogResult.OK)
                {
                    return saveProfile.FileName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Shows the save dialog.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="isSaveAs">Whether it is Save As dialog.</param>
        /// <param name="fileExt">File extension.</param>
        /// <param name="setFileName">Set file name.</param>
        /// <returns></returns>
        public static bool ShowSaveDialog(ref string filePath, bool isSaveAs, string fileExt, string setFileName)
        {
            return ShowSaveDialog(ref filePath, isSaveAs, fileExt, setFileName, string.Empty);
        }

        /// <summary>
        /// Shows the save dialog.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="isSaveAs">Whether it is Save As dialog.</param>
        /// <param name="fileExt">File extension.</param>
        /// <param name="setFileName">Set file name.</param>
        /// <param name="caption">Caption of the dialog box.</param>
        /// <returns></returns>
        public static bool ShowSaveDialog(ref string filePath, bool isSaveAs, string fileExt, string setFileName,
                                   string caption)
        {
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                bool ret = false;

                // Only an exact empty string picks a default title; a null caption is assigned as
                // the title as it stands.
                if (caption == string.Empty)
                {
                    if (!isSaveAs)
                        saveDialog.Title = "Save ";
                    else
                        saveDialog.Title = "Save as";
                }
                else
                {
                    saveDialog.Title = caption;
                }

                // A filePath that is null, empty or malformed makes FileInfo throw; the initial
                // directory is then left as the dialog's default.
                try
                {
                    FileInfo fileInfo = new FileInfo(filePath);
                    saveDialog.InitialDirectory = fileInfo.DirectoryName;
                }
                catch (SystemException)
                {
                    //no update
                }

                // Restores the process current directory after the dialog closes.
                saveDialog.RestoreDirectory = true;
                saveDialog.DefaultExt = "." + fileExt;
                // Example: fileExt "sql" gives the filter "All files (*.*)|*.*|SQL files
                // (*.sql)|*.sql", and index 2 selects the SQL entry.
                saveDialog.Filter = "All files (*.*)|*.*" + "|" + fileExt.ToUpper() + " files (*." + fileExt + ")|*."
                    + fileExt;
                saveDialog.FileName = setFileName;
                saveDialog.FilterIndex = 2;

                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    filePath = saveDialog.FileName;
                    ret = true;
                }

                return ret;
            }
        }

        /// <summary>
        /// Shows the save file dialog.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="Filter">The filter.</param>
        /// <returns></returns>
        public static string ShowSaveFileDialog(string caption, string Filter)
        {
            return ShowSaveFileDialog(caption, Filter, "", "");
        }

        /// <summary>
        /// Shows the save file dialog.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="Filter">The filter.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static string ShowSaveFileDialog(string caption, string Filter, string fileName)
        {
            return ShowSaveFileDialog(caption, Filter, fileName, "");
        }

        /// <summary>
        /// Shows the save file dialog.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="iniDir">The ini dir.</param>
        /// <returns></returns>
        public static string ShowSaveFileDialog(string caption, string filter, string fileName, string iniDir)
        {
            using (var saveDialog = new SaveFileDialog())
            {
                return ShowFileDialog(saveDialog, caption, filter, fileName, iniDir);
            }
        }

        /// <summary>
        /// Shows the open file dialog.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="Filter">The filter.</param>
        /// <returns></returns>
        public static string ShowOpenFileDialog(string caption, string Filter)
        {
            return ShowOpenFileDialog(caption, Filter, "", "");
        }

        /// <summary>
        /// Shows the open file dialog.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="Filter">The filter.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static string ShowOpenFileDialog(string caption, string Filter, string fileName)
        {
            return ShowOpenFileDialog(caption, Filter, fileName, "");
        }

        /// <summary>
        /// Shows the open file dialog.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="iniDir">The ini dir.</param>
        /// <returns></returns>
        public static string ShowOpenFileDialog(string caption, string filter, string fileName, string iniDir)
        {
            using (var openDialog = new OpenFileDialog())
            {
                return ShowFileDialog(openDialog, caption, filter, fileName, iniDir);
            }
        }

        /// <summary>
        /// Shows the file dialog.
        /// </summary>
        /// <param name="dialog">The file dialog.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="filePath">Path of the file.</param>
        /// <param name="initialDirectory">The initial directory.</param>
        /// <returns></returns>
        private static string ShowFileDialog(FileDialog dialog, string caption, string filter, string filePath, string initialDirectory)
        {
            // Shared body for the open and save variants; it returns the chosen path, or an empty
            // string on cancel.
            string icd = initialDirectory;
            try
            {
                // A rooted filePath whose folder exists takes precedence over the initialDirectory
                // argument.
                if (Path.IsPathRooted(filePath))
                {
                    // The path is absolute, parse out the initial directory.
                    string absoluteDir = Path.GetDirectoryName(filePath);

                    if (Directory.Exists(absoluteDir))
                    {
                        icd = absoluteDir;
                    }
                }
            }
            catch (PathTooLongException)
            {
                // Error, ignore.
            }
            catch (ArgumentException)
            {
                // Error, ignore.
            }

            string fileName = null;

            try
            {
                // Only the file-name part is preset in the dialog; its folder comes from
                // InitialDirectory.
                fileName = Path.GetFileName(filePath);
            }
            catch (ArgumentException)
            {
                // Error, ignore.
            }

            if (fileName == null)
            {
                fileName = String.Empty;
            }

            dialog.Title = caption;
            // Falls back to the process current directory when no usable folder is found.
            dialog.InitialDirectory = String.IsNullOrEmpty(icd) ? Environment.CurrentDirectory : icd;
            dialog.Filter = filter;
            dialog.FileName = fileName;

            try
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : String.Empty;
            }
            catch (InvalidOperationException e)
            {
                // ShowDialog threw InvalidOperationException; the error is shown to the user and
                // the dialog is retried once with no initial directory and no file name.
                MetroMessage.Exception(e);
            }

            // The initial directory seems to be invalid, just ignore it...
            dialog.InitialDirectory = dialog.FileName = String.Empty;
            // This retry has no catch, so a second failure propagates to the caller.
            return dialog.ShowDialog() != DialogResult.OK ? String.Empty : dialog.FileName;
        }

        /// <summary>
        /// Shows the open snap shot dialog.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public static string ShowOpenSnapShotDialog(string fileName)
        {
            return ShowOpenFileDialog("Select a snapshot file", SnapshotFilter, fileName);
        }

        /// <summary>
        /// Shows the open snap shot dialog.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="initialDirectory">The initial directory.</param>
        /// <returns></returns>
        public static string ShowOpenSnapShotDialog(string fileName, string initialDirectory)
        {
            return ShowOpenFileDialog("Select a snapshot file", SnapshotFilter, fileName, initialDirectory);
        }

        /// <summary>
        ///Show open executable dialog.
        /// </summary>
        /// <returns></returns>
        /// <value>Returns executable file name</value>
        public static string ShowOpenExecutable()
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                // ReadOnlyChecked only sets the initial state of the read-only check box; it does
                // not restrict the selection.
                openDialog.ReadOnlyChecked = true;
                openDialog.DefaultExt = ".exe";
                openDialog.Filter = "Executable files (*.exe)|*.exe";
                openDialog.FilterIndex = 1;

                return openDialog.ShowDialog() == DialogResult.OK ? openDialog.FileName : string.Empty;
            }
        }

        /// <summary>
        ///Show open executable dialog.
        /// </summary>
        /// <returns></returns>
        /// <value>Returns executable file name</value>
        public static string ShowOpenExecutable(string initialDirectory)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.InitialDirectory =
                    string.IsNullOrEmpty(initialDirectory)
                        ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)
                        : initialDirectory;
                openDialog.ReadOnlyChecked = true;
                openDialog.DefaultExt = ".exe";
                openDialog.Filter = "Executable files (*.exe)|*.exe";
                openDialog.FilterIndex = 1;

                return openDialog.ShowDialog() == DialogResult.OK ? openDialog.FileName : string.Empty;
            }
        }

        /// <summary>
        /// Show open executable dialog and replace current value in commandLine
        /// </summary>
        /// <param name="source">source value</param>
        /// <returns>Replaced value</returns>
        public static string ChangeExecutableInCommandLine(string source)
        {
            // A cancelled dialog returns source unchanged.
            string executable = ShowOpenExecutable();
            if (string.IsNullOrEmpty(executable))
            {
                return source;
            }
            else
            {
                return StrUtils.ChangeExecutableInCmdLine(source, executable);
            }
        }
    }
}
