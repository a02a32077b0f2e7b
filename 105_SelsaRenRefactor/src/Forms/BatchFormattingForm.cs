/*
 * Lets the user pick SQL files or folders in a tree, choose a formatting profile, and either
 * overwrite each file or write its formatted text to a new name built from a template. The OK
 * handler resets three counters, checks the template when more than one file can be hit, and
 * passes each file or folder to FormatSqlFile, which formats the text with the selected profile
 * and writes it out. The counters are shared between the handler and FormatSqlFile and are only
 * meaningful for the current click; they feed the summary message shown at the end. Profiles come
 * from the stored application options, or from a single default profile when none are stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;

using SelsaRen.Refactor.Options;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Metro;

namespace SelsaRen.Refactor.Forms
{
    /// <summary>
    /// Represents SQL Formatting Batch project form 
    /// </summary>
    public class BatchFormattingForm : MetroForm
    {
        /// <summary>
        /// Run counters: files attempted, files whose read, format or write threw, and files
        /// skipped because the user declined to overwrite an existing target.
        /// </summary>
        private int m_filesWithProblems;
        private int m_processedFiles;
        private int m_notOverWritenFiles;
        /// <summary>
        /// Placeholder in the file name template; it is swapped for {0} and filled with the source
        /// name without extension, so "Formatted{oldfilename}.sql" applied to C:\x\a.sql gives
        /// C:\x\Formatteda.sql.
        /// </summary>
        private string m_oldFileNameTag = "{oldfilename}";
        private FormattingOptionsCollection m_profileCollection = new FormattingOptionsCollection();
        /// <summary>
        /// Holds the default profile when nothing is stored, and is then reassigned from the combo
        /// box for each formatted file.
        /// </summary>
        private FormattingOptions m_profile = new FormattingOptions();
        private System.ComponentModel.IContainer components;
        private Controls.BatchFormatterExplorerTree tvSource;
        private Button btnCancel;
        private Button btnOK;
        private Janus.Windows.EditControls.UIComboBox cmbProfilePicker;
        private Janus.Windows.GridEX.EditControls.EditBox txtNewFilenameFormat;
        private Label lblNewFilenameFormat;
        private TableLayoutPanel tlpButtomBar;
        private Label lblOptions;
        private TableLayoutPanel tlpMain;
        private SelsaRen.Common.Formatting.UI.Controls.AxCheckBox chkOverwrite;

        public BatchFormattingForm()
        {
            InitializeComponent();
            Icon = global::SelsaRen.Refactor.Properties.Resources.Icon;

            // The first node is expanded, and the selection stays visible when the tree loses
            // focus. Profiles are loaded so the combo box has a selected item before OK can be
            // pressed.
            tvSource.PopulateDriveList();
            tvSource.Nodes[0].Expand();
            tvSource.HideSelection = false;
            AddProfiles();

            chkOverwrite.ToolTipText = "Activates overwriting existing files with the same name";
        }

        protected override string GetFullHelpUrl()
        {
            return Properties.HelpLinks.HELP_BATCH_FORMATTING;
        }

        /// <summary>
        /// Paths of the selected tree nodes.
        /// </summary>
        public List<string> SelectedItemsPaths
        {
            get { return tvSource.SelectedNodesPaths; }
        }

        /// <summary>
        /// Formats one file, either in place or into a sibling file named from the template. A
        /// declined overwrite counts as not overwritten and returns without touching the file. Any
        /// exception is logged and counted as a problem instead of stopping the batch.
        /// </summary>
        private void FormatSqlFile(string path, bool createNewFile)
        {
            try
            {
                string newFileFullPath = path;
                if (createNewFile)
                {
                    string newFilename = string.Format(txtNewFilenameFormat.Text.Replace(m_oldFileNameTag, "{0}"),
                                                        Path.GetFileNameWithoutExtension(path));
                    newFileFullPath = Path.Combine(Path.GetDirectoryName(path), newFilename);

                    if (File.Exists(newFileFullPath)
                        && AddinMessage.Instance.Question
                        (StringUtility.Format(Properties.GuiStrings.OVERWRITE_FILE_WARNING, newFilename),
                                                System.Windows.Forms.MessageBoxButtons.YesNo)
                                                == System.Windows.Forms.DialogResult.No)
                    {
                        m_notOverWritenFiles++;
                        return;
                    }
                }

                // Counted before the read, so a file that later fails is both processed and a
                // problem; the summary subtracts problems to get the success count.
                m_processedFiles++;
                //do the actual file replace of the text

                using (StreamReader streamReader = new StreamReader(path, Encoding.Default, true))
                {
                    string text = streamReader.ReadToEnd();
                    //save file encoding
                    Encoding fileEncoding = streamReader.CurrentEncoding;

                    // Closing the reader before writing releases the file handle, which is needed
                    // when the output path is the same file as the input.
                    streamReader.Close();
                    //read previously selected profile values
                    m_profile = (FormattingOptions)cmbProfilePicker.SelectedItem.Value;
                    //set the cursor to wait
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    string output = FormattingRules.FormatSql(text, m_profile);
                    File.WriteAllText(newFileFullPath, output, fileEncoding);
                }
            }
            catch (System.Exception ex)
            {
                // log the exception
                RefactorLogger.Instance.Exception(ex);
                m_filesWithProblems++;
            }
            finally
            {
                // Restores the cursor on every path, including the early return and the exception
                // case.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Only the top level of the folder is searched; subfolders are not visited.
        /// </summary>
        private void FormatSqlFilesInDirectory(string path, bool createNewFiles)
        {
            string[] files = Directory.GetFiles(path, "*.sql");

            foreach (string file in files)
                FormatSqlFile(file, createNewFiles);
        }

        /// <summary>
        /// With overwrite off and several files in play, a template without the placeholder would
        /// give every file the same target name, so that case is refused with a warning.
        /// </summary>
        private bool VerifyUserInput()
        {
            if (chkOverwrite.Checked)
            {
                return true;
            }

            if (txtNewFilenameFormat.Text.Contains(m_oldFileNameTag))
            {
                return true;
            }
            else
            {
                AddinMessage.Instance.Warning(
                    StringUtility.Format(Properties.GuiStrings.BatchFormatting_MissingOldFilenametag,
                                    m_oldFileNameTag), MessageBoxButtons.OK);
                return false;
            }
        }

        private bool LoadXMLData()
        {
            ApplicationOptions.Instance.Load();

            // An empty stored collection counts as no data, so the caller falls back to defaults.
            if (ApplicationOptions.Instance.Public.FormatColl.Count > 0)
            {
                m_profileCollection = ApplicationOptions.Instance.Public.FormatColl;
                return true;
            }
            return false;
        }

        private void LoadDefaults()
        {
            m_profile.LoadDefaultSettings();
            m_profileCollection.Add(m_profile);
        }

        private void AddProfiles()
        {
            cmbProfilePicker.Items.Clear();
            if (!LoadXMLData())
                LoadDefaults();
            
            foreach (FormattingOptions option in m_profileCollection)
            {
                cmbProfilePicker.Items.Add(option);
                cmbProfilePicker.DisplayMember = "Name";
            }

            if (cmbProfilePicker.Items.Count > 0)
            {
                // Selecting the first profile keeps SelectedItem non-null when FormatSqlFile reads
                // it.
                cmbProfilePicker.SelectedIndex = 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            bool multipleItemsSelected = false;
            bool userInputVerifyed = true;

            // A path of length 3 is a drive root such as "C:\"; Substring(0, 2) shows "C:" in the
            // prompt, and answering No cancels the whole run.
            if ((tvSource.SelectedNodesPaths.Count > 0) && (tvSource.SelectedNodesPaths[0].Length == 3) &&
                (AddinMessage.Instance.Question(string.Format("Format all SQL scripts under drive {0}?",
                 tvSource.SelectedNodesPaths[0].Substring(0, 2)), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No))
            {
                return;
            }

            //set wait state
            using (SelsaRen.Common.UI.WaitingOperation wait = new SelsaRen.Common.UI.WaitingOperation(this))
            {
                // Counters are reset per click, so the summary reflects only this run.
                m_filesWithProblems = 0;
                m_processedFiles = 0;
                m_notOverWritenFiles = 0;

                //check if directory is chose
                foreach (string item in tvSource.SelectedNodesPaths)
                {
                    // if a directory is selected
                    if (Directory.Exists(item))
                    {
                        multipleItemsSelected = true;
                        break;
                    }
                }

                //if multiple items selected 
                if (tvSource.SelectedNodesPaths.Count > 1)
                    multipleItemsSelected = true;

                //check for the the tag in the new file name
                if (multipleItemsSelected)
                {
                    if (!VerifyUserInput())
                        userInputVerifyed = false;
                }

                if (userInputVerifyed)
                {
                    //format the files
                    foreach (string path in tvSource.SelectedNodesPaths)
                    {
                        // if we have a directory
                        if (Directory.Exists(path))
                        {
                            // Overwrite checked means format in place, so createNewFiles is its
                            // negation.
                            FormatSqlFilesInDirectory(path, !chkOverwrite.Checked);
                        }
                        else if (File.Exists(path))
                        {
                            FormatSqlFile(path, !chkOverwrite.Checked);
                        }
                    }
                }
            }

            // Nothing is reported when the template check failed, because its warning has already
            // been shown.
            if (userInputVerifyed)
            {
                //display summary
                if (m_processedFiles > 0)
                {
                    // Example: 5 processed with 1 problem reports 5 and 4.
                    AddinMessage.Instance.Message(StringUtility.Format(Properties.GuiStrings.BatchFormatting_FormatSummaryContent,
                                                                        new object[]{m_processedFiles,
                                                                            (m_processedFiles) - (m_filesWithProblems)})
                                                                        , MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // A run where every file was skipped by declining overwrite shows no message
                    // at all.
                    if (m_notOverWritenFiles == 0)
                        AddinMessage.Instance.Warning(Properties.GuiStrings.BatchFormatting_NoSqlFilesFound,
                            MessageBoxButtons.OK);
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //close the form
            if (keyData == Keys.Escape)
            {
                // Escape closes the form without formatting.
                base.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void chkOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            // enable/disable the new filename format textbox
            txtNewFilenameFormat.Enabled = !chkOverwrite.Checked;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchFormattingForm));
            btnCancel = new Button();
            btnOK = new Button();
            lblNewFilenameFormat = new Label();
            txtNewFilenameFormat = new Janus.Windows.GridEX.EditControls.EditBox();
            cmbProfilePicker = new Janus.Windows.EditControls.UIComboBox();
            tlpButtomBar = new TableLayoutPanel();
            lblOptions = new Label();
            tlpMain = new TableLayoutPanel();
            tvSource = new Controls.BatchFormatterExplorerTree();
            chkOverwrite = new SelsaRen.Common.Formatting.UI.Controls.AxCheckBox();
            usrBottomBar.SuspendLayout();
            tlpButtomBar.SuspendLayout();
            tlpMain.SuspendLayout();
            SuspendLayout();
            // 
            // usrBottomBar
            // 
            usrBottomBar.Controls.Add(tlpButtomBar);
            usrBottomBar.Location = new System.Drawing.Point(1, 513);
            usrBottomBar.Size = new System.Drawing.Size(373, 41);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = System.Drawing.Color.White;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnCancel.Location = new System.Drawing.Point(275, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 25);
            btnCancel.TabIndex = 0;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.BackColor = System.Drawing.Color.White;
            btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            btnOK.Location = new System.Drawing.Point(194, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 25);
            btnOK.TabIndex = 1;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // lblNewFilenameFormat
            // 
            lblNewFilenameFormat.AutoSize = true;
            lblNewFilenameFormat.BackColor = System.Drawing.Color.Transparent;
            lblNewFilenameFormat.Dock = DockStyle.Fill;
            lblNewFilenameFormat.FlatStyle = FlatStyle.Flat;
            lblNewFilenameFormat.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            lblNewFilenameFormat.Location = new System.Drawing.Point(13, 405);
            lblNewFilenameFormat.Margin = new Padding(3);
            lblNewFilenameFormat.Name = "lblNewFilenameFormat";
            lblNewFilenameFormat.Size = new System.Drawing.Size(107, 22);
            lblNewFilenameFormat.TabIndex = 4;
            lblNewFilenameFormat.Text = "File name template:";
            lblNewFilenameFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNewFilenameFormat
            // 
            txtNewFilenameFormat.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            txtNewFilenameFormat.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            txtNewFilenameFormat.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            txtNewFilenameFormat.Dock = DockStyle.Fill;
            txtNewFilenameFormat.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            txtNewFilenameFormat.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            txtNewFilenameFormat.Location = new System.Drawing.Point(126, 405);
            txtNewFilenameFormat.Name = "txtNewFilenameFormat";
            txtNewFilenameFormat.Size = new System.Drawing.Size(229, 22);
            txtNewFilenameFormat.TabIndex = 3;
            txtNewFilenameFormat.Text = "Formatted{oldfilename}.sql";
            // 
            // cmbProfilePicker
            // 
            cmbProfilePicker.BackColor = System.Drawing.Color.White;
            cmbProfilePicker.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            cmbProfilePicker.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.FlatBorderless;
            cmbProfilePicker.ControlAppearance.ControlColor = System.Drawing.Color.White;
            cmbProfilePicker.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            cmbProfilePicker.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbProfilePicker.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbProfilePicker.ControlAppearance.WindowColor = System.Drawing.Color.White;
            cmbProfilePicker.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbProfilePicker.Dock = DockStyle.Fill;
            cmbProfilePicker.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            cmbProfilePicker.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbProfilePicker.Location = new System.Drawing.Point(126, 377);
            cmbProfilePicker.Name = "cmbProfilePicker";
            cmbProfilePicker.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbProfilePicker.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbProfilePicker.Size = new System.Drawing.Size(229, 22);
            cmbProfilePicker.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            cmbProfilePicker.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            cmbProfilePicker.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            cmbProfilePicker.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            cmbProfilePicker.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbProfilePicker.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbProfilePicker.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            cmbProfilePicker.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            cmbProfilePicker.TabIndex = 2;
            cmbProfilePicker.Text = "Formatting profile";
            cmbProfilePicker.UseCompatibleTextRendering = false;
            cmbProfilePicker.UseThemes = false;
            cmbProfilePicker.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // tlpButtomBar
            // 
            tlpButtomBar.AutoSize = true;
            tlpButtomBar.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpButtomBar.ColumnCount = 4;
            tlpButtomBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpButtomBar.ColumnStyles.Add(new ColumnStyle());
            tlpButtomBar.ColumnStyles.Add(new ColumnStyle());
            tlpButtomBar.ColumnStyles.Add(new ColumnStyle());
            tlpButtomBar.Controls.Add(btnOK, 1, 0);
            tlpButtomBar.Controls.Add(btnCancel, 2, 0);
            tlpButtomBar.Dock = DockStyle.Fill;
            tlpButtomBar.Location = new System.Drawing.Point(10, 5);
            tlpButtomBar.Name = "tlpButtomBar";
            tlpButtomBar.RowCount = 1;
            tlpButtomBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpButtomBar.Size = new System.Drawing.Size(353, 31);
            tlpButtomBar.TabIndex = 0;
            // 
            // lblOptions
            // 
            lblOptions.AutoSize = true;
            lblOptions.BackColor = System.Drawing.Color.Transparent;
            lblOptions.Dock = DockStyle.Fill;
            lblOptions.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblOptions.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            lblOptions.Location = new System.Drawing.Point(13, 377);
            lblOptions.Margin = new Padding(3);
            lblOptions.Name = "lblOptions";
            lblOptions.Size = new System.Drawing.Size(107, 22);
            lblOptions.TabIndex = 1;
            lblOptions.Text = "Profile:";
            lblOptions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tlpMain
            // 
            tlpMain.ColumnCount = 4;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpMain.ColumnStyles.Add(new ColumnStyle());
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpMain.Controls.Add(tvSource, 1, 1);
            tlpMain.Controls.Add(lblOptions, 1, 2);
            tlpMain.Controls.Add(cmbProfilePicker, 2, 2);
            tlpMain.Controls.Add(txtNewFilenameFormat, 2, 3);
            tlpMain.Controls.Add(lblNewFilenameFormat, 1, 3);
            tlpMain.Controls.Add(chkOverwrite, 1, 4);
            tlpMain.Location = new System.Drawing.Point(4, 51);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 6;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.Size = new System.Drawing.Size(368, 460);
            tlpMain.TabIndex = 5;
            // 
            // tvSource
            // 
            tlpMain.SetColumnSpan(tvSource, 2);
            tvSource.Cursor = Cursors.Default;
            tvSource.Dock = DockStyle.Fill;
            tvSource.HasSelectedItems = false;
            tvSource.HideSelection = false;
            tvSource.ImageIndex = 0;
            tvSource.Location = new System.Drawing.Point(13, 8);
            tvSource.Name = "tvSource";
            tvSource.SelectedImageIndex = 0;
            tvSource.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("tvSource.SelectedNodes")));
            tvSource.Size = new System.Drawing.Size(342, 363);
            tvSource.TabIndex = 0;
            // 
            // chkOverwrite
            // 
            chkOverwrite.AutoSize = false;
            chkOverwrite.AxParent = null;
            chkOverwrite.BackColor = System.Drawing.Color.White;
            chkOverwrite.CheckBoxManualWidth = 71;
            chkOverwrite.Checked = false;
            tlpMain.SetColumnSpan(chkOverwrite, 2);
            chkOverwrite.Dock = DockStyle.Fill;
            chkOverwrite.Location = new System.Drawing.Point(13, 433);
            chkOverwrite.MaximumSize = new System.Drawing.Size(0, 19);
            chkOverwrite.MinimumSize = new System.Drawing.Size(0, 19);
            chkOverwrite.Name = "chkOverwrite";
            chkOverwrite.Size = new System.Drawing.Size(342, 19);
            chkOverwrite.TabIndex = 6;
            chkOverwrite.TextLeft = "Overwrite";
            chkOverwrite.ToolTipVisible = true;
            chkOverwrite.CheckedChanged += new EventHandler(chkOverwrite_CheckedChanged);
            // 
            // BatchFormattingForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(375, 555);
            Controls.Add(tlpMain);
            HelpButton = true;
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(375, 555);
            MinimizeBox = false;
            Name = "BatchFormattingForm";
            ShowHelpButton = true;
            ShowInTaskbar = true;
            Text = "Format SQL scripts";
            Controls.SetChildIndex(usrBottomBar, 0);
            Controls.SetChildIndex(tlpMain, 0);
            usrBottomBar.ResumeLayout(false);
            usrBottomBar.PerformLayout();
            tlpButtomBar.ResumeLayout(false);
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
