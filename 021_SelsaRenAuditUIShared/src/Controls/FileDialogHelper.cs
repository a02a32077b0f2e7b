/*
 * Shows the WinForms open and save file dialogs and returns the chosen path, or null when the user
 * cancels. Both methods share one remembered folder: after a successful pick, the folder of that
 * file becomes the starting directory for the next dialog of either kind. Until any file has been
 * picked, dialogs start in AuditFileSystem.MyDocumentsPath.
 */
using System.IO;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    /// <summary>
    /// Helper class for the OpenFile and SaveFile dialogs
    /// </summary>
    public static class FileDialogHelper
    {
        /// <summary>
        /// Static, so it is shared by every caller and parent control in the process. It stays null
        /// until a dialog returns a file.
        /// </summary>
        private static string s_selectedFolder;

        private static string SelectedFolder
        {
            get
            {
                // Null or empty means no file has been picked yet, so the fallback folder is used
                // instead.
                if (!string.IsNullOrEmpty(s_selectedFolder))
                {
                    return s_selectedFolder;
                }

                return SelsaRen.Audit.AuditFileSystem.MyDocumentsPath;
            }
        }

        /// <summary>
        /// Shows OpenFileDialog
        /// </summary>
        /// <param name="parentControl">Parent Control</param>
        /// <param name="title">Title</param>
        /// <param name="defaultExtension">Default extension</param>
        /// <param name="filter">Filter</param>
        /// <returns>Selected file</returns>
        public static string ShowOpenFileDialog(
            Control parentControl,
            string title,
            string defaultExtension,
            string filter)
        {
            OpenFileDialog saveFileDialog = new OpenFileDialog
                                                {
                                                    Title = title,
                                                    DefaultExt = defaultExtension,
                                                    Filter = filter,
                                                    InitialDirectory = SelectedFolder
                                                };

            // Only a Cancel result counts as no selection. Returning early leaves the remembered
            // folder unchanged.
            if (saveFileDialog.ShowDialog(parentControl) == DialogResult.Cancel)
            {
                return null;
            }

            // Strips the file name to leave its folder. For example, C:\Reports\a.xml gives
            // C:\Reports, so the next dialog opens there.
            s_selectedFolder = Path.GetDirectoryName(Path.GetFullPath(saveFileDialog.FileName));

            return saveFileDialog.FileName;
        }

        /// <summary>
        /// Shows SaveFileDialog
        /// </summary>
        /// <param name="parentControl">Parent Control</param>
        /// <param name="title">Title</param>
        /// <param name="fileName">File Name</param>
        /// <param name="defaultExtension">Default extension</param>
        /// <param name="filter">Filter</param>
        /// <returns>Selected file</returns>
        public static string ShowSaveFileDialog(
            Control parentControl,
            string title,
            string fileName,
            string defaultExtension,
            string filter)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
                                                {
                                                    Title = title,
                                                    FileName = fileName,
                                                    DefaultExt = defaultExtension,
                                                    Filter = filter,
                                                    InitialDirectory = SelectedFolder
                                                };

            // As with the open dialog, cancelling returns null and keeps the previously remembered
            // folder.
            if (saveFileDialog.ShowDialog(parentControl) == DialogResult.Cancel)
            {
                return null;
            }

            // Saving also updates the shared folder, so a later open dialog starts where the file
            // was saved.
            s_selectedFolder = Path.GetDirectoryName(Path.GetFullPath(saveFileDialog.FileName));

            return saveFileDialog.FileName;
        }
    }
}
