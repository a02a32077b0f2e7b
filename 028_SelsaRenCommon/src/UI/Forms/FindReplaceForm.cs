/*
 * Runs find, replace, replace-all and mark-all against the selected view of a SyntaxEditor as a
 * small dialog. The constructor fills the fields from the editor's selection and from a
 * FindReplaceOptions object supplied by the caller. Each action button first copies the fields
 * back into that same options object and then passes it to the view's FindReplace service. The
 * returned result set decides which warning or info message is shown. Because the options object
 * is held by reference, the last values the user entered remain in the caller's instance after the
 * dialog closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Editor;
using SelsaRen.Common.Metro;
using Janus.Windows.EditControls;
using Janus.Windows.UI;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Provides a functionality to find and replace in a document
    /// </summary>
    public class FindReplaceForm : MetroForm
    {
        /// <summary>
        /// Editor whose SelectedView every action searches; it can be swapped through the
        /// SyntaxEditor property, which ignores null.
        /// </summary>
        private ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor;

        /// <summary>
        /// Sets properties for Find/Replace feature taken from AS IDE Tools.Options settings
        /// </summary>
        private readonly FindReplaceOptions findOptions;

        #region Initialization

        /// <summary>
        /// Creates new instance of FindReplaceForm
        /// </summary>
        /// <param name="editor"><see cref="ActiproSoftware.SyntaxEditor.SyntaxEditor"/> instance in which find and replace is performed</param>
        /// <param name="options"><see cref="FindReplaceOptions"/> instance with options from AS IDE Tools.Options</param>
        public FindReplaceForm(SyntaxEditor editor, FindReplaceOptions options)
        {
            // Must run first, because it creates the edit boxes and check boxes that the following
            // lines assign to.
            InitializeComponent();

            findOptions = options;
            syntaxEditor = editor;

            // A current selection in the editor takes priority over the stored text: with "foo"
            // selected and options.FindText "bar", the find box shows "foo".
            string text = editor.SelectedView.SelectedText;
            if (!string.IsNullOrEmpty(text))
            {
                findEditBox.Text = text;
            }
            else
            {
                // A null or empty stored text becomes "", so the box never holds null.
                findEditBox.Text = !string.IsNullOrEmpty(options.FindText)
                    ? options.FindText
                    : "";
            }

            replaceEditBox.Text = !string.IsNullOrEmpty(options.ReplaceText)
                    ? options.ReplaceText
                    : "";

            matchCaseCheckBox.Checked = options.MatchCase;
            matchWholeWordCheckBox.Checked = options.MatchWholeWord;
            searchUpCheckBox.Checked = options.SearchUp;

            // Sets the initial enabled state explicitly, so it matches the seeded text even if
            // assigning the text raised no TextChanged.
            UpdateButtonState();
        }

        /// <summary>
        /// Raises the <see cref="Form.OnLoad"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Focus is set after the base load, so the user can start typing the search text at
            // once.
            findEditBox.Focus();
        }

        /// <summary>
        /// Raises the <see cref="Form.OnKeyUp"/> event.
        /// </summary>
        /// <param name="e">An <see cref="KeyEventArgs"/> that contains the event data.</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // KeyPreview is enabled in InitializeComponent, so Escape closes the form even while a
            // child control has focus.
            if (e.KeyCode == Keys.Escape)
                Close();
        }

        #endregion

        /// <summary>
        /// Updates find and replace options
        /// </summary>
        private void UpdateFindReplaceOptions()
        {
            // Every action button calls this before searching, so the editor always works with
            // what is currently on screen rather than the values from construction.
            findOptions.FindText = findEditBox.Text;
            findOptions.ReplaceText = replaceEditBox.Text;
            findOptions.MatchCase = matchCaseCheckBox.Checked;
            findOptions.MatchWholeWord = matchWholeWordCheckBox.Checked;
            findOptions.SearchUp = searchUpCheckBox.Checked;
        }

        /// <summary>
        /// Updates enabled state for all buttons depending on find text length
        /// </summary>
        private void UpdateButtonState()
        {
            // An empty find box (length 0) disables all four action buttons; the Close button is
            // left as it is.
            btnFindNext.Enabled = findEditBox.Text.Length > 0;
            replaceButton.Enabled = btnFindNext.Enabled;
            replaceAllButton.Enabled = btnFindNext.Enabled;
            markAllButton.Enabled = btnFindNext.Enabled;
        }

        /// <summary>
        /// Event called when text in find editbox is changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindEditBox_TextChanged(object sender, EventArgs e)
        {
            // Keeps the buttons in step with every edit, including clearing the box.
            UpdateButtonState();
        }

        /// <summary>
        /// Event called when marking all strings of search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MarkAllButton_Click(object sender, EventArgs e)
        {
            UpdateFindReplaceOptions();

            FindReplaceResultSet results;
            try
            {
                // Highlights every match in the view rather than moving the selection.
                results = syntaxEditor.SelectedView.FindReplace.MarkAll(findOptions);
            }
            catch (Exception ex)
            {
                // Any failure from the editor is shown to the user, and the method returns so the
                // unassigned results is never read.
                MetroMessage.Exception(ex);
                return;
            }

            // Only the no-match case is reported; a successful mark-all shows no message.
            if (results.Count == 0)
                MetroMessage.Warning(FindReplaceMessages.TextNotFound,MessageBoxButtons.OK);
        }

        /// <summary>
        /// Event called when replacing a string of search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReplaceButton_Click(object sender, EventArgs e)
        {
            UpdateFindReplaceOptions();

            FindReplaceResultSet results;
            try
            {
                // Replaces the current match and moves on, returning what was found next.
                results = syntaxEditor.SelectedView.FindReplace.Replace(findOptions);
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(ex);
                return;
            }

            // Check for a zero-result condition
            if (results.Count == 0)
            {
                // An empty result after a replace that ran past the document end means the search
                // wrapped back to where it began; any other empty result means nothing matched.
                if (results.PastDocumentEnd && results.ReplaceOccurred)
                    MetroMessage.Warning(FindReplaceMessages.StartingPointReached,MessageBoxButtons.OK);
                else
                    MetroMessage.Warning(FindReplaceMessages.TextNotFound,MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Event called when replacing all strings of search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReplaceAllButton_Click(object sender, EventArgs e)
        {
            UpdateFindReplaceOptions();

            FindReplaceResultSet results;
            try
            {
                // Replaces every match in one call; results.Count is the number of replacements
                // made.
                results = syntaxEditor.SelectedView.FindReplace.ReplaceAll(findOptions);
            }
            catch (Exception ex)
            {
                // Reports the failure and stops before results is used.
                MetroMessage.Exception(ex);
                return;
            }

            // Check for a zero-result condition
            if (results.Count == 0)
                MetroMessage.Warning(FindReplaceMessages.TextNotFound, MessageBoxButtons.OK);
            else
                MetroMessage.Info(results.Count + FindReplaceMessages.ReplacedCount);
        }

        /// <summary>
        /// Event called when finding a string and making it selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FindButton_Click(object sender, EventArgs e)
        {
            UpdateFindReplaceOptions();

            FindReplaceResultSet results;
            try
            {
                // Selects the next match in the direction chosen by SearchUp.
                results = syntaxEditor.SelectedView.FindReplace.Find(findOptions);
            }
            catch (Exception ex)
            {
                // Reports the failure and stops before results is used.
                MetroMessage.Exception(ex);
                return;
            }

            // Check for a zero-result condition
            if (results.PastSearchStartOffset)
                MetroMessage.Warning(FindReplaceMessages.StartingPointReached,MessageBoxButtons.OK);
            else
            if (results.Count == 0)
                MetroMessage.Warning(FindReplaceMessages.TextNotFound, MessageBoxButtons.OK);
        }

        /// <summary>
        /// The button's DialogResult is Cancel, so the form also closes with that result when it is
        /// shown modally.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Gets and sets <see cref="ActiproSoftware.SyntaxEditor.SyntaxEditor"/> instance in which find and replace is performed
        /// </summary>
        public SyntaxEditor SyntaxEditor
        {
            get { return syntaxEditor; }
            // A null value is ignored, so the form keeps its previous editor and the handlers
            // never dereference null.
            set { if (value != null) syntaxEditor = value; }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the FindReplaceForm and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><see cref="Form.Dispose()"/> if true, this method releases all resources held by any managed objects that this FindReplaceForm references. This method invokes the <see cref="Control.Dispose()"/> method of each referenced object.</param>
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setups controls appearance and event handlers on initialization
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnFindNext = new System.Windows.Forms.Button();
            this.replaceButton = new System.Windows.Forms.Button();
            this.replaceAllButton = new System.Windows.Forms.Button();
            this.markAllButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.replaceEditBox = new Janus.Windows.GridEX.EditControls.EditBox();
            this.findEditBox = new Janus.Windows.GridEX.EditControls.EditBox();
            this.matchCaseCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.matchWholeWordCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.searchUpCheckBox = new Janus.Windows.EditControls.UICheckBox();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.usrBottomBar.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 217);
            this.usrBottomBar.Size = new System.Drawing.Size(463, 41);
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 6;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnFindNext, 0, 0);
            this.tlpButtons.Controls.Add(this.replaceButton, 1, 0);
            this.tlpButtons.Controls.Add(this.replaceAllButton, 2, 0);
            this.tlpButtons.Controls.Add(this.markAllButton, 3, 0);
            this.tlpButtons.Controls.Add(this.closeButton, 5, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(10, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpButtons.Size = new System.Drawing.Size(443, 31);
            this.tlpButtons.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label1.Location = new System.Drawing.Point(13, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "Find:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.label2.Location = new System.Drawing.Point(13, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 28);
            this.label2.TabIndex = 2;
            this.label2.Text = "Replace:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnFindNext
            // 
            this.btnFindNext.BackColor = System.Drawing.Color.White;
            this.btnFindNext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnFindNext.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnFindNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnFindNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnFindNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFindNext.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnFindNext.Location = new System.Drawing.Point(3, 3);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(75, 25);
            this.btnFindNext.TabIndex = 7;
            this.btnFindNext.Text = "Find next";
            this.btnFindNext.UseVisualStyleBackColor = false;
            this.btnFindNext.Click += new System.EventHandler(this.FindButton_Click);
            // 
            // replaceButton
            // 
            this.replaceButton.BackColor = System.Drawing.Color.White;
            this.replaceButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.replaceButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.replaceButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.replaceButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.replaceButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.replaceButton.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.replaceButton.Location = new System.Drawing.Point(84, 3);
            this.replaceButton.Name = "replaceButton";
            this.replaceButton.Size = new System.Drawing.Size(75, 25);
            this.replaceButton.TabIndex = 8;
            this.replaceButton.Text = "Replace";
            this.replaceButton.UseVisualStyleBackColor = false;
            this.replaceButton.Click += new System.EventHandler(this.ReplaceButton_Click);
            // 
            // replaceAllButton
            // 
            this.replaceAllButton.BackColor = System.Drawing.Color.White;
            this.replaceAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.replaceAllButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.replaceAllButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.replaceAllButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.replaceAllButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.replaceAllButton.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.replaceAllButton.Location = new System.Drawing.Point(165, 3);
            this.replaceAllButton.Name = "replaceAllButton";
            this.replaceAllButton.Size = new System.Drawing.Size(75, 25);
            this.replaceAllButton.TabIndex = 9;
            this.replaceAllButton.Text = "Replace all";
            this.replaceAllButton.UseVisualStyleBackColor = false;
            this.replaceAllButton.Click += new System.EventHandler(this.ReplaceAllButton_Click);
            // 
            // markAllButton
            // 
            this.markAllButton.BackColor = System.Drawing.Color.White;
            this.markAllButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.markAllButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.markAllButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.markAllButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.markAllButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.markAllButton.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.markAllButton.Location = new System.Drawing.Point(246, 3);
            this.markAllButton.Name = "markAllButton";
            this.markAllButton.Size = new System.Drawing.Size(75, 25);
            this.markAllButton.TabIndex = 10;
            this.markAllButton.Text = "Mark all";
            this.markAllButton.UseVisualStyleBackColor = false;
            this.markAllButton.Click += new System.EventHandler(this.MarkAllButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.White;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.closeButton.Location = new System.Drawing.Point(365, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 25);
            this.closeButton.TabIndex = 11;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // replaceEditBox
            // 
            this.replaceEditBox.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.replaceEditBox.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.replaceEditBox.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.replaceEditBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.replaceEditBox.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.replaceEditBox.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.replaceEditBox.Location = new System.Drawing.Point(69, 41);
            this.replaceEditBox.Name = "replaceEditBox";
            this.replaceEditBox.Size = new System.Drawing.Size(381, 22);
            this.replaceEditBox.TabIndex = 3;
            // 
            // findEditBox
            // 
            this.findEditBox.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.findEditBox.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.findEditBox.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.findEditBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.findEditBox.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.findEditBox.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.findEditBox.Location = new System.Drawing.Point(69, 13);
            this.findEditBox.Name = "findEditBox";
            this.findEditBox.Size = new System.Drawing.Size(381, 22);
            this.findEditBox.TabIndex = 1;
            this.findEditBox.TextChanged += new System.EventHandler(this.FindEditBox_TextChanged);
            // 
            // matchCaseCheckBox
            // 
            this.matchCaseCheckBox.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.matchCaseCheckBox, 2);
            this.matchCaseCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matchCaseCheckBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.matchCaseCheckBox.Location = new System.Drawing.Point(23, 79);
            this.matchCaseCheckBox.Margin = new System.Windows.Forms.Padding(13, 13, 3, 3);
            this.matchCaseCheckBox.Name = "matchCaseCheckBox";
            this.matchCaseCheckBox.ShowFocusRectangle = false;
            this.matchCaseCheckBox.Size = new System.Drawing.Size(427, 19);
            this.matchCaseCheckBox.TabIndex = 4;
            this.matchCaseCheckBox.Text = "Match case";
            this.matchCaseCheckBox.UseThemes = false;
            this.matchCaseCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // matchWholeWordCheckBox
            // 
            this.matchWholeWordCheckBox.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.matchWholeWordCheckBox, 2);
            this.matchWholeWordCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.matchWholeWordCheckBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.matchWholeWordCheckBox.Location = new System.Drawing.Point(23, 104);
            this.matchWholeWordCheckBox.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.matchWholeWordCheckBox.Name = "matchWholeWordCheckBox";
            this.matchWholeWordCheckBox.ShowFocusRectangle = false;
            this.matchWholeWordCheckBox.Size = new System.Drawing.Size(427, 19);
            this.matchWholeWordCheckBox.TabIndex = 5;
            this.matchWholeWordCheckBox.Text = "Match whole word";
            this.matchWholeWordCheckBox.UseThemes = false;
            this.matchWholeWordCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // searchUpCheckBox
            // 
            this.searchUpCheckBox.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.searchUpCheckBox, 2);
            this.searchUpCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchUpCheckBox.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.searchUpCheckBox.Location = new System.Drawing.Point(23, 129);
            this.searchUpCheckBox.Margin = new System.Windows.Forms.Padding(13, 3, 3, 3);
            this.searchUpCheckBox.Name = "searchUpCheckBox";
            this.searchUpCheckBox.ShowFocusRectangle = false;
            this.searchUpCheckBox.Size = new System.Drawing.Size(427, 19);
            this.searchUpCheckBox.TabIndex = 6;
            this.searchUpCheckBox.Text = "Search up";
            this.searchUpCheckBox.UseThemes = false;
            this.searchUpCheckBox.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.findEditBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.replaceEditBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.searchUpCheckBox, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.matchWholeWordCheckBox, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.matchCaseCheckBox, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(1, 48);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel2.RowCount = 6;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(463, 169);
            this.tableLayoutPanel2.TabIndex = 12;
            // 
            // FindReplaceForm
            // 
            this.AcceptButton = this.btnFindNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(465, 259);
            this.Controls.Add(this.tableLayoutPanel2);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindReplaceForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Replace";
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label label1;
        private Label label2;
        /// <summary>
        /// Set as AcceptButton, so pressing Enter anywhere in the form runs Find.
        /// </summary>
        private Button btnFindNext;
        private Button replaceButton;
        private Button replaceAllButton;
        private Button markAllButton;
        /// <summary>
        /// Closing also happens through Escape in OnKeyUp.
        /// </summary>
        private Button closeButton;
        private Janus.Windows.GridEX.EditControls.EditBox replaceEditBox;
        private Janus.Windows.GridEX.EditControls.EditBox findEditBox;
        private UICheckBox matchCaseCheckBox;
        private UICheckBox matchWholeWordCheckBox;
        private UICheckBox searchUpCheckBox;
        /// <summary>
        /// Sits inside the bottom bar; its fifth column takes the spare width and pushes Close to
        /// the right edge.
        /// </summary>
        private TableLayoutPanel tlpButtons;
        private IContainer components;
        /// <summary>
        /// Holds the labels, edit boxes and check boxes; its last row takes the leftover height.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel2;
    }
}
