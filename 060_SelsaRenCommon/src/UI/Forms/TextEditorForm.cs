/*
 * Hosts a ribbon text editor that opens a file or string, saves it, and, when given a database
 * connection, can check the script's syntax or run it and print the results in a docked messages
 * pane. The static ShowFile and ShowString are the way in: the private constructor sets up icons,
 * status labels and the highlighting language, and OnLoad then wires the line-number box and the
 * messages pane. Execution disables every ribbon item, starts a worker thread that marshals back
 * to the UI thread, and writes its output through AppendResult. IsScriptExecuted is the value
 * ShowFile hands back once the modal dialog closes.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Properties;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;
using PopupMenuShowingEventArgs = DevExpress.XtraRichEdit.PopupMenuShowingEventArgs;
using DevExpress.XtraRichEdit.API.Native;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    public partial class TextEditorForm : RibbonForm
    {
        /// <summary>
        /// Color used for error lines in the messages pane; SetupMessagesGui replaces it with a
        /// shade that suits a light or dark background.
        /// </summary>
        private Color m_errorColor = Color.Red;
        /// <summary>
        /// The line-number editor most recently entered or clicked; UpdateCurrentLine uses it to
        /// put the caret after the number it writes.
        /// </summary>
        private TextEdit m_currentLineEditor;
        private BaseEditorConnection m_editorConnection;
        private DXMenuItem m_messagesClear;
        private DXMenuItem m_messagesCopy;
        /// <summary>
        /// Set by OnLineNumberKeyDown and read by OnLineNumberKeyPress for the same keystroke, so a
        /// key that is not a digit can be kept out of the box.
        /// </summary>
        private bool m_nonNumberEntered;

        /// <summary>
        /// Private, so instances come only from ShowFile or ShowString; a null connection means the
        /// editor works without a database.
        /// </summary>
        private TextEditorForm(BaseEditorConnection connection = null,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.Default)
        {
            InitializeComponent();

            Theming.EnableTextEditContextMenuTheme(this);

            SetIcons();

            // The find and replace panels and their tabbed container get scaled for the current
            // DPI before the form is shown.
            HighDpi.UpdateHighDpi(dpFind);
            HighDpi.UpdateHighDpi(dpReplace);
            HighDpi.UpdateHighDpi(findReplaceContainer);

            m_editorConnection = connection;
            // Runs before any language choice so the status labels and SQL group match the
            // connection from the start.
            UpdateStatus();
            if (language == SyntaxHighlightLanguage.Default)
            {
                // Default falls through to the connection's own language and, if there is no
                // connection, to Sql; a caller passing any other value keeps it.
                language = (SyntaxHighlightLanguage)(m_editorConnection?.DefaultHighlightingLanguage ?? SyntaxHighlightLanguage.Sql);
            }

            textEditor.SyntaxHighlightLanguage = language;
        }

        /// <summary>
        /// Whether script was executed or not
        /// </summary>
        public bool IsScriptExecuted { get; set; }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            // Passes straight through to the embedded editor, so the form holds no read-only state
            // of its own.
            get { return textEditor.ReadOnly; }
            set { textEditor.ReadOnly = value; }
        }

        public string ScriptText
        {
            get { return textEditor.Text; }
            set { textEditor.Text = value; }
        }

        /// <summary>
        /// A null or empty path skips the existence check and goes to the editor as is; only a
        /// non-empty path that does not exist gives a warning and false. The caption falls back to
        /// the path, so a caller passing none sees the file path as the window title.
        /// </summary>
        public bool OpenFile(string filepath, string caption = null, string defaultDir = null,
            Encoding fileEncoding = null)
        {
            if (!string.IsNullOrEmpty(filepath))
            {
                if (!System.IO.File.Exists(filepath))
                {
                    MetroMessage.Warning(this, $"File '{filepath}' doesn't exist", MessageBoxButtons.OK);
                    return false;
                }
            }

            textEditor.OpenFile(filepath, defaultDir, fileEncoding);
            Text = !string.IsNullOrEmpty(caption) ? caption : filepath;
            return true;
        }

        public void OpenString(string content, string caption = null)
        {
            // Clearing File makes the content count as unsaved-to-disk, so OnClosing will not
            // prompt for it and Save goes to Save As.
            Text = !string.IsNullOrEmpty(caption) ? caption : "Untitled";
            textEditor.File = null;
            textEditor.Text = content;
        }

        /// <summary>
        /// Returns false without showing anything if the file cannot be opened; otherwise blocks
        /// until the dialog closes and returns whether a script run happened, not the dialog
        /// result.
        /// </summary>
        public static bool ShowFile(IWin32Window parentWindow, string filepath,
            BaseEditorConnection connection = null, string caption = null, string defaultDir = null,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.Default, Encoding fileEncoding = null)
        {
            TextEditorForm viewer = new TextEditorForm(connection, language);
            if (!viewer.OpenFile(filepath, caption, defaultDir, fileEncoding))
            {
                return false;
            }

            viewer.ShowDialog(parentWindow);
            return viewer.IsScriptExecuted;
        }

        public static void ShowString(IWin32Window parentWindow, string text,
            BaseEditorConnection connection = null, string caption = null,
            SyntaxHighlightLanguage language = SyntaxHighlightLanguage.Default)
        {
            TextEditorForm viewer = new TextEditorForm(connection, language);
            viewer.OpenString(text, caption);
            viewer.ShowDialog(parentWindow);
        }

        /// <summary>
        /// DialogResult starts as OK and is changed to Cancel only when the user declines to save.
        /// The prompt appears only for a modified document that has a file path, so edited text
        /// from OpenString closes without asking. Choosing Yes keeps the form open when saving
        /// fails or the Save As dialog is dismissed.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            DialogResult = DialogResult.OK;

            //if the file has unchanged content, the save dialog isn't displayed.
            if (textEditor.Modified && !string.IsNullOrEmpty(textEditor.File))
            {
                switch (MetroMessage.Question(this, GuiStrings.FileChangedSave, MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.Yes:
                        e.Cancel = !HandleSave();
                        break;
                    case DialogResult.No:
                        DialogResult = DialogResult.Cancel;
                        break;
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Wiring and syncing happen here rather than in the constructor because the designer
        /// leaves the context menu off and the editor's line numbers off while their toggle buttons
        /// start pressed; this copies the button states into the editor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            AssignTxtCurrentLineEvents();

            SetupMessagesGui();

            textEditor.EnableContextMenu = true;
            textEditor.LineNumbers = btnLineNumbers.Down;
            textEditor.WordWrap = btnWordWrap.Down;

            UpdateCurrentLine();

            // Raises the status bar skin's top and bottom content margins to at least 3.
            FixStatusBarMargin(3);
        }

        /// <summary>
        /// Callable from any thread: a worker call is sent to the UI thread with Invoke and waits
        /// there. The text is trimmed and its newlines counted, so "a\nb\nc" gives 2 and three
        /// paragraphs are colored. If the document then has 7 paragraphs, indices 6, 5 and 4 are
        /// set to the error color or the default color.
        /// </summary>
        private void AppendResult(string text, bool isError = false)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string, bool>(AppendResult), text, isError);
                return;
            }

            text = text.Trim();
            Int32 linesToInvokeSavedResult = text.Split('\n').Length - 1;
            rtbMessages.Document.BeginUpdate();

            rtbMessages.Document.AppendText(text);

            Int32 lastParagraph = rtbMessages.Document.Paragraphs.Count - 1;
            Int32 firstParagraph = lastParagraph - linesToInvokeSavedResult;

            for (int i = lastParagraph; i >= firstParagraph; i--)
            {
                DocumentRange range = rtbMessages.Document.Paragraphs[i].Range;
                CharacterProperties characterProperties = rtbMessages.Document.BeginUpdateCharacters(range);
                if (isError)
                {
                    characterProperties.ForeColor = m_errorColor;
                }
                else
                {
                    characterProperties.ForeColor = rtbMessages.Document.DefaultCharacterProperties.ForeColor;
                }

                rtbMessages.Document.EndUpdateCharacters(characterProperties);
            }

            // The trailing newline starts a fresh paragraph, so the next call's backward coloring
            // walk never reaches into this entry.
            rtbMessages.Document.AppendText(Environment.NewLine);
            rtbMessages.Document.EndUpdate();

            // Moving the caret to the end and scrolling keeps the newest output in view.
            rtbMessages.Document.CaretPosition = rtbMessages.Document.Range.End;
            rtbMessages.ScrollToCaret();
        }

        /// <summary>
        /// A row is shown in the error color when the exact same string is among errorResults; the
        /// foreach casts each element to string, so every entry in results must be one.
        /// </summary>
        private void AppendResults(ArrayList results, List<string> errorResults)
        {
            foreach (string row in results)
            {
                if (errorResults != null && errorResults.Contains(row))
                {
                    AppendResult(row, true);
                }
                else
                {
                    AppendResult(row);
                }
            }
        }

        /// <summary>
        /// Each handler is removed before being added, so calling this again never attaches a
        /// handler twice. Enter and Click share one handler, so the number is selected however the
        /// box gets focus.
        /// </summary>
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
        /// Adds the text of every message flagged as an error that has non-empty text; calling it
        /// again on the same connection can add a message again, which matters only for counting,
        /// since AppendResults tests membership.
        /// </summary>
        private void CollectErrors(BaseConnection db, List<string> errorMessages)
        {
            foreach (BaseServerMessage message in db.SQLServerMessages)
            {
                if (message.IsError && !string.IsNullOrEmpty(message.Message))
                {
                    errorMessages.Add(message.Message);
                }
            }
        }

        private void DisableRibbonMenu(object sender, RibbonCustomizationMenuEventArgs e)
        {
            e.ShowCustomizationMenu = false;
        }

        /// <summary>
        /// Jumps on each keystroke as the value changes rather than waiting for Enter; values that
        /// are empty or do not parse as an integer are ignored, and the change itself is never
        /// cancelled.
        /// </summary>
        private void EditOnEditValueChanging(object sender, ChangingEventArgs changingEventArgs)
        {
            string val = changingEventArgs.NewValue as string;
            if (string.IsNullOrEmpty(val))
            {
                return;
            }

            var line = 0;
            if (int.TryParse(val, out line))
            {
                textEditor.GoToLine(line);
            }
        }

        /// <summary>
        /// Uses BeginInvoke, so a worker-thread caller does not wait. start true disables every
        /// ribbon item; false enables every one, including undo and redo whatever their state was
        /// before.
        /// </summary>
        private void ExecuteGuiSetup(bool start)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<bool>(ExecuteGuiSetup), start);
                return;
            }

            foreach (BarItem barItem in rbnMain.Items)
            {
                barItem.Enabled = !start;
            }
        }

        /// <summary>
        /// Sizes the line box to the widest number it can show plus 6 pixels of padding.
        /// </summary>
        private void FixCurrentLineControlWidth()
        {
            SizeF size = GetTotalLinesTextSize();
            txtCurrentLine.Width = (int)size.Width + 6;
        }

        /// <summary>
        /// Each of the two status bar skin elements only ever has its margins raised, never
        /// lowered; a margin already above the value is kept.
        /// </summary>
        private void FixStatusBarMargin(int margin)
        {
            Skin ribbonSkin = RibbonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel);
            SkinElement skinElement = ribbonSkin[RibbonSkins.SkinStatusBarBackground];
            if (skinElement.ContentMargins.Bottom < margin)
            {
                skinElement.ContentMargins.Bottom = margin;
            }

            if (skinElement.ContentMargins.Top < margin)
            {
                skinElement.ContentMargins.Top = margin;
            }

            skinElement = ribbonSkin[RibbonSkins.SkinStatusBarFormBackground];
            if (skinElement.ContentMargins.Bottom < margin)
            {
                skinElement.ContentMargins.Bottom = margin;
            }

            if (skinElement.ContentMargins.Top < margin)
            {
                skinElement.ContentMargins.Top = margin;
            }
        }

        /// <summary>
        /// Measures a run of eights as long as the line count's digits, e.g. 123 lines measures
        /// "888", giving a width that fits any number up to that length.
        /// </summary>
        private SizeF GetTotalLinesTextSize()
        {
            var numberOfCharacters = textEditor.LineCount.ToString().Length;
            var lineCounter = new string('8', numberOfCharacters);
            return ribbonStatusBar.CreateGraphics().MeasureString(lineCounter, txtCurrentLine.Font);
        }

        /// <summary>
        /// Returns true after saving to an existing path; with no path it returns what SaveFileAs
        /// reports, which OnClosing uses to decide whether the form may close.
        /// </summary>
        private bool HandleSave()
        {
            if (!string.IsNullOrEmpty(textEditor.File))
            {
                textEditor.SaveFile();
                return true;
            }

            return textEditor.SaveFileAs();
        }

        /// <summary>
        /// When there is no database yet, a connection attempt is made and the status refreshed on
        /// success, but the warning is still shown and nothing is checked; the user has to click
        /// again once connected.
        /// </summary>
        private void OnCheckSyntax(object sender, ItemClickEventArgs e)
        {
            if (m_editorConnection.Database == null)
            {
                if (m_editorConnection.ConnectToDatabase())
                {
                    UpdateStatus();
                }

                MetroMessage.Warning(this, "Missing connection to database", MessageBoxButtons.OK);
                return;
            }

            SqlScriptCheckSyntax(textEditor.Text);
        }

        private void OnConnect(object sender, ItemClickEventArgs e)
        {
            if (m_editorConnection.ConnectToDatabase())
            {
                UpdateStatus();
            }
        }

        private void OnCopy(object sender, ItemClickEventArgs e)
        {
            textEditor.Copy();
        }

        private void OnCurrentLineEnter(object sender, EventArgs e)
        {
            m_currentLineEditor = sender as TextEdit;
            m_currentLineEditor?.SelectAll();
        }

        private void OnCut(object sender, ItemClickEventArgs e)
        {
            textEditor.Cut();
        }

        /// <summary>
        /// Same connect-then-return rule as OnCheckSyntax. Otherwise the ribbon is locked, the
        /// messages pane opened and a background thread with the caller's apartment state is
        /// started; SqlScriptExecute then calls itself again on the UI thread through Invoke, so
        /// the script runs there while the thread waits.
        /// </summary>
        private void OnExecute(object sender, ItemClickEventArgs e)
        {
            if (m_editorConnection.Database == null)
            {
                if (m_editorConnection.ConnectToDatabase())
                {
                    UpdateStatus();
                }

                MetroMessage.Warning(this, "Missing connection to database", MessageBoxButtons.OK);
                return;
            }

            ExecuteGuiSetup(true);

            dpMessages.Show();
            AppendResult("Executing script...");

            var sqlShowerThread = new Thread(() => { SqlScriptExecute(); }) {IsBackground = true};
            sqlShowerThread.SetApartmentState(Thread.CurrentThread.GetApartmentState());
            sqlShowerThread.Start();
        }

        private void OnFind(object sender, ItemClickEventArgs e)
        {
            // A panel that was hidden is first put back into auto-hide so Show can bring it out;
            // the same pattern is used for messages and replace.
            if (dpFind.Visibility == DockVisibility.Hidden)
            {
                dpFind.Visibility = DockVisibility.AutoHide;
            }

            dpFind.Show();
        }

        /// <summary>
        /// Only the top-row digits, keypad digits and Backspace leave the flag clear. For example,
        /// pressing A sets it, so the KeyPress that follows is swallowed; keys that raise no
        /// KeyPress, such as arrows, are unaffected.
        /// </summary>
        private void OnLineNumberKeyDown(object sender, KeyEventArgs e)
        {
            m_nonNumberEntered = false;
            if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
            {
                if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
                {
                    if (e.KeyCode != Keys.Back)
                    {
                        m_nonNumberEntered = true;
                    }
                }
            }
        }

        private void OnLineNumberKeyPress(object sender, KeyPressEventArgs e)
        {
            if (m_nonNumberEntered)
            {
                e.Handled = true;
            }
        }

        private void OnLineNumbers(object sender, ItemClickEventArgs e)
        {
            textEditor.LineNumbers = btnLineNumbers.Down;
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
            rtbMessages.Document.Delete(rtbMessages.Document.Range);
        }

        private void OnMessagesCopy(object sender, EventArgs e)
        {
            rtbMessages.Copy();
        }

        /// <summary>
        /// The control's default menu is thrown away and replaced by two items: Clear is enabled
        /// only when the pane has text, Copy only when something is selected.
        /// </summary>
        private void OnMessagesPopupMenuShowing(object sender, PopupMenuShowingEventArgs popupMenuShowingEventArgs)
        {
            popupMenuShowingEventArgs.Menu.Items.Clear();

            m_messagesClear.Enabled = rtbMessages.Text.Length > 0;
            popupMenuShowingEventArgs.Menu.Items.Add(m_messagesClear);

            m_messagesCopy.Enabled = rtbMessages.Document.Selection.Length > 0;
            popupMenuShowingEventArgs.Menu.Items.Add(m_messagesCopy);
        }

        private void OnPaste(object sender, ItemClickEventArgs e)
        {
            textEditor.Paste();
        }

        private void OnRedo(object sender, ItemClickEventArgs e)
        {
            textEditor.Redo();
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
            textEditor.SaveFileAs();
        }

        /// <summary>
        /// Any edit to the script removes the line markers left by the last syntax check, since
        /// their line numbers may no longer match.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            textEditor.ClearRedIndicators();
        }

        private void OnUndo(object sender, ItemClickEventArgs e)
        {
            textEditor.Undo();
        }

        private void OnWordWrap(object sender, ItemClickEventArgs e)
        {
            textEditor.WordWrap = btnWordWrap.Down;
        }

        private void ScriptShower_HelpRequested(object sender, HelpEventArgs hlpevent)
        {

        }

        /// <summary>
        /// The form has KeyPreview set, so Escape closes it from any child control, and the close
        /// still goes through the save prompt in OnClosing.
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
            btnRedo.Glyph = Icons.Redo.Large();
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
        /// A background brightness below 0.6 is treated as a dark theme: default text turns light
        /// gray and errors a softer red, otherwise black and pure red. The same skin-translated
        /// background is applied to characters, paragraphs, the control and its view so no region
        /// shows a different color.
        /// </summary>
        private void SetupMessagesGui()
        {
            Color backColor = CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel)
                                         .TranslateColor(SystemColors.Window);
            if (backColor.GetBrightness() < 0.6d)
            {
                rtbMessages.Document.DefaultCharacterProperties.ForeColor = Color.Gainsboro;
                m_errorColor = Color.FromArgb(255, 0xCB, 0x41, 0x41);
            }
            else
            {
                rtbMessages.Document.DefaultCharacterProperties.ForeColor = Color.Black;
                m_errorColor = Color.Red;
            }

            rtbMessages.Document.DefaultCharacterProperties.FontName = "Consolas";
            rtbMessages.Document.DefaultCharacterProperties.FontSize = 8;

            rtbMessages.Document.DefaultCharacterProperties.BackColor = backColor;
            rtbMessages.Document.DefaultParagraphProperties.BackColor = backColor;
            rtbMessages.BackColor = backColor;
            rtbMessages.ActiveView.BackColor = backColor;

            // The menu items are created once here and reused each time OnMessagesPopupMenuShowing
            // rebuilds the menu.
            m_messagesClear = new DXMenuItem("Clear all", OnMessagesClear, Icons.Clear.Small());
            m_messagesCopy = new DXMenuItem("Copy", OnMessagesCopy, Icons.Copy.Small())
            {
                Shortcut = Shortcut.CtrlC,
                BeginGroup = true
            };
            rtbMessages.PopupMenuShowing += OnMessagesPopupMenuShowing;
        }

        private void sqlEditor_CurrentLineChanged(object sender, EventArgs e)
        {
            UpdateCurrentLine();
        }

        /// <summary>
        /// The connection is opened and closed around the compile. When the compile output is
        /// non-empty and the server returned messages, each message marks its line, turning a
        /// 1-based ScriptLine such as 5 into editor index 4, and is printed in the color its
        /// IsError flag picks. Output without messages is printed whole in the error color, and
        /// empty output counts as no errors.
        /// </summary>
        private void SqlScriptCheckSyntax(string sql)
        {
            try
            {
                m_editorConnection.Database.Connect();

                var parseResults = m_editorConnection.Database.CompileScript(sql);
                List<BaseServerMessage> errorResults = m_editorConnection.Database.SQLServerMessages;

                m_editorConnection.Database.CloseConnection();
                if (!string.IsNullOrEmpty(parseResults))
                {
                    if (errorResults.Count > 0)
                    {
                        dpMessages.Show();
                        textEditor.ClearRedIndicators();
                        foreach (BaseServerMessage errorResult in errorResults)
                        {
                            textEditor.AddRedIndicator(errorResult.ScriptLine - 1);
                            AppendResult(errorResult.Message, errorResult.IsError);
                        }
                    }
                    else
                    {
                        AppendResult("Script parsing results:\r\n" + parseResults, true);
                    }
                }
                else
                {
                    MetroMessage.Info(this, "No syntax errors detected");
                }
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(this, ex);
            }
        }

        /// <summary>
        /// Runs on the UI thread in every case: the worker-thread call re-enters through Invoke.
        /// Errors are gathered after connecting, after running and once more, and rows matching
        /// them are printed in the error color. The single space row adds a blank line between the
        /// results and the final verdict.
        /// </summary>
        private void SqlScriptExecute()
        {
            if (InvokeRequired)
            {
                Invoke((Action)(SqlScriptExecute));
                return;
            }

            var sqlMessages = new ArrayList();
            var errorMessages = new List<string>();
            string exceptionMessage = null;

            try
            {
                m_editorConnection.Database.Connect();
                CollectErrors(m_editorConnection.Database, errorMessages);

                var ret = m_editorConnection.Database.ProcessScript(textEditor.Text, string.Empty, false);

                CollectErrors(m_editorConnection.Database, errorMessages);
                if (ret != null)
                {
                    sqlMessages.AddRange(ret);
                }

                sqlMessages.Add(" ");

                CollectErrors(m_editorConnection.Database, errorMessages);

                AppendResults(sqlMessages, errorMessages);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                exceptionMessage = ex.Message;
            }
            finally
            {
                try
                {
                    m_editorConnection.Database.CloseConnection();

                    // Success is reported only when no error message was gathered and no exception
                    // was caught; otherwise the exception text, empty when only server errors
                    // occurred, follows the failure line.
                    if (errorMessages.Count == 0 && string.IsNullOrEmpty(exceptionMessage))
                    {
                        AppendResult("Script executed successfully");
                    }
                    else
                    {
                        AppendResult($"Script execution failed\r\n{exceptionMessage}", true);
                    }

                    AppendResult(Environment.NewLine);
                    ExecuteGuiSetup(false);

                    // Set after any completed attempt, failed or not, so ShowFile reports that an
                    // execution happened rather than that it succeeded.
                    IsScriptExecuted = true;
                }
                catch (Exception ex)
                {
                    // A failure while closing or reporting is logged and shown, and the ribbon is
                    // still unlocked so the form stays usable.
                    Logger.Exception(ex);
                    MetroMessage.Exception(this, ex);
                    ExecuteGuiSetup(false);
                    IsScriptExecuted = true;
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
            // The caption shows the total after the editable current line, e.g. " / 42" next to
            // the box.
            txtCurrentLine.Caption = " / " + textEditor.LineCount.ToString("0");
        }

        private void UndoRedoChanged(object sender, EventArgs e)
        {
            btnRedo.Enabled = textEditor.CanRedo;
            btnUndo.Enabled = textEditor.CanUndo;
        }

        private void UpdateCurrentLine()
        {
            // The editor's selected line is zero-based while the box shows one-based numbers, so
            // line index 0 appears as 1.
            txtCurrentLine.EditValue = textEditor.SelectedLine + 1;

            try
            {
                // Moving the caret to the end keeps a user who is typing in the box from having
                // their text selected or overwritten; any exception from the editor here is
                // ignored.
                if (m_currentLineEditor != null)
                {
                    m_currentLineEditor.SelectionStart = m_currentLineEditor.Text.Length;
                    m_currentLineEditor.SelectionLength = 0;
                }
            }
            catch { }
        }

        private void UpdateStatus()
        {
            // Without a connection or an open database the machine, database and user labels are
            // hidden and the execute and syntax buttons keep their current visibility.
            if (m_editorConnection == null || m_editorConnection.Database == null)
            {
                lblMachineName.Visibility = BarItemVisibility.Never;
                lblDatabase.Visibility = BarItemVisibility.Never;
                lblUser.Visibility = BarItemVisibility.Never;
                return;
            }

            btnExecute.Visibility = m_editorConnection.EnableExecute
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;
            btnCheckSyntax.Visibility = m_editorConnection.CheckSyntax
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;
            // The SQL group is captioned with the connection type and is hidden when neither
            // execute nor syntax checking is allowed.
            pgSQL.Text = m_editorConnection.ConnectionType;
            pgSQL.Visible = m_editorConnection.CheckSyntax || m_editorConnection.EnableExecute;

            lblMachineName.Visibility = BarItemVisibility.Always;
            lblDatabase.Visibility = BarItemVisibility.Always;
            lblUser.Visibility = BarItemVisibility.Always;


            lblMachineName.Caption = m_editorConnection.Database.DatabaseInfo.ServerName;
            // An empty database name is shown as "master".
            lblDatabase.Caption = string.IsNullOrEmpty(m_editorConnection.Database.DatabaseInfo.DatabaseName) ? "master" : m_editorConnection.Database.DatabaseInfo.DatabaseName;
            lblUser.Caption = m_editorConnection.User;
        }
    }
}
