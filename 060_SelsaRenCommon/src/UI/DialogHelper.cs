/*
 * Wraps the DevExpress folder, open and save dialogs so callers get a plain path string back. The
 * folder browser returns the previous path on cancel. Both file dialogs share one routine that
 * works out the starting directory and file name from the given path and returns an empty string
 * on cancel. If showing the dialog throws InvalidOperationException, that routine reports the
 * exception and then shows the dialog once more, without an owner.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils.CommonDialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Base;

namespace SelsaRen.Common.UI
{
    public static class DialogHelper
    {
       /// <summary>
        ///  Show native folder browser dialog.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="previousPath">Previously selected path.</param>
        /// <param name="description">Description.</param>
        /// <param name="showNewFolderButton">Whether to show the new folder button.</param>
        /// <returns>Selected folder path.</returns>
        public static string ShowFolderBrowserDialog(IWin32Window owner, string previousPath = "", string description = "", bool showNewFolderButton = true)
        {
            // The dialog is disposed when the method returns, after SelectedPath has been read.
            using (var folderDialog = new XtraFolderBrowserDialog())
            {
                folderDialog.Description = description;
                folderDialog.SelectedPath = previousPath;
                folderDialog.DialogStyle = FolderBrowserDialogStyle.Default;
                folderDialog.UseParentFormIcon = false;
                folderDialog.ShowNewFolderButton = showNewFolderButton;
                
                // Any result other than OK, such as Cancel, returns previousPath unchanged, so
                // callers can assign the result directly without a separate cancel check.
                return (folderDialog.ShowDialog(owner) != System.Windows.Forms.DialogResult.OK) ? previousPath : folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Show <see cref="XtraOpenFileDialog"/>.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="caption">Title.</param>
        /// <param name="filter">Filters.</param>
        /// <param name="fileName">File path.</param>
        /// <param name="initialDir">Initial directory.</param>
        /// <returns>Path of selected file.</returns>
        public static string ShowOpenFileDialog(IWin32Window owner, string caption, string filter, string fileName, string initialDir)
        {
            using (var openDialog = new XtraOpenFileDialog())
            {
                return ShowFileDialog(owner, openDialog, caption, filter, fileName, initialDir);
            }
        }

        /// <summary>
        /// Show <see cref="XtraSaveFileDialog"/>.
        /// </summary>
        /// <param name="owner">Owner.</param>
        /// <param name="caption">Title.</param>
        /// <param name="filter">Filters.</param>
        /// <param name="fileName">File path.</param>
        /// <param name="iniDir">Initial directory.</param>
        /// <returns>Path of selected file.</returns>
        public static string ShowSaveFileDialog(IWin32Window owner, string caption, string filter, string fileName, string iniDir)
        {
            using (var saveDialog = new XtraSaveFileDialog())
            {
                return ShowFileDialog(owner, saveDialog, caption, filter, fileName, iniDir);
            }
        }

        /// <summary>
        /// Shared by the open and save variants; the dialog is typed as FileDialogBase so the same
        /// setup applies to both.
        /// </summary>
        private static string ShowFileDialog(IWin32Window owner, FileDialogBase dialog, string caption, string filter,
            string filePath, string initialDirectory)
        {
            //Determine initial directory
            string initialDir = initialDirectory;
            try
            {
                // A rooted path whose directory exists overrides initialDirectory. For example,
                // @"C:\Data\a.sql" with C:\Data present starts in C:\Data, while a bare name such
                // as "a.sql" keeps initialDirectory.
                if (Path.IsPathRooted(filePath))
                {
                    string dirName = Path.GetDirectoryName(filePath);
                    if (Directory.Exists(dirName))
                    {
                        initialDir = dirName;
                    }
                }
            }
            catch(PathTooLongException){}
            catch(ArgumentException){}

            string fileName = null;
            try
            {
                fileName = Path.GetFileName(filePath);
            }
            catch (ArgumentException) { }
            // A null filePath, or one the path API rejects, becomes an empty file name.
            fileName = fileName ?? string.Empty;

            dialog.UseParentFormIcon = false;
            dialog.Title = caption;
            // A null or empty initial directory falls back to the process's current directory.
            dialog.InitialDirectory = string.IsNullOrEmpty(initialDir) ? Environment.CurrentDirectory : initialDir;
            dialog.Filter = filter;
            dialog.FileName = fileName;

            try
            {
                return (dialog.ShowDialog(owner) == System.Windows.Forms.DialogResult.OK) ? dialog.FileName : string.Empty;
            }
            catch(InvalidOperationException ex)
            {
                MetroMessage.Exception(owner, ex);
            }

            // The retry clears both the initial directory and the file name, and shows the dialog
            // with no owner.
            dialog.InitialDirectory = dialog.FileName = string.Empty;
            return (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) ? dialog.FileName : string.Empty; 
        }
    }
}
