/*
 * Packs every file in the alerts folder into a zip archive at a location the user picks, and
 * disposes the form's designer components. The export runs inside a WaitingOperation and asks for
 * a target with a save dialog. It then replaces any existing file, writes each alert file as one
 * zip entry, and finishes the archive. A file that cannot be read is logged and skipped, while a
 * CompleteException is logged and reported to the user.
 */
#region Imports

using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Types;
using SelsaRen.Common.UI;
using SelsaRen.Common.Metro;

#endregion

namespace SelsaRen.Complete
{
    public partial class CompleteOptionsForm : MetroForm
    {
        #region Events

        /// <summary>
        /// Exports alerts using file save dialog
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void btnAlertsExport_Click(object sender, EventArgs e)
        {
            // Held for the whole handler, dialog included, and disposed whenever the handler
            // exits.
            using (WaitingOperation wo = new WaitingOperation(this))
            {
                var sfd = new SaveFileDialog();
                sfd.Filter = "Zip Files|*.zip";
                sfd.InitialDirectory = FileHelper.DocumentsFolder;
                sfd.FileName = "Alerts.zip";
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string fileName = sfd.FileName;

                        // The old file is deleted first because FileMode.OpenOrCreate does not
                        // truncate, so a longer previous file would leave stale bytes after the
                        // new archive.
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }

                        var zipOutput = new SelsaRen.Common.Compress.Zip.ZipOutputStream(new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write));
                        zipOutput.SetLevel(5);

                        // Only the folder's top-level files are listed, so subfolders are not
                        // exported; an empty folder gives an archive with no entries.
                        string[] files = Directory.GetFiles(m_autocomplete.AlertsManager.XmlPath);

                        foreach (string file in files)
                        {
                            // A failure on one file is logged as a warning with its path and the
                            // loop moves on, so a partial archive can result.
                            try
                            {
                                using (var fileInfo = File.Open(file, FileMode.Open, FileAccess.Read))
                                {
                                    byte[] buffer = new byte[fileInfo.Length];
                                    fileInfo.Read(buffer, 0, (int)fileInfo.Length);

                                    // Entries carry only the file name, so the archive is flat.
                                    var entry = new SelsaRen.Common.Compress.Zip.ZipEntry(Path.GetFileName(file));
                                    zipOutput.PutNextEntry(entry);
                                    zipOutput.Write(buffer, 0, buffer.Length);
                                    zipOutput.CloseEntry();
                                }
                            }
                            catch (Exception ex)
                            {
                                AddinLogger.Instance.Warning(Properties.GuiStrings.ALERTS_EXPORT_WARNING + file + " - " + ex.Message);
                            }
                        }

                        // Finish writes the zip's closing directory records; Close then releases
                        // the underlying FileStream.
                        zipOutput.Finish();
                        zipOutput.Close();
                    }
                    catch(CompleteException cex)
                    {
                        AddinLogger.Instance.Exception(cex);
                        ShowWarning(Properties.GuiStrings.OPTIONS_EXPORT_ERROR);
                    }
                }
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.ContainerControl
        /// and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources;
        ///                         false to release only unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components, so it is disposed only
            // when present and only on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }
        #endregion
    }
}
