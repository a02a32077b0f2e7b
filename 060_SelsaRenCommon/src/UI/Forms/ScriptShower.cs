/*
 * Hosts an SQL script editor dialog that either opens a file or shows a given string, then lets
 * the user edit, save, syntax-check and execute the script against the database held by an
 * IEditorConnection. The static ShowFile and ShowString helpers build the form, copy MvoCheck onto
 * it and show it modally; ShowFile also reports back whether a script was executed. Execute and
 * syntax-check both connect through m_editorConnection.Database, run the script, close the
 * connection and write server messages into the read-only rtbMessages pane through AppendResult,
 * with error lines colored by m_errorColor. Status-bar labels, the line counter and undo/redo
 * buttons are kept in step with the editor through its change events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Properties;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Properties;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;
using PopupMenuShowingEventArgs = DevExpress.XtraRichEdit.PopupMenuShowingEventArgs;

namespace SelsaRen.Common.UI.Forms
{
    public partial class ScriptShower : RibbonForm
    {
        /// <summary>
        /// Passed to ConnectToDatabase and InitializeDatabase on every connect or status refresh;
        /// the constructor runs before an object initializer can assign it, so the constructor's
        /// own UpdateStatus call always sees the default true.
        /// </summary>
        public bool MvoCheck { get; set; } = true;

        /// <summary>
        /// The line-number text box captured by OnCurrentLineEnter; it stays null until that box is
        /// first entered or clicked, and UpdateCurrentLine uses it to move the caret to the end
        /// after each update.
        /// </summary>
        private TextEdit m_currentLineEditor;

        /// <summary>
        /// Color for error lines in the messages pane; SetupMessagesGui replaces this default with
        /// a softer red on dark skins.
        /// </summary>
        private Color m_errorColor = Color.Red;
        private DXMenuItem m_messagesClear;
        private DXMenuItem m_messagesCopy;

        /// <summary>
        /// Set by OnLineNumberKeyDown and read by OnLineNumberKeyPress, which fires after it for
        /// the same key, so the pair can suppress non-digit characters.
        /// </summary>
        private bool m_nonNumberEntered;

        private IEditorConnection m_editorConnection;

        public ScriptShower(string content = null,
            string defaultDir = null,
            bool showFile = false,
            string caption = null,
            bool checkSyntax = true,
            bool enableExecute = true,
            IBaseDatabaseInfo databaseInfo = null,
            Encoding fileEncoding = null,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.MySql,
            IEditorConnection connection = null)
        {
            // InitializeComponent must run first because every following step touches
            // designer-created controls.
            InitializeComponent();
            Theming.EnableTextEditContextMenuTheme(this);

            SetIcons();

            m_editorConnection = connection;
            // Without a supplied connection a SQLEditorConnection is built from databaseInfo; the
            // as-cast yields null when databaseInfo is not an IDatabaseInfo.
            if (m_editorConnection == null)
            {
                m_editorConnection = new SQLEditorConnection((databaseInfo as IDatabaseInfo));
            }

            // Initializes the database and shows or hides the server, database and user labels
            // plus the Execute and Check syntax buttons according to whether a database is
            // available.
            UpdateStatus();
            
            sqlEditor.SyntaxHighlightLanguage = language;

            if (showFile)
            {
                // A missing file ends the constructor here, before the caption, ribbon state and
                // dock panels are set, leaving sqlEditor.File at the designer's null; ShowFile
                // checks that null and does not show the dialog.
                if (!string.IsNullOrEmpty(content) && !File.Exists(content))
                {
                    MetroMessage.Warning(this, "File '" + content + "' doesn't exist", MessageBoxButtons.OK);
                    return;
                }

                sqlEditor.OpenFile(content, defaultDir, fileEncoding);
                Text = content;
            }
            else
            {
                // String mode clears File so that saving falls through to Save As and closing
                // never prompts about unsaved changes.
                Text = "Untitled";
                sqlEditor.File = null;
                sqlEditor.Text = content;
            }

            // A non-empty caption wins over both the file path and the Untitled title set above.
            if (!string.IsNullOrEmpty(caption))
            {
                Text = caption;
            }

            btnExecute.Enabled = enableExecute;
            pgSQL.Text = m_editorConnection.ConnectionType;
            // The SQL group is visible only when both checkSyntax and enableExecute are true; its
            // caption comes from the connection's ConnectionType.
            pgSQL.Visible = checkSyntax & enableExecute;
            dpFind.UpdateHighDpi();
            dpReplace.UpdateHighDpi();
            findReplaceContainer.UpdateHighDpi();
        }

        /// <summary>
        /// Set true at the end of every execute run, whether the script succeeded or failed;
        /// ShowFile hands it back through its ref parameter.
        /// </summary>
        public bool IsScriptExecuted { get; set; }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            // Pass-through to the editor so callers can lock the script without reaching the inner
            // control.
            get { return sqlEditor.ReadOnly; }
            set { sqlEditor.ReadOnly = value; }
        }

        public string ScriptText
        {
            get { return sqlEditor.Text; }
            set { sqlEditor.Text = value; }
        }

        public static void ShowFile(IWin32Window parentWindow,
            string file,
            string defaultDir = null,
            string caption = null,
            bool checkSyntax = true,
            bool enableExecute = true,
            IBaseDatabaseInfo databaseInfo = null,
            Encoding fileEncoding = null,
            bool mvoCheck = true,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.MsSql,
            IEditorConnection connection = null)
        {
            bool isScriptExecuted = false;
            // Convenience overload: delegates to the ref overload and discards the executed flag.
            // Its default language is MsSql, while the constructor's own default is MySql.
            ShowFile(parentWindow, file, defaultDir, ref isScriptExecuted, caption, checkSyntax, enableExecute,
                databaseInfo, fileEncoding, mvoCheck,language,connection);
        }

        public static void ShowFile(IWin32Window parentWindow, string file, string defaultDir, ref bool isScriptExecuted, string caption = null,
            bool checkSyntax = true,
            bool enableExecute = true,
            IBaseDatabaseInfo databaseInfo = null,
            Encoding fileEncoding = null, bool mvoCheck = true,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.MsSql, IEditorConnection connection = null)
        {
            // Opens the file in file mode; MvoCheck is assigned only after the constructor has
            // finished.
            var scriptShower = new ScriptShower(file, defaultDir, true, caption, checkSyntax, enableExecute, databaseInfo,
                fileEncoding, language, connection)
            {
                MvoCheck = mvoCheck
            };

            // A null File means the constructor stopped early on a missing file, so there is
            // nothing to show and isScriptExecuted keeps the caller's value.
            if (scriptShower.sqlEditor.File == null)
            {
                return;
            }

            scriptShower.ShowDialog(parentWindow);
            // Read after ShowDialog returns, so it reflects any execution made while the dialog
            // was open.
            isScriptExecuted = scriptShower.IsScriptExecuted;
        }

        public static void ShowString(IWin32Window parentWindow,
            string text,
            string defaultDir = null,
            string caption = null,
            bool checkSyntax = true,
            bool enableExecute = true,
            IBaseDatabaseInfo databaseInfo = null,
            Encoding fileEncoding = null,
            bool mvoCheck = true,
            IEditorConnection connection = null,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.MsSql)
        {
            // String mode: text becomes the editor content directly and no file is attached.
            var scriptShower = new ScriptShower(text, defaultDir, false, caption, checkSyntax, enableExecute, databaseInfo,
                fileEncoding, language, connection)
            {
                MvoCheck = mvoCheck
            };

            scriptShower.ShowDialog(parentWindow);
        }

        /// <summary>
        /// Closing ends with DialogResult OK unless the user answers No to the save prompt, which
        /// yields Cancel. Only a modified editor backed by a file prompts; Yes saves and keeps the
        /// form open if saving fails, Cancel keeps the form open, and any other answer closes
        /// without saving.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            DialogResult = DialogResult.OK;
            if (sqlEditor.Modified && !string.IsNullOrEmpty(sqlEditor.File))
            {
                var dialogResult = MetroMessage.Question(this, GuiStrings.FileChangedSave, MessageBoxButtons.YesNoCancel);
                switch (dialogResult)
                {
                    case DialogResult.Yes:
                        e.Cancel = !HandleSave();
                        return;

                    case DialogResult.No:
                        DialogResult = DialogResult.Cancel;
                        return;

                    case DialogResult.Cancel:
                        break;

                    default:
                        return;
                }
                // Reached only from the Cancel branch, because every other branch returns first.
                e.Cancel = true;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Edit handlers are attached here rather than in the designer;
            // AssignTxtCurrentLineEvents removes each one before adding it, so repeated calls
            // never double-subscribe.
            AssignTxtCurrentLineEvents();
            SetupMessagesGui();

            // The context menu is switched on only after load, and the toggle buttons' initial
            // Down states (both true in the designer) are pushed into the editor here.
            sqlEditor.EnableContextMenu = true;
            sqlEditor.LineNumbers = btnLineNumbers.Down;
            sqlEditor.WordWrap = btnWordWrap.Down;
            UpdateCurrentLine();
            FixStatusBarMargin(3);
        }

        /// <summary>
        /// Adds one message to the messages pane and colors every paragraph it produced. Calls from
        /// another thread are marshaled to the UI thread with a blocking Invoke. Example: "Msg
        /// 1\nLine 2" splits into two pieces, lineCount is 1, so the last two paragraphs are
        /// colored; Environment.NewLine trims to an empty string, colors only the current last
        /// paragraph and then appends a newline, leaving a blank separator line.
        /// </summary>
        private void AppendResult(string text, bool isError = false)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string, bool>(AppendResult), new object[] { text, isError });
                return;
            }

            text = text.Trim();

            // Counts the '\n' characters: a text with no newline gives 0, so only the last
            // paragraph is recolored.
            int lineCount = text.Split('\n').Length - 1;

            rtbMessages.Document.BeginUpdate();
            rtbMessages.Document.AppendText(text);

            int lastParaIndex = rtbMessages.Document.Paragraphs.Count - 1;
            // Recoloring walks back from the last paragraph because AppendText joins the text onto
            // the paragraph left empty by the previous call's trailing newline.
            for (int i = lastParaIndex - lineCount; i <= lastParaIndex; ++i)
            {
                var paraRange = rtbMessages.Document.Paragraphs[i].Range;
                var characterProperties = rtbMessages.Document.BeginUpdateCharacters(paraRange);
                if (isError)
                {
                    characterProperties.ForeColor = m_errorColor;
                }
                else
                {
                    // Non-error text is reset explicitly to the default color so it does not
                    // inherit a previous error color.
                    characterProperties.ForeColor = rtbMessages.Document.DefaultCharacterProperties.ForeColor;
                }

                rtbMessages.Document.EndUpdateCharacters(characterProperties);
            }

            rtbMessages.Document.AppendText(Environment.NewLine);
            rtbMessages.Document.EndUpdate();

            // Moving the caret to the end and scrolling keeps the newest message in view.
            rtbMessages.Document.CaretPosition = rtbMessages.Document.Range.End;
            rtbMessages.ScrollToCaret();
        }

        /// <summary>
        /// Writes each result in order, coloring a message as an error when its text equals any
        /// collected error message; matching is by exact string, so identical lines are colored the
        /// same. Every element of results must be a string, because the foreach casts each one.
        /// </summary>
        private void AppendResults(System.Collections.ArrayList results, System.Collections.Generic.List<string> errorResults)
        {
            foreach (string message in results)
            {
                if (errorResults != null && errorResults.Contains(message))
                {
                    AppendResult(message, isError: true);
                }
                else
                {
                    AppendResult(message);
                }
            }
        }

        private void AssignTxtCurrentLineEvents()
        {
            txtCurrentLine.Edit.KeyDown -= OnLineNumberKeyDown;
            txtCurrentLine.Edit.KeyDown += OnLineNumberKeyDown;
            txtCurrentLine.Edit.KeyPress -= OnLineNumberKeyPress;
            txtCurrentLine.Edit.KeyPress += OnLineNumberKeyPress;
            txtCurrentLine.Edit.EditValueChanging -= EditOnEditValueChanging;
            txtCurrentLine.Edit.EditValueChanging += EditOnEditValueChanging;
            txtCurrentLine.Edit.Enter -= OnCurrentLineEnter;
            txtCurrentLine.Edit.Enter += OnCurrentLineEnter;
            txtCurrentLine.Edit.Click -= OnCurrentLineEnter;
            txtCurrentLine.Edit.Click += OnCurrentLineEnter;
        }

        /// <summary>
        /// Copies the text of every error-flagged, non-empty server message from db into
        /// errorMessages; repeated calls on the same db can add the same text again, which
        /// AppendResults tolerates because it only tests membership.
        /// </summary>
        private void CollectErrors(BaseDatabase db, System.Collections.Generic.List<string> errorMessages)
        {
            foreach (ServerMessageBase currentMessage in db.SQLServerMessages)
            {
                if (currentMessage.IsError && !string.IsNullOrEmpty(currentMessage.Message))
                {
                    errorMessages.Add(currentMessage.Message);
                }
            }
        }

        /// <summary>
        /// Suppresses the ribbon's right-click customization menu.
        /// </summary>
        private void DisableRibbonMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Jumps the editor to the typed line while the value is still changing, so navigation
        /// happens on every keystroke without Enter; empty or non-numeric text is ignored and the
        /// change itself is never cancelled.
        /// </summary>
        private void EditOnEditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs changingEventArgs)
        {
            var text = changingEventArgs.NewValue as string;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            int lineNumber;
            if(int.TryParse(text, out lineNumber))
            { 
                sqlEditor.GoToLine(lineNumber);
            }
        }

        /// <summary>
        /// Enables or disables every ribbon item at once; true locks the ribbon while a script runs
        /// and false unlocks it. Calls from other threads are queued to the UI thread with a
        /// non-blocking BeginInvoke.
        /// </summary>
        private void ExecuteGuiSetup(bool start)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(ExecuteGuiSetup), new object[] {start});
                return;
            }

            foreach (var item in rbnMain.Items)
            {
                var barItem = item as BarItem;
                barItem.Enabled = !start;
            }
        }

        /// <summary>
        /// Sizes the line box to fit the largest line number plus 6 pixels of padding.
        /// </summary>
        private void FixCurrentLineControlWidth()
        {
            var newWidth = GetTotalLinesTextSize();
            txtCurrentLine.Width = (int)newWidth.Width + 6;
        }

        /// <summary>
        /// Raises the top and bottom content margins of the status-bar skin elements of the active
        /// look and feel to at least margin; margins already larger are left as they are.
        /// </summary>
        private void FixStatusBarMargin(int margin)
        {
            var skin = RibbonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);
            var statusBarSkinElement = skin[RibbonSkins.SkinStatusBarBackground];
            if (statusBarSkinElement.ContentMargins.Bottom < margin)
            {
                statusBarSkinElement.ContentMargins.Bottom = margin;
            }

            if (statusBarSkinElement.ContentMargins.Top < margin)
            {
                statusBarSkinElement.ContentMargins.Top = margin;
            }

            var statusBarFormSkinElement = skin[RibbonSkins.SkinStatusBarFormBackground];
            if (statusBarFormSkinElement.ContentMargins.Bottom < margin)
            {
                statusBarFormSkinElement.ContentMargins.Bottom = margin;
            }

            if (statusBarFormSkinElement.ContentMargins.Top < margin)
            {
                statusBarFormSkinElement.ContentMargins.Top = margin;
            }
        }

        /// <summary>
        /// Measures a run of '8' characters as long as the digit count of LineCount in the line
        /// box's font. Example: 1234 lines gives "8888", 57 lines gives "88".
        /// </summary>
        private SizeF GetTotalLinesTextSize()
        {
            var lineLen = sqlEditor.LineCount.ToString().Length;
            var linesString = new string('8', lineLen);
            return ribbonStatusBar.CreateGraphics().MeasureString(linesString, txtCurrentLine.Font);
        }

        /// <summary>
        /// Saves in place when a file is attached and reports success; otherwise returns
        /// SaveFileAs's result, which OnClosing uses to decide whether to cancel closing.
        /// </summary>
        private bool HandleSave()
        {
            if (!string.IsNullOrEmpty(sqlEditor.File))
            {
                sqlEditor.SaveFile();
                return true;
            }

            return sqlEditor.SaveFileAs();
        }

        private void OnCheckSyntax(object sender, ItemClickEventArgs e)
        {
            // With no database a connect attempt is made and the status refreshed on success, but
            // the warning is shown and this click ends either way, so the check runs only on a
            // later click once Database is set.
            if (m_editorConnection.Database == null)
            {
                if (m_editorConnection.ConnectToDatabase(MvoCheck))
                {
                    UpdateStatus();
                }

                MetroMessage.Warning(this, "Missing connection to database", MessageBoxButtons.OK);
                return;
            }

            SqlScriptCheckSyntax(sqlEditor.Text);
        }

        private void OnConnect(object sender, ItemClickEventArgs e)
        {
            if (m_editorConnection.ConnectToDatabase(MvoCheck))
            {
                UpdateStatus();
            }
        }

        private void OnCopy(object sender, ItemClickEventArgs e)
        {
            sqlEditor.Copy();
        }

        /// <summary>
        /// Wired to both Enter and Click so the whole line number is selected and can be overtyped;
        /// the sender is kept for UpdateCurrentLine.
        /// </summary>
        private void OnCurrentLineEnter(object sender, EventArgs e)
        {
            m_currentLineEditor = sender as TextEdit;

            if (m_currentLineEditor != null)
            {
                m_currentLineEditor.SelectAll();
            }
        }

        private void OnCut(object sender, ItemClickEventArgs e)
        {
            sqlEditor.Cut();
        }

        /// <summary>
        /// Same connect-then-warn guard as OnCheckSyntax. When a database exists, the ribbon is
        /// locked, the messages pane opened and a start line written before the worker thread
        /// starts.
        /// </summary>
        private void OnExecute(object sender, ItemClickEventArgs e)
        {
            if (m_editorConnection.Database == null)
            {
                if (m_editorConnection.ConnectToDatabase(MvoCheck))
                {
                    UpdateStatus();
                }

                MetroMessage.Warning(this, "Missing connection to database", MessageBoxButtons.OK);
                return;
            }

            ExecuteGuiSetup(start: true);
            dpMessages.Show();
            AppendResult("Executing script...", false);

            // The thread is a background thread, so it does not keep the process alive on exit.
            var thread = new System.Threading.Thread(() => SqlScriptExecute())
            {
                IsBackground = true
            };
            // Gives the worker the same apartment state as the calling UI thread.
            thread.SetApartmentState(System.Threading.Thread.CurrentThread.GetApartmentState());
            thread.Start();
        }

        private void OnFind(object sender, ItemClickEventArgs e)
        {
            // A Hidden panel is first returned to auto-hide so Show has a docked slot to slide out
            // from; Messages and Replace follow the same pattern.
            if (dpFind.Visibility == DockVisibility.Hidden)
            {
                dpFind.Visibility = DockVisibility.AutoHide;
            }

            dpFind.Show();
        }

        private void OnLineNumberKeyDown(object sender, KeyEventArgs e)
        {
            m_nonNumberEntered = false;
            // Any key outside the top-row and numeric-keypad digit ranges is flagged, except
            // Backspace so the user can delete digits.
            if ((e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9) && (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9))
            {
                if (e.KeyCode != Keys.Back)
                {
                    m_nonNumberEntered = true;
                }
            }
        }

        private void OnLineNumberKeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_nonNumberEntered)
            {
                // Marking the press handled stops the flagged character from reaching the text
                // box.
                e.Handled = true;
            }
        }

        private void OnLineNumbers(object sender, ItemClickEventArgs e)
        {
            sqlEditor.LineNumbers = btnLineNumbers.Down;
        }

        private void OnMessages(object sender, ItemClickEventArgs e)
        {
            if (dpMessages.Visibility == DockVisibility.Hidden)
            {
                dpMessages.Visibility = DockVisibility.AutoHide;
            }

            dpMessages.Show();
        }

        private void OnMessagesClear(object sender, EventArgs e)
        {
            // Deletes the whole document range, emptying the pane.
            rtbMessages.Document.Delete(rtbMessages.Document.Range);
        }

        private void OnMessagesCopy(object sender, EventArgs e)
        {
            rtbMessages.Copy();
        }

        private void OnMessagesPopupMenuShowing(object sender, PopupMenuShowingEventArgs popupMenuShowingEventArgs)
        {
            // Replaces the rich edit control's built-in menu with just Clear all and Copy.
            popupMenuShowingEventArgs.Menu.Items.Clear();

            // Clear all is enabled only when the pane has text and Copy only when something is
            // selected.
            m_messagesClear.Enabled = rtbMessages.Text.Length > 0;
            popupMenuShowingEventArgs.Menu.Items.Add(m_messagesClear);

            m_messagesCopy.Enabled = rtbMessages.Document.Selection.Length > 0;
            popupMenuShowingEventArgs.Menu.Items.Add(m_messagesCopy);
        }

        private void OnPaste(object sender, ItemClickEventArgs e)
        {
            sqlEditor.Paste();
        }

        private void OnRedo(object sender, ItemClickEventArgs e)
        {
            sqlEditor.Redo();
        }

        private void OnReplace(object sender, ItemClickEventArgs e)
        {
            if (dpReplace.Visibility == DockVisibility.Hidden)
            {
                dpReplace.Visibility = DockVisibility.AutoHide;
            }

            dpReplace.Show();
        }

        private void OnSave(object sender, ItemClickEventArgs e)
        {
            HandleSave();
        }

        private void OnSaveAs(object sender, ItemClickEventArgs e)
        {
            sqlEditor.SaveFileAs();
        }

        /// <summary>
        /// Any edit removes the error markers left by a previous syntax check, since their line
        /// numbers may no longer match.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            sqlEditor.ClearRedIndicators();
        }

        private void OnUndo(object sender, ItemClickEventArgs e)
        {
            sqlEditor.Undo();
        }

        private void OnWordWrap(object sender, ItemClickEventArgs e)
        {
            sqlEditor.WordWrap = btnWordWrap.Down;
        }

        private void ScriptShower_HelpRequested(object sender, HelpEventArgs hlpevent)
        {

        }

        /// <summary>
        /// KeyPreview is on, so Escape closes the form from any focused control and still passes
        /// through OnClosing's save prompt.
        /// </summary>
        private void ScriptShower_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        private void SetIcons()
        {
            btnCut.Glyph = Icons.Cut.Ribbon();
            btnCopy.Glyph = Icons.Copy.Ribbon();
            btnWordWrap.Glyph = Icons.WordWrap.Ribbon();
            lblDatabase.Glyph = Icons.Database.Status();
            btnSave.Glyph = Icons.Save.Ribbon();
            btnSaveAs.Glyph = Icons.SaveAs.Ribbon();
            btnFind.Glyph = Icons.Find.Ribbon();
            lblMachineName.Glyph = Icons.Server.Status();
            btnCancelExecution.Glyph = Icons.Stop.Ribbon();
            btnUndo.Glyph = Icons.Undo.Ribbon();
            btnRedo.Glyph = Icons.Redo.Large(BackColorType.Control);
            btnCheckSyntax.Glyph = Icons.SyntaxCheck.Ribbon();
            btnPaste.Glyph = Icons.Paste.Ribbon();
            btnGoTo.Glyph = Icons.GoToLine.Ribbon();
            btnReplace.Glyph = Icons.Replace.Ribbon();
            btnLineNumbers.Glyph = Icons.Numbers.Ribbon();
            lblUser.Glyph = Icons.User.Status();
            btnExecute.Glyph = Icons.Run.Ribbon();
            btnMessages.Glyph = Icons.Messages.Ribbon();
            btnConnect.Glyph = Icons.DatabaseConnect.Ribbon();
        }

        /// <summary>
        /// Chooses message colors from the brightness of the skin's window color: below 0.6 counts
        /// as dark and gets light gray text with a muted red, otherwise black text with pure red.
        /// It also sets the pane font and background and builds the custom context menu items.
        /// </summary>
        private void SetupMessagesGui()
        {
            var color = CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel).TranslateColor(SystemColors.Window);

            //dark theme scenario
            if (color.GetBrightness() < 0.6)
            {
                rtbMessages.Document.DefaultCharacterProperties.ForeColor = Color.Gainsboro;
                m_errorColor = Color.FromArgb(0xFF, 0xCB, 0x41, 0x41);
            }
            else
            {
                rtbMessages.Document.DefaultCharacterProperties.ForeColor = Color.Black;
                m_errorColor = Color.Red;
            }

            rtbMessages.Document.DefaultCharacterProperties.FontName = "Consolas";
            rtbMessages.Document.DefaultCharacterProperties.FontSize = 8;
            rtbMessages.Document.DefaultCharacterProperties.BackColor = color;
            rtbMessages.Document.DefaultParagraphProperties.BackColor = color;
            rtbMessages.BackColor = color;
            rtbMessages.ActiveView.BackColor = color;

            m_messagesClear = new DXMenuItem("Clear all", OnMessagesClear, Icons.Clear.Small(BackColorType.Control));
            m_messagesCopy = new DXMenuItem("Copy", OnMessagesCopy, Icons.Copy.Small(BackColorType.Control));

            m_messagesCopy.Shortcut = Shortcut.CtrlC;
            m_messagesCopy.BeginGroup = true;
            rtbMessages.PopupMenuShowing += OnMessagesPopupMenuShowing;
        }

        /// <summary>
        /// Connects, compiles without running, captures the server messages and closes again. An
        /// empty compile result means no errors; otherwise each server message gets a red marker on
        /// its line and is written to the pane, or the raw result is written as one error when
        /// there are no server messages. Any exception is shown in a message box.
        /// </summary>
        private void SqlScriptCheckSyntax(string sql)
        {
            try
            {
                m_editorConnection.Database.Connect();
                var str = m_editorConnection.Database.CompileScript(sql);
                var messages = m_editorConnection.Database.SQLServerMessages;
                m_editorConnection.Database.CloseConnection();
                if (string.IsNullOrEmpty(str))
                {
                    MetroMessage.Info(this, "No syntax errors detected");
                }
                else
                {
                    if (messages.Count > 0)
                    {
                        dpMessages.Show();
                        sqlEditor.ClearRedIndicators();
                        foreach (var serverMessage in messages)
                        {
                            sqlEditor.AddRedIndicator(serverMessage.ScriptLine - 1);
                            AppendResult(serverMessage.Message, serverMessage.IsError);
                        }
                    }
                    else
                    {
                        AppendResult("Script parsing results:\r\n" + str, true);
                    }
                }
            }
            catch (Exception exception)
            {
                MetroMessage.Exception(this, exception);
            }
        }

        /// <summary>
        /// Runs the script and reports the outcome in the messages pane. Called on the worker
        /// thread from OnExecute, it re-enters itself on the UI thread through a blocking Invoke,
        /// so the database work below runs on the UI thread.
        /// </summary>
        private void SqlScriptExecute()
        {
            if(InvokeRequired)
            {
                Invoke(new Action(SqlScriptExecute));
                return;
            }

            var results = new System.Collections.ArrayList();
            var errorResults = new System.Collections.Generic.List<string>();
            var exMessage = default(string);
            try
            {
                m_editorConnection.Database.Connect();
                // Errors are gathered before processing, after processing and again just before
                // output, so messages raised at connect time and during the script are all
                // included.
                CollectErrors(m_editorConnection.Database, errorResults);
                var scriptResults = m_editorConnection.Database.ProcessScript(sqlEditor.Text, string.Empty, false);
                CollectErrors(m_editorConnection.Database, errorResults);
                if (scriptResults != null)
                {
                    results.AddRange(scriptResults);
                }

                // A single-space entry trails the script output and prints as an empty line.
                results.Add(" ");

                CollectErrors(m_editorConnection.Database, errorResults);
                AppendResults(results, errorResults);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                exMessage = exception.Message;
            }
            finally
            {
                // Closing the connection and reporting always run, even after an exception; a
                // close failure is logged and does not stop the report.
                try
                {
                    try
                    {
                        m_editorConnection.Database.CloseConnection();
                    }
                    catch (Exception closeException)
                    {
                        Logger.Exception(closeException);
                    }

                    // Success requires both no collected server errors and no caught exception;
                    // with server errors alone the failure text carries an empty exception
                    // message.
                    if (errorResults.Count == 0 && string.IsNullOrEmpty(exMessage))
                    {
                        AppendResult("Script executed successfully", false);
                    }
                    else
                    {
                        AppendResult(string.Format("Script execution failed\r\n{0}", exMessage), true);
                    }

                    AppendResult(Environment.NewLine, false);

                    // Unlocks the ribbon and marks the script as executed, whatever the outcome;
                    // any exception from this reporting block is swallowed.
                    ExecuteGuiSetup(start: false);

                    IsScriptExecuted = true;
                }
                catch (Exception)
                {
                }
            }
        }

        private void TotalLinesCountChanged(object sender, EventArgs e)
        {
            TotalLinesCounterChanged();
        }

        private void TotalLinesCounterChanged()
        {
            FixCurrentLineControlWidth();
            // The caption follows the box, so 120 lines shows "/ 120" next to the current line
            // number.
            txtCurrentLine.Caption = " / " + sqlEditor.LineCount.ToString("0");
        }

        private void UndoRedoChanged(object sender, EventArgs e)
        {
            // Keeps the buttons in step with the editor's history so Undo and Redo are greyed out
            // when there is nothing to undo or redo.
            btnRedo.Enabled = sqlEditor.CanRedo;
            btnUndo.Enabled = sqlEditor.CanUndo;
        }
        
        /// <summary>
        /// Refreshes the connection and the status bar. With no database the connection labels and
        /// both SQL buttons are hidden; otherwise they are shown with the server name, the database
        /// name or "master" when that name is empty, and the user reported by the connection.
        /// </summary>
        private void UpdateStatus()
        {
            m_editorConnection.InitializeDatabase(MvoCheck);
            if (m_editorConnection.Database == null)
            {
                lblMachineName.Visibility = BarItemVisibility.Never;
                lblDatabase.Visibility = BarItemVisibility.Never;
                lblUser.Visibility = BarItemVisibility.Never;

                btnCheckSyntax.Visibility = BarItemVisibility.Never;
                btnExecute.Visibility = BarItemVisibility.Never;
                return;
            }

            btnCheckSyntax.Visibility = BarItemVisibility.Always;
            btnExecute.Visibility = BarItemVisibility.Always;

            lblMachineName.Visibility = BarItemVisibility.Always;
            lblDatabase.Visibility = BarItemVisibility.Always;
            lblUser.Visibility = BarItemVisibility.Always;

            lblMachineName.Caption = m_editorConnection.Database.DatabaseInfo.ServerName;
            lblDatabase.Caption =
                string.IsNullOrEmpty(m_editorConnection.Database.DatabaseInfo.DatabaseName) ? "master" 
                : m_editorConnection.Database.DatabaseInfo.DatabaseName;
            lblUser.Caption = m_editorConnection.GetUser();
        }

        private void sqlEditor_CurrentLineChanged(object sender, EventArgs e)
        {
            UpdateCurrentLine();
        }

        private void UpdateCurrentLine()
        {
            // SelectedLine is 0-based and the box shows 1-based numbers, so the first line shows
            // 1.
            txtCurrentLine.EditValue = sqlEditor.SelectedLine + 1;
            // Puts the caret after the number with nothing selected; any exception from the
            // captured editor is ignored.
            try
            {
                if (m_currentLineEditor != null)
                {
                    m_currentLineEditor.SelectionStart = m_currentLineEditor.Text.Length;
                    m_currentLineEditor.SelectionLength = 0;
                }
            }
            catch
            {
            }
        }
    }
}
