/*
 * Event handlers for the options form. Side buttons switch the tab control's selected page by
 * their Tag string, and a CRUD button shows or hides the panel of query-type buttons. Other
 * handlers mark the current snippet row while its text is edited and refuse apostrophes in server
 * and database combo boxes. The shortcut edit boxes are kept free of duplicate values, with every
 * change recorded in shortcutsChanged. Snippets are exported to and imported from a zip file,
 * using the XML folder in m_autocomplete.SnippetsManager. Import writes entries only inside that
 * folder and then reloads the snippets.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;

using SelsaRen.Complete;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.Types;

using SelsaRen.Common;
using SelsaRen.Common.Compress;
using SelsaRen.Common.Compress.Zip;
using SelsaRen.Common.UI;
using SelsaRen.Common.Metro;
using SelsaRen.Complete.Alert;
using SelsaRen.Common.Formatting.UI;
using SelsaRen.Common.Formatting.UI.Controls;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Complete
{
    [CLSCompliant(false)]
    public partial class CompleteOptionsForm : MetroForm
    {
        /// <summary>
        /// Gives the current snippet row a Gainsboro back color while focus is in the snippet text
        /// box, so the row being edited stays marked. TextBoxSnippetTextLeave resets it. The null
        /// check covers a grid with no current row, such as an empty grid.
        /// </summary>
        private void TextBoxSnippetTextEnter(object sender, EventArgs e)
        {
            if (dataGridSnippets.CurrentRow != null)
                dataGridSnippets.CurrentRow.RowStyle = new GridEXFormatStyle() { BackColor = System.Drawing.Color.Gainsboro };
        }

        /// <summary>
        /// Undoes the highlight set on enter by resetting the back color of the current row's
        /// style. A grid with no current row is skipped, as on enter.
        /// </summary>
        private void TextBoxSnippetTextLeave(object sender, EventArgs e)
        {
            if (dataGridSnippets.CurrentRow != null)
                dataGridSnippets.CurrentRow.RowStyle.ResetBackColor();
        }

        /// <summary>
        /// Shared click handler for the side buttons; each button's Tag string picks the page.
        /// Every button wired here needs a non-null Tag, since Tag.ToString() is called before any
        /// check. A Tag that matches no case still marks the button selected but leaves the page
        /// unchanged.
        /// </summary>
        private void MbtGeneralClick(object sender, EventArgs e)
        {
            // Returns early while the tab control does not exist yet, so a click can't reach tabs
            // that aren't there.
            if (tabsFormattingOptions == null)
                return;

            // Only AxMetroButton senders are handled; any other sender is ignored.
            var mbt = sender as AxMetroButton;

            if (mbt == null)
                return;

            // Clicking an already selected button does nothing. "Crud" is the exception because it
            // acts as a toggle rather than a page.
            if (mbt.IsSelected && mbt.Tag.ToString() != "Crud")
                return;
            
            // Marked selected before the switch; the Crud case clears this again.
            mbt.IsSelected = true;

            switch (mbt.Tag.ToString())
            {
                case "General":
                    tabsFormattingOptions.SelectedTab = tabGeneral;
                    break;
                case "Crud":
                    // Each Crud click flips the panel's visibility, so two clicks show and then
                    // hide it. The Crud button itself never stays selected: selection moves to
                    // mbtSelect and the Select page is shown.
                    tlpCrud.Visible = !tlpCrud.Visible;
                    mbt.IsSelected = false;
                    mbtSelect.IsSelected = true;
                    tabsFormattingOptions.SelectedTab = tabSelect;
                    break;
                // The four query-type pages and General leave tlpCrud as it is, so the CRUD panel
                // stays open while moving among them.
                case "Select":
                    tabsFormattingOptions.SelectedTab = tabSelect;
                    break;
                case "Insert":
                    tabsFormattingOptions.SelectedTab = tabInsert;
                    break;
                case "Update":
                    tabsFormattingOptions.SelectedTab = tabUpdate;
                    break;
                case "Delete":
                    tabsFormattingOptions.SelectedTab = tabDelete;
                    break;
                // Pages outside the CRUD group hide the CRUD panel when they are shown.
                case "Inserts":
                    tabsFormattingOptions.SelectedTab = tabInserts;
                    tlpCrud.Visible = false;
                    break;
                case "Hints":
                    tabsFormattingOptions.SelectedTab = tabHints;
                    tlpCrud.Visible = false;
                    break;
                case "Aliases":
                    tabsFormattingOptions.SelectedTab = tabAliases;
                    tlpCrud.Visible = false;
                    break;
                case "SchemaCache":
                    tabsFormattingOptions.SelectedTab = tabSchemaCache;
                    tlpCrud.Visible = false;
                    break;
                case "Snippets":
                    tabsFormattingOptions.SelectedTab = tabSnippets;
                    // Focus moves to the snippet grid so keyboard input goes to it right after the
                    // switch.
                    dataGridSnippets.Focus();
                    tlpCrud.Visible = false;
                    break;
                case "Shortcuts":
                    tabsFormattingOptions.SelectedTab = tabShortcuts;
                    tlpCrud.Visible = false;
                    break;
                case "ExecutedQueries":
                    tabsFormattingOptions.SelectedTab = tabExecutedQueries;
                    tlpCrud.Visible = false;
                    break;
                case "TabNavigation":
                    tabsFormattingOptions.SelectedTab = tabTabNavigation;
                    tlpCrud.Visible = false;
                    break;
                case "TabColoring":
                    tabsFormattingOptions.SelectedTab = tabTabColoring;
                    tlpCrud.Visible = false;
                    break;
                // Unlike the other non-CRUD pages, Alerts leaves tlpCrud visibility unchanged, and
                // it puts focus on the alerts grid.
                case "Alerts":
                    tabsFormattingOptions.SelectedTab = tabAlert;
                    dataGridAlerts.Focus();
                    break;
            }
        }

        /// <summary>
        /// Selects a page and scrolls it back to the top. A page shown again therefore does not
        /// open at its earlier scroll offset. The scroll reset and relayout happen inside
        /// SuspendLayout/ResumeLayout.
        /// </summary>
        private void ShowTab(TablessControl tl, TabPage tabPage)
        {
            tl.SelectedTab = tabPage;
            tabPage.SuspendLayout();
            tabPage.VerticalScroll.Value = 0;
            tabPage.PerformLayout();
            tabPage.ResumeLayout();
        }

        private void TabsFormattingOptionsSelectedIndexChanged(object sender, EventArgs e)
        {
            // m_help is recomputed on every page change, so the help topic follows whichever page
            // is now selected.
            m_help = GetHelpTopicName();
        }

        /// <summary>
        /// Blocks the apostrophe key in the combo boxes that share this handler. Other keys pass
        /// through unchanged.
        /// </summary>
        private void CbServerCacheKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\'')
            {
                // The generic text is the fallback for any sender other than the three named combo
                // boxes. The server alias and server cache boxes get the server-name text, and the
                // database alias box gets the database-name text.
                string message = Properties.GuiStrings.APOSTROPHE_NOT_ACCEPTABLE;

                if (sender == cbServerAliases || sender == cbServerCache)
                    message = Properties.GuiStrings.APOSTROPHE_NOT_ACCEPTABLE_SQL_SERVER_NAME;
                else if (sender == cbDbAliases)
                    message = Properties.GuiStrings.APOSTROPHE_NOT_ACCEPTABLE_DATABSE_NAME;

                AddinMessage.Instance.Message(
                    message,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // Marking the event handled stops the apostrophe from being inserted after the
                // message is shown.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps the nine shortcut edit boxes free of duplicate values. When one box changes, the
        /// first other box that holds the same text is cleared. For example, typing "Ctrl+Space"
        /// into txtEnableAutoComplete while txtRefreshCache holds "Ctrl+Space" empties
        /// txtRefreshCache.
        /// </summary>
        private void TxtEnableAutoCompleteTextChanged(object sender, EventArgs e)
        {
            // Set before any checks, so any change raised through this handler marks the shortcuts
            // as changed, even from a sender that is not an EditBox.
            shortcutsChanged = true;

            var editBox = sender as EditBox;
            if (editBox == null)
                return;

            // Dispatch is by control Name, so each designer name must match its case string
            // exactly. A renamed box would lose its duplicate check without any error.
            switch (editBox.Name)
            {
                // Each case checks the eight other boxes in a fixed order. A break inside the
                // braces leaves the whole switch, so at most one other box is cleared per change.
                case "txtEnableAutoComplete":
                    {
                        // When the edited box is empty, this also matches an already empty box;
                        // clearing that box changes nothing.
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    // Reached only when none of the other boxes matched.
                    break;
                // Same scan for this box; txtEnableAutoComplete takes this box's place in the
                // check order.
                case "txtEnableAutoRep":
                    {
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    break;
                // Same scan; txtEnableAutoComplete is checked second here instead of first.
                case "txtRefreshCache":
                    {
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    break;
                // Same eight-box scan, with txtEnableAutoComplete checked third.
                case "txtCodeStructure":
                    {
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    break;
                // Same scan, with txtEnableAutoComplete checked fourth.
                case "txtManageAutoRep":
                    {
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    break;
                // Same scan, with txtEnableAutoComplete checked fifth.
                case "txtInsertSnippet":
                    {
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    break;
                // Same scan, with txtEnableAutoComplete checked sixth.
                case "txtCreateSnippet":
                    {
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    break;
                // Same scan, with txtEnableAutoComplete checked seventh.
                case "txtExecutedQueries":
                    {
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtTabNavigation.Text)
                        {
                            txtTabNavigation.Text = string.Empty;
                            break;
                        }
                    }
                    break;
                // Same scan, with txtEnableAutoComplete checked last.
                case "txtTabNavigation":
                    {
                        if (editBox.Text == txtEnableAutoRep.Text)
                        {
                            txtEnableAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtRefreshCache.Text)
                        {
                            txtRefreshCache.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCodeStructure.Text)
                        {
                            txtCodeStructure.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtManageAutoRep.Text)
                        {
                            txtManageAutoRep.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtInsertSnippet.Text)
                        {
                            txtInsertSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtCreateSnippet.Text)
                        {
                            txtCreateSnippet.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtExecutedQueries.Text)
                        {
                            txtExecutedQueries.Text = string.Empty;
                            break;
                        }
                        if (editBox.Text == txtEnableAutoComplete.Text)
                        {
                            txtEnableAutoComplete.Text = string.Empty;
                            break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes every file in the snippet XML folder into a single zip chosen by the user. The
        /// empty-grid check runs before any dialog opens, so nothing is written when no snippets
        /// are listed.
        /// </summary>
        private void toolStripButtonSnippetsExport_Click(object sender, EventArgs e)
        {
            if (dataGridSnippets.RowCount == 0)
            {
                AddinMessage.Instance.Info("There are not snippet for export");
                return;
            }

            // WaitingOperation spans the dialog and the whole write, and is disposed at the end of
            // the using block.
            using (new WaitingOperation(this))
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "Zip Files|*.zip",
                    InitialDirectory = FileHelper.DocumentsFolder,
                    FileName = "Snippets.zip"
                };

                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        string zipfilename = saveFileDialog.FileName;
                        // The old file is deleted first because FileMode.OpenOrCreate does not
                        // truncate. Without the delete, writing a shorter zip over a longer one
                        // would leave old trailing bytes after the new data.
                        if (File.Exists(zipfilename))
                            File.Delete(zipfilename);
                        FileStream fsOut = new FileStream(zipfilename, FileMode.OpenOrCreate, FileAccess.Write);
                        ZipOutputStream s = new ZipOutputStream(fsOut);
                        // The level is passed to the zip stream as a single integer.
                        s.SetLevel(5); // compression

                        // Only files directly in the snippet folder are listed, of any extension;
                        // subfolders are not included.
                        var files = Directory.GetFiles(m_autocomplete.SnippetsManager.XmlPath);
                        foreach (var xmlFileName in files)
                        {
                            try
                            {
                                // Each file is read whole into memory and stored under its bare
                                // file name, so the archive is flat. Import later joins the same
                                // names back onto the folder path.
                                using (FileStream fs = File.Open(xmlFileName, FileMode.Open, FileAccess.Read))
                                {
                                    byte[] buffer = new byte[fs.Length];
                                    fs.Read(buffer, 0, (int)fs.Length);
                                    ZipEntry entry = new ZipEntry(Path.GetFileName(xmlFileName));
                                    s.PutNextEntry(entry);
                                    s.Write(buffer, 0, buffer.Length);
                                    s.CloseEntry();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A file that fails is logged with its path and skipped, and the
                                // rest are still exported.
                                AddinLogger.Instance.Warning(GuiStrings.SNIPPETS_EXPORT_WARNING + xmlFileName + " - " + ex.Message);
                            }
                        }
                        // Finish completes the archive before Close. Any failure up to here, such
                        // as a locked target or a missing folder, ends in the outer catch.
                        s.Finish();
                        s.Close();
                    }
                    catch (Exception ex)
                    {
                        // Errors outside the per-file loop are logged and shown to the user as one
                        // export warning.
                        AddinLogger.Instance.Exception(ex);
                        ShowWarning(GuiStrings.OPTIONS_EXPORT_ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// Unpacks a user-chosen zip into the snippet XML folder, then reloads the snippets if any
        /// data was written. Existing files are never overwritten.
        /// </summary>
        private void toolStripButtonSnippetsImport_Click(object sender, EventArgs e)
        {
            using (new WaitingOperation(this))
            {
                var openFileDialog = new OpenFileDialog
                {
                    Filter = "Zip Files|*.zip",
                    InitialDirectory = FileHelper.DocumentsFolder,
                    FileName = "Snippets.zip",
                    AutoUpgradeEnabled = false
                };

                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // Entry data is copied in 2048-byte chunks, so a large entry never needs
                        // to fit in memory at once.
                        byte[] buffer = new byte[2048];
                        // Set only when at least one byte is written. An archive whose entries are
                        // all skipped, failed or empty causes no reload.
                        var imported = false;
                        ZipEntry theEntry;
                        using (var stream = new ZipInputStream(new FileStream(openFileDialog.FileName, FileMode.Open)))
                        while ((theEntry = stream.GetNextEntry()) != null)
                        {
                            // The entry name is joined to XmlPath by plain string concatenation.
                            // XmlPath must end with a directory separator for entries to land
                            // inside the folder.
                            var xmlFile = m_autocomplete.SnippetsManager.XmlPath  + theEntry.Name;
                            FileStream streamWriter = null;
                            try
                            {
                                // Entries whose full path falls outside the snippet folder, for
                                // example names containing "..\", are logged and skipped. Because
                                // streamWriter is still null, the finally block has nothing to
                                // close.
                                if (!IsPathInFolder(m_autocomplete.SnippetsManager.XmlPath, xmlFile))
                                {
                                    AddinLogger.Instance.Warning(GuiStrings.SNIPPETS_IMPORT_FILE_WARNING + theEntry.Name);
                                    continue;
                                }

                                // CreateNew throws when the file already exists. The catch then
                                // logs that entry and moves on, so existing snippets are kept.
                                streamWriter = new FileStream(xmlFile, FileMode.CreateNew, FileAccess.Write);

                                int size;
                                // Read returns data of the current entry only and reports 0 at its
                                // end, so each loop copies exactly one entry.
                                while ((size = stream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    streamWriter.Write(buffer, 0, size);
                                    imported = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing entry is logged with its name and does not stop the
                                // remaining entries.
                                AddinLogger.Instance.Warning(GuiStrings.SNIPPETS_IMPORT_FILE_WARNING + theEntry.Name + " - " + ex.Message);
                            }
                            finally
                            {
                                if (streamWriter != null)
                                    streamWriter.Close();
                            }
                        }

                        // The manager re-reads the XML folder first. The grid table is then
                        // emptied and loaded again, so rows are not added on top of the old ones.
                        if (imported)
                        {
                            m_autocomplete.SnippetsManager.LoadSnippetsFromXmlFolder();
                            
                            EmptySnippetsTable();
                            
                            LoadSnippets();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures outside the per-entry handling, such as an unreadable archive,
                        // are logged and reported as one import warning.
                        AddinLogger.Instance.Exception(ex);
                        AddinMessage.Instance.Warning(
                            GuiStrings.SNIPPETS_IMPORT_WARNING,
                            MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when path, after full resolution, begins with folder's full path, compared
        /// without regard to case. An empty or null folder stands for the current directory plus a
        /// separator. Example: folder "C:\S\" and path "C:\S\..\x.xml" resolve to "C:\S\" and
        /// "C:\x.xml". Since "C:\x.xml" does not start with "C:\S\", the result is false.
        /// </summary>
        private static bool IsPathInFolder(string folder, string path)
        {
            string baseFull = string.IsNullOrEmpty(folder)
                ? Path.GetFullPath(".") + Path.DirectorySeparatorChar
                : Path.GetFullPath(folder);
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Resets only the refresh-cache shortcut: its check box is cleared and its key text
        /// emptied. The other shortcut boxes are left as they are.
        /// </summary>
        private void BtnResetSsmsToDefaultShortcutsClick(object sender, EventArgs e)
        {
            chkRefreshCache.Checked = false;
            txtRefreshCache.Text = string.Empty;
        }

        /// <summary>
        /// On leaving the server alias box, the local-server prefixes ".\" and "(local)\" become
        /// this machine's name plus a backslash, so ".\SQLEXPRESS" becomes the machine name
        /// followed by "\SQLEXPRESS". The patterns include the trailing backslash, so a bare "." or
        /// "(local)" is not matched. The two replacements run one after the other on the result of
        /// the first.
        /// </summary>
        private void cbServerAliases_Leave(object sender, EventArgs e)
        {
            cbServerAliases.Text = ReplaceEx(cbServerAliases.Text, @".\", System.Environment.MachineName + @"\");
            cbServerAliases.Text = ReplaceEx(cbServerAliases.Text, @"(local)\", System.Environment.MachineName + @"\");
        }
    }    
}
