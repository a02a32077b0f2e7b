/*
 * Shows a script in a modal ribbon form where it can be edited, searched and saved, and, for SQL,
 * checked or run against a database. The static Show methods create the form, set a file path or
 * in-memory text, and show it. OnLoad then attaches the editor events, picks the language and
 * calls SetDetails, which opens the file, or a temporary file holding the text. Most ribbon edit
 * commands and the Delete and Ctrl+Shift+Home/End keys refuse line spans above LIMIT_SELECT_ALL
 * before calling the editor document. Saving runs on the thread pool, with editor and ribbon
 * disabled until the result is marshalled back. Execute and Check syntax need mr_database and
 * offer a logon when it is missing; OnClosing offers to save a modified file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using Janus.Windows.UI.CommandBars;
using SelsaRen.Common.UI;
using SelsaRen.Common.Logging;
using System.Collections.Generic;
using Microsoft.Win32;
using SelsaRen.Common.UI.Forms;
using System.Linq;
using SelsaRen.Common.Db;
using SelsaRen.Common.Metro;
using FastColoredTextBoxNS.Forms;
using FastColoredTextBoxNS;
using FastColoredTextBoxNS.Reader;
using FastColoredTextBoxNS.Controls;
using SelsaRen.Common.UI.Controls;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.Editor
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Will be addressed later")]
    public class ScriptShower : MetroRibbonForm
    {
        /// <summary>
        /// Connection wrapper used by Execute and Check syntax. It is null until the constructor
        /// receives database info or ConnectToDatabase succeeds, and both handlers test it for null
        /// before use.
        /// </summary>
        private Database mr_database;

        /// <summary>
        /// Line count above which select all, copy all, delete, cut, copy, paste and
        /// Ctrl+Shift+Home/End selection are refused. Every check is a strict greater-than, so a
        /// 10001-line span is rejected while a 10000-line span passes.
        /// </summary>
        public const int LIMIT_SELECT_ALL = 10000;
        /// <summary>
        /// Appears only in the text of the cut, copy and paste warnings. The comparisons themselves
        /// use LIMIT_SELECT_ALL, which holds the same value.
        /// </summary>
        public const int LIMIT_CUPY_PASTE_CUT = 10000;

        /// <summary>
        /// Launches sql script in the editor
        /// </summary>
        /// <param name="fileName">Full filename of sql script</param>
        public static void ShowFile(string fileName, IDatabaseInfo dbInfo = null)
        {
            // The using block disposes the form once the modal ShowDialog returns, so each call
            // works on a fresh editor instance.
            using (ScriptShower scriptShower = new ScriptShower(dbInfo))
            {
                scriptShower.Text = Path.GetFileName(fileName);
                // m_fileName has to be set before ShowDialog because OnLoad reads it to pick the
                // language and SetDetails reads it to open the file.
                scriptShower.m_fileName = fileName;
                scriptShower.ShowDialog();
            }
        }

        public static void ShowFile(string fileName, string title, IDatabaseInfo dbInfo = null)
        {
            using (ScriptShower scriptShower = new ScriptShower(dbInfo))
            {
                // Same flow as the overload above, but the caption is the given title rather than
                // the file name.
                scriptShower.Text = title;
                scriptShower.m_fileName = fileName;
                scriptShower.ShowDialog();
            }
        }

        public static void ShowText(string text, Language language, IDatabaseInfo dbInfo = null)
        {
            using (ScriptShower scriptShower = new ScriptShower(dbInfo))
            {
                scriptShower.Text = "Text in memory";
                // A null file name sends SetDetails down the in-memory branch, which writes
                // m_textinmem to a temporary file and opens that. m_language is used because there
                // is no extension to derive a language from.
                scriptShower.m_fileName = null;
                scriptShower.m_textinmem = text;
                scriptShower.m_language = language;
                scriptShower.ShowDialog();
            }
        }

        public ScriptShower(IDatabaseInfo databaseInfo)
        {
            InitializeComponent();
            m_findReplaceOptions = new FindReplaceOptions();
            // The find and replace forms share one FindReplaceOptions instance. Text entered in
            // either is what Find next and Find prev reuse later through DoFindNextPrev.
            sqlEditor.RegisterGoToForm(new GotoForm());            
            sqlEditor.RegisterFindForm(new FindForm(sqlEditor, m_findReplaceOptions));           
            sqlEditor.RegisterFindReplaceForm(new FindReplaceForm(sqlEditor, m_findReplaceOptions));
            m_databaseInfo = databaseInfo;
            // The ribbon stays disabled until the disk editor raises FileInitializeCompleted,
            // which calls EnableRibbonBar.
            rbnMain.Enabled = false;
            
            if (m_databaseInfo == null)
            {
                mr_database = null;
            }
            else
            {
                mr_database = new Database(m_databaseInfo);
            }
        }
        
        /// <summary>
        /// Initializes all controls on load
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Failures in InitializeOnLoad are only logged, so event wiring and file loading below
            // still run.
            try
            {
                InitializeOnLoad();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            // Handlers are attached before SetDetails calls OpenFile, so the line-count and
            // initialization-completed events raised while the file loads reach this form.
            sqlEditor.Document.SelectionChanged += Document_SelectionChanged;
            sqlEditor.Document.TextChanged += Document_TextChanged;
            sqlEditor.DiskEditor.TotalLinesCountChanged += DiskEditor_TotalLinesCountChanged;
            sqlEditor.DiskEditor.FileInitializeCompleted += DiskEditor_FileInitializeCompleted;
            // Fills the line label once before any selection change has happened.
            OnSelectionChanged();

            if (string.IsNullOrEmpty(m_fileName))
            {
                sqlEditor.Language = m_language;
            }
            else
            {
                // The extension is lowered because GetLanguageFromExtension compares against
                // lowercase literals. For example, A.SQL yields .sql and maps to SQL.
                sqlEditor.Language = GetLanguageFromExtension(Path.GetExtension(m_fileName).ToLower());
            }
            // Language is assigned before SetDetails opens the file.
            SetDetails(m_fileName);
        }   
        
        private void Document_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any edit invalidates what the shared find options have cached about the document
            // text.
            m_findReplaceOptions.ClearCache();
        }

        private void EnableRibbonBar()
        {
            // The disk editor may raise its events off the UI thread. Invoke re-enters this method
            // on the UI thread, where InvokeRequired is false and the ribbon is enabled.
            if (InvokeRequired)
            {
                Invoke(new Action(EnableRibbonBar));
                return;
            }

            rbnMain.Enabled = true;
        }

        private void DiskEditor_FileInitializeCompleted(object sender, EventArgs e)
        {
            EnableRibbonBar();
        }

        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "Exceptions are handled in other way.")]
        private void TotalLinesCounterChanged()
        {
            try
            {
                // Same marshalling pattern as EnableRibbonBar: the call is repeated on the UI
                // thread through Invoke and returns here.
                if (InvokeRequired)
                {
                    Invoke(new Action(TotalLinesCounterChanged));
                    return;
                }

                if (!lblTotal.IsDisposed)
                {
                    // Reading Handle makes the label create its window handle if it has none,
                    // since BeginInvoke needs one. The text update is then queued on the label
                    // rather than run inline.
                    IntPtr p = lblTotal.Handle;
                    // The "0" format prints the count without group separators; for example, 12345
                    // renders as Lines: 12345.
                    lblTotal.BeginInvoke((Action)(() => { lblTotal.Text = "Lines: " + sqlEditor.DiskEditor.TotalLinesCount.ToString("0"); }));
                }
            }
            catch (Exception ex)
            {
                // Any exception here is logged and not rethrown, so a failed status update does
                // not propagate to the event source.
                Logger.Exception(ex);
            }
        }
        
        private void DiskEditor_TotalLinesCountChanged(object sender, EventArgs e)
        {
            TotalLinesCounterChanged();
        }
        
        private void InitializeOnLoad()
        {
         
        }

        private Janus.Windows.UI.CommandBars.UICommand Edit2;
        private void UptdaeExecutionButton()
        {
            btnExecute.Visible = !NoExecute;
            btnExecute.Enabled = !NoExecute;
        }

        [SuppressMessage("Globalization", "CA1304", Justification = "Comparisson value is an ascii string")]
        [SuppressMessage("Globalization", "CA1310", Justification = "Comparisson value is an ascii string")]
        private Language GetLanguageFromExtension(string extension)
        {
            // Defaults to SQL, so any extension other than .cs and .xml yields SQL, including .txt
            // or an empty string. The comparisons are exact and case-sensitive, so callers pass a
            // lowercased extension.
            Language language = Language.SQL;
            
            if (extension == ".cs")
            {
                language = Language.CSharp;
            }
            else
            {
                if (extension == ".sql")
                {
                    language = Language.SQL;
                }
                else
                {
                    if (extension == ".xml")
                    {
                        language = Language.XML;
                    }
                }
            }

            return language;
        }

        [SuppressMessage("Microsoft.Performance", "CA1851", Justification = "Ignore.")]
        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "Best effort.")]
        private void SetDetails(string filePath)
        {
            // WaitingOperation wraps the whole setup and is disposed on every exit, including the
            // early return for a missing file.
            using(new WaitingOperation(this))
            {
                btnLineNumbers.Checked = true;
                btnLeftMargin.Checked = true;
                // Execution starts out disallowed and is decided per source below.
                NoExecute = true;

                // Skipped when no database info was given, because mr_database is then null.
                if (mr_database != null)
                {
                    mr_database.DatabaseInfo.Clone(m_databaseInfo);
                }

                btnCheckSyntax.Visible = true;
                rgSql.Visible = true;

                //This could be full filename or text in memory
                if (!String.IsNullOrEmpty(filePath))
                {
                    if (File.Exists(filePath) == false)
                    {
                        // On a missing file the method returns before the Execute button and the
                        // status labels are updated.
                        MetroMessage.Warning("File '" + filePath + "' doesn't exist", MessageBoxButtons.OK);
                        return;
                    }

                    // Only a .sql extension, in any casing, keeps Execute available; for example,
                    // script.txt sets NoExecute to true.
                    NoExecute = Path.GetExtension(filePath).ToLower() != ".sql";
                    sqlEditor.OpenFile(filePath);
                }
                else
                {
                    // Text in memory has no path of its own. It is written to a new temporary
                    // file, the editor opens that file, and execution stays allowed for this
                    // source.
                    string tempFile = Path.GetTempFileName();
                    File.WriteAllText(tempFile, m_textinmem);                    
                    sqlEditor.OpenFile(tempFile);
                    NoExecute = false;
                }

                // Hides Execute when NoExecute is true; UpdateStatus then shows or hides the
                // connection labels.
                btnExecute.Visible = !NoExecute;
                UpdateStatus();
            }
        }

        private void tsCopy_Click(object sender, EventArgs e)
        {
            sqlEditor.Document.Copy();
        }

        private void tsCut_Click(object sender, EventArgs e)
        {
            sqlEditor.Document.Cut();
        }

        private void tsPaste_Click(object sender, EventArgs e)
        {
            // The ribbon and editor are disabled while Paste runs and re-enabled by the callback
            // passed to it. This context-menu path applies no line limit, unlike btnPaste_Click.
            rbnMain.Enabled = false;
            sqlEditor.Enabled = false;

            sqlEditor.Document.Paste(new Action(() =>
            {
                rbnMain.Enabled = true;
                sqlEditor.Enabled = true;
                sqlEditor.Focus();
            }));
        }

        private void tsRedo_Click(object sender, EventArgs e)
        {
            // The button is disabled for the duration of the Redo call and enabled again
            // afterwards.
            btnRedo.Enabled = false;            
            sqlEditor.Document.Redo();
            btnRedo.Enabled = true;
        }

        private void tsUndo_Click(object sender, EventArgs e)
        {
            // Same pattern as redo: the Undo button is disabled only while the document call runs.
            btnUndo.Enabled = false;
            sqlEditor.Document.Undo();
            btnUndo.Enabled = true;
        }

        private void btnUndo_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            btnUndo.Enabled = false;
            sqlEditor.Document.Undo();
            btnUndo.Enabled = true;
        }

        private void btnRedo_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            btnRedo.Enabled = false;
            sqlEditor.Document.Redo();
            btnRedo.Enabled = true;
        }

        private void btnCut_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            if(Math.Abs(sqlEditor.Document.Selection.End.iLine - sqlEditor.Document.Selection.Start.iLine) > ScriptShower.LIMIT_SELECT_ALL)
            {
                MetroMessage.Warning(string.Format("It is not possible to cut more than {0} lines of script", ScriptShower.LIMIT_CUPY_PASTE_CUT), MessageBoxButtons.OK);
                return;
            }

            sqlEditor.Document.Cut();
        }

        private void btnCopy_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // Copy on the TextEditor is only working for selected scripts,
            // but we will disable for copy all too
            if (Math.Abs(sqlEditor.Document.Selection.End.iLine - sqlEditor.Document.Selection.Start.iLine) > ScriptShower.LIMIT_SELECT_ALL)
            {
                MetroMessage.Warning(string.Format("It is not possible to copy more than {0} lines of script", ScriptShower.LIMIT_CUPY_PASTE_CUT), MessageBoxButtons.OK);
                return;
            }

            sqlEditor.Document.Copy();
        }

        private void btnCopyAll_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // The whole document's line count is checked here, not the selection, since CopyAll
            // does not depend on the selection.
            if(Math.Abs(sqlEditor.DiskEditor.TotalLinesCount) > ScriptShower.LIMIT_SELECT_ALL)
            {
                MetroMessage.Warning(string.Format("It is not possible to copy more than {0} lines of script", ScriptShower.LIMIT_CUPY_PASTE_CUT), MessageBoxButtons.OK);
                return;
            }

            sqlEditor.Document.CopyAll();
        }

        private void btnDelete_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // Same span rule as cut and copy, checked before the selected text is cleared.
            if (Math.Abs(sqlEditor.Document.Selection.End.iLine - sqlEditor.Document.Selection.Start.iLine) > ScriptShower.LIMIT_SELECT_ALL)
            {
                MetroMessage.Warning(string.Format("It is not possible to delete more than {0} lines of script", ScriptShower.LIMIT_SELECT_ALL), MessageBoxButtons.OK);
                return;
            }

            sqlEditor.Document.ClearSelected();
        }

        private void btnPaste_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // Nothing happens when the clipboard holds no text.
            if (!Clipboard.ContainsText())
            {
                return;
            }

            string result = null;
            // Clipboard access needs a single-threaded apartment, so the text is read on a new STA
            // thread, and Join blocks until result has been set.
            Thread backgroundThread = new Thread(
            () =>
            {
                result = Clipboard.GetText();
            });
            
            backgroundThread.SetApartmentState(ApartmentState.STA);
            backgroundThread.Start();
            backgroundThread.Join();

            // We do counting separatly because we can have text without new line characters
            if (!string.IsNullOrEmpty(result))
            {
                // Only newline characters are counted, so a single long line passes. Text
                // containing 10001 newline characters is refused.
                if (result.Count(f => f == '\n') > ScriptShower.LIMIT_SELECT_ALL)
                {
                    MetroMessage.Warning(string.Format("It is not possible to insert more than {0} lines of script", ScriptShower.LIMIT_CUPY_PASTE_CUT), MessageBoxButtons.OK);
                    return;
                }
                    
            }

            // Second check covers the current selection that the paste would replace.
            if (Math.Abs(sqlEditor.Document.Selection.End.iLine - sqlEditor.Document.Selection.Start.iLine) > ScriptShower.LIMIT_SELECT_ALL)
            {
                MetroMessage.Warning(string.Format("It is not possible to replace more than {0} lines of script", ScriptShower.LIMIT_CUPY_PASTE_CUT), MessageBoxButtons.OK);
                return;
            }  

            // A null callback is passed, so this path does not disable the ribbon or editor around
            // the paste.
            sqlEditor.Document.Paste(null);
        }

        private void btnSelectAll_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // Documents over the limit are refused outright rather than partly selected.
            if(sqlEditor.DiskEditor.TotalLinesCount > ScriptShower.LIMIT_SELECT_ALL)
            {
                MetroMessage.Warning(string.Format("It is not possible to select more than {0} lines of script", ScriptShower.LIMIT_SELECT_ALL), MessageBoxButtons.OK);
                return;
            }
            sqlEditor.Document.SelectAll();
        }

        private void btnLeftMargin_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            ToggleLeftMargin(btnLeftMargin.Checked);
        }

        private void btnLineNumbers_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // Mirrors the toggle's checked state onto the document's line-number display.
            sqlEditor.Document.ShowLineNumbers = btnLineNumbers.Checked;
        }

        private void ToggleLeftMargin(bool value)
        {
        }

        private void btnSave_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            HandleSave(false);
        }        

        private void btnSaveAs_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            SaveAs(false);
        }

        private void btnPrint_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
          
        }

        private void btnOpen_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {           
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // The .sql entry comes first in the filter list, so it is the initial filter.
                openFileDialog.Filter = "Sql Script (*.sql)|*.sql|C sharp source file (*.cs)|*.cs|Xml File (*.xml)|*.xml|Text File (*.txt)|*.txt|All Files (*.*)|*.*";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Storing the new path makes later Save calls write to this file.
                    m_fileName = openFileDialog.FileName;
                    // Language is set before OpenFile, the same order used in OnLoad.
                    sqlEditor.Language = GetLanguageFromExtension(Path.GetExtension(m_fileName).ToLower());
                    sqlEditor.OpenFile(m_fileName);
                }
            }
        }

        private bool HandleSave(bool reloadFile)
        {
            // Without a file name, Save falls back to Save as, and that path reports true.
            if (String.IsNullOrEmpty(m_fileName))
            {
                SaveAs(reloadFile);
            }
            else
            {
                // SaveFile returns once the save is queued, so true here means the save started,
                // not that it finished.
                return SaveFile(m_fileName, reloadFile);
            }

            return true;
        }

        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Not an issue")]
        private void SaveAs(bool reloadFile)
        {
            StringBuilder filter = new StringBuilder();
            filter.Append("SQL Files (*.sql)|*.sql|All Files (*.*)|*.*");
            string defaultExt = "sql";
            // The default name comes from the current file, or is script when there is none.
            // DefaultExt adds .sql when the user types no extension.
            string fileName = "script";                                     

            if (!string.IsNullOrEmpty(m_fileName))
            {
                fileName = m_fileName;
            }

            bool saveFile = false;

            // The dialog is shown again only when SaveFile returns false; cancelling ends the loop
            // without saving. Since SaveFile returns true once the work is queued, one confirmed
            // dialog ends the loop.
            while (!saveFile)
            {                
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.FileName = Path.GetFileName(fileName);
                sfd.Filter = filter.ToString();
                sfd.DefaultExt = defaultExt;

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    saveFile = SaveFile(sfd.FileName, reloadFile);
                }
                else
                {
                    saveFile = true;
                }
            }
        }

        /// <summary>
        /// m_filePath and m_reloadFile hand the target path and reload flag from SaveFile to
        /// SaveFileAsync on the thread pool. They are written before the work item is queued.
        /// </summary>
        private string m_filePath = string.Empty;
        private bool m_reloadFile;
        /// <summary>
        /// Runs on a thread-pool thread. The editor save happens here, and any exception is
        /// captured so it can be shown on the UI thread.
        /// </summary>
        private void SaveFileAsync(object o)
        {
            Exception exToShow = null;

            try
            {
                sqlEditor.SaveFile(m_filePath, m_reloadFile);
            }
            catch (Exception exc)
            {
                exToShow = exc;
                Logger.Exception(exc);
            }

            // The UI work is marshalled through BeginInvoke. It re-enables the ribbon and editor
            // that SaveFile disabled; only on success does it adopt the saved path as m_fileName
            // and set the caption.
            rbnMain.BeginInvoke((Action)(() => 
            {
                rbnMain.Enabled = true;
                sqlEditor.Enabled = true;
                sqlEditor.Focus();

                if (exToShow == null)
                {
                    Text = "Results: " + Path.GetFileName(m_filePath);
                    m_fileName = m_filePath;
                }
                else
                {
                    MetroMessage.Exception( exToShow);
                }
            }));
        }

        private bool SaveFile(string filePath, bool reloadFile)
        {
            m_filePath = filePath;
            m_reloadFile = reloadFile;
            // The editor and ribbon are disabled before queuing and stay unusable until the
            // callback in SaveFileAsync enables them again.
            sqlEditor.Enabled = false;
            Text = "Saving: " + Path.GetFileName(filePath);
            rbnMain.Enabled = false;
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(SaveFileAsync));
            return true;
        }

        private void btnFind_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            OpenFind();
        }

        private void btnFindNext_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            DoFindNextPrev(false);
        }

        private void btnFindPrev_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            DoFindNextPrev(true);
        }

        private void btnReplace_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            OpenFindReplace();
        }

        private void btnGoto_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            OpenGoto();
        }

        private void OpenGoto()
        {            
            sqlEditor.ShowGoToDialog();
        }

        private void OpenFind()
        {
            sqlEditor.ShowFindDialog();
        }

        private void DoFindNextPrev(bool searchUp)
        {
            // The direction is stored in the shared options before searching. Without find text,
            // entered earlier through the find or replace dialog, only a warning is shown.
            m_findReplaceOptions.SearchUp = searchUp;
            if (!string.IsNullOrEmpty(m_findReplaceOptions.FindText))
            {
                m_findReplaceOptions.FirstSearch = true;
                (sqlEditor.FindFormInstance as FindForm).ShowAndFind();
            }
            else
            {
                MetroMessage.Warning("No find text was specified.", MessageBoxButtons.OK);
            }      
        }

        private void OpenFindReplace()
        {
            sqlEditor.ShowReplaceDialog();
        }

        private void ConnectToDatabase()
        {
            try
            {
                CurrentSession cs = new CurrentSession();
                // The logon form is loaded by reflection from an assembly in the application
                // directory. It fills the session it is given.
                Assembly logonAssemblyEx = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaRen.Common.CommonLib2.dll"));
                Type formLogonEx = logonAssemblyEx.GetType("SelsaRen.Common.UI.Forms.FormLogonEx");
                Form logonForm = Activator.CreateInstance(formLogonEx, cs) as Form;

                // Only an OK result replaces m_databaseInfo and creates mr_database. A cancel, or
                // any exception (which is logged), leaves mr_database null, so callers show the
                // missing-connection warning.
                if (logonForm.ShowDialog() == DialogResult.OK)
                {
                    m_databaseInfo = cs;
                    mr_database = new Database(m_databaseInfo);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
           
        }
        
        private void btnExecute_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // Without a connection, a logon is offered first. The second null check catches a
            // cancelled or failed logon.
            if (mr_database == null)
            {
                ConnectToDatabase();
            }

            if (mr_database == null)
            {
                MetroMessage.Warning("Missing connection to database", MessageBoxButtons.OK);
                return;
            }

            UpdateStatus();
            // The results dialog receives the runner, a reader over the document and the total
            // line count, and is shown modally.
            var scriptExecutor = new RunScript.ScriptRunner(mr_database);
            TextReader script = sqlEditor.GetDocumentStream();
            using (var p = new SQLScriptResults(scriptExecutor, script, sqlEditor.DiskEditor.TotalLinesCount))
            {
                p.ShowDialog();
            }
        }

        private void btnCheckSyntax_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            if (mr_database == null)
            {
                ConnectToDatabase();
            }

            if (mr_database == null)
            {
                MetroMessage.Warning("Missing connection to database", MessageBoxButtons.OK);
                return;
            }
            UpdateStatus();
            // The syntax check sends the full document text as a string, whereas Execute passes a
            // reader.
            SqlScriptCheckSyntax(this.sqlEditor.Document.Text);
        }

        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Will be adress later"),
        SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Best effort")]
        private void SqlScriptCheckSyntax(string sql)
        {
            using (new WaitingOperation(this))
            {
                try
                {                  
                    mr_database.Connect();
                    string result = mr_database.CompileScript(sql);
                    // Server messages are copied to an array before the connection is closed.
                    BaseServerMessage[] messages = mr_database.SQLServerMessages.ToArray();
                    mr_database.CloseConnection();

                    //Display result
                    if (!string.IsNullOrEmpty(result))
                    {
                        // check if there is line error, since SQL Server 2008R2 does not return correct line number
                        if (messages.Length > 0)
                        {
                            // A non-empty result with server messages shows those messages in the
                            // results dialog. Without messages, the raw result text appears in a
                            // warning; an empty result reports no syntax errors.
                            using (var p = new SQLScriptResults(messages))
                            {
                                p.ShowDialog();
                            }
                        }
                        else
                        {
                            MetroMessage.Warning("Script parsing results:\r\n\r\n" + result, MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        MetroMessage.Info("Script parsing results:\r\n\r\nNo syntax errors detected");
                    }                              
                }
                catch (Exception ex)
                {
                    // Any failure while connecting, compiling or closing is shown to the user.
                    MetroMessage.Exception(ex);
                }
            }
        }


        private void ScriptShower_SizeChanged(object sender, EventArgs e)
        {
            // Any resize returns keyboard focus to the editor.
            sqlEditor.Focus();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502", Justification = "Will be adressed later")]
        private void ScriptShower_KeyDown(object sender, KeyEventArgs e)
        {            
            // special case: check for delete key when text is selected and disable if there are more than limit selected
            if (e.KeyData == Keys.Delete)
            {
                // Same span rule as btnDelete_Click. Setting Handled stops the Delete key from
                // being processed further.
                if (Math.Abs(sqlEditor.Document.Selection.End.iLine - sqlEditor.Document.Selection.Start.iLine) > ScriptShower.LIMIT_SELECT_ALL)
                {
                    MetroMessage.Warning(string.Format("It is not possible to delete more than {0} lines of script", ScriptShower.LIMIT_SELECT_ALL), MessageBoxButtons.OK);
                    e.Handled = true;
                    return;
                }
            }

            if ((e.KeyData & Keys.Control) == Keys.Control && e.KeyCode == Keys.Home)
            {
                // ln is the caret's absolute line: local line plus the active window's start value
                // minus one. For example, iLine 20 in a window starting at 15001 gives 15020, so
                // Ctrl+Shift+Home is refused.
                long ln = sqlEditor.Document.Selection.Start.iLine + sqlEditor.DiskEditor.ActiveWindow.LineNumberStartValue - 1;
                if ((e.Modifiers & Keys.Shift) == Keys.Shift && ln > ScriptShower.LIMIT_SELECT_ALL)
                {
                    MetroMessage.Warning(string.Format("It is not possible to select more than {0} lines of script", ScriptShower.LIMIT_SELECT_ALL), MessageBoxButtons.OK);
                    return;
                }

                if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                {
                    sqlEditor.GoToLine(0, false);

                    sqlEditor.Document.Selection.BeginUpdate();
                    sqlEditor.Document.SetSelection(new Place(0, 0), sqlEditor.Document.Selection.End);
                    sqlEditor.Document.Selection.EndUpdate();
                    sqlEditor.Document.DoCaretVisible();
                }
                else
                {
                    // Without Shift, only the caret moves to the first line.
                    sqlEditor.GoToLineWithCarret(0, true);
                }
            }

            if ((e.KeyData & Keys.Control) == Keys.Control && e.KeyCode == Keys.End)
            {
                // With Shift, the refused span is the distance from ln to the last line. For
                // example, 20000 total lines with the caret at 5000 gives 15000.
                long ln = sqlEditor.Document.Selection.Start.iLine + sqlEditor.DiskEditor.ActiveWindow.LineNumberStartValue - 1;
                if ((e.Modifiers & Keys.Shift) == Keys.Shift && sqlEditor.DiskEditor.TotalLinesCount - ln > ScriptShower.LIMIT_SELECT_ALL)
                {
                    MetroMessage.Warning(string.Format("It is not possible to select more than {0} lines of script", ScriptShower.LIMIT_SELECT_ALL), MessageBoxButtons.OK);
                    return;
                }

                // The last disk window holds the end of the file. If it is active, lastPos uses
                // the last document line's length and the line LineNumberStartValue + LinesCount -
                // 2; otherwise both come from that window's own text source.
                var w = sqlEditor.DiskEditor.Windows[sqlEditor.DiskEditor.Windows.Count - 1];
                Place lastPos;
                if (w == sqlEditor.DiskEditor.ActiveWindow)
                    lastPos = new Place(sqlEditor.Document.GetLineLength(sqlEditor.Document.LinesCount - 1), (int)(sqlEditor.Document.LineNumberStartValue + sqlEditor.Document.LinesCount - 2));
                else
                {
                    var s = w.GetTextSource(sqlEditor.Document, false);
                    var l = s[s.Count - 1];
                    lastPos = new Place(l.Count, (int)(w.LineNumberStartValue + s.Count - 2));
                }

                // GoToLine brings the last part of the file into view. lastPos is then made local
                // to the now-active window by subtracting its start value and adding one: start
                // value 1 with 50 lines gives 49, and 49 - 1 + 1 = 49, the last local line.
                if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                {
                    sqlEditor.GoToLine((int)(sqlEditor.DiskEditor.TotalLinesCount - 1), false);

                    sqlEditor.Document.Selection.BeginUpdate();
                    // With Shift, the selection runs from the file end back to the old selection
                    // start.
                    sqlEditor.Document.SetSelection(new Place(lastPos.iChar, (int)(lastPos.iLine - sqlEditor.DiskEditor.ActiveWindow.LineNumberStartValue + 1)), sqlEditor.Document.Selection.Start);
                    sqlEditor.Document.Selection.EndUpdate();
                    sqlEditor.Document.DoCaretVisible();
                }
                else
                {
                    sqlEditor.GoToLine((int)(sqlEditor.DiskEditor.TotalLinesCount - 1), false);

                    sqlEditor.Document.Selection.BeginUpdate();
                    // Without Shift, only Start is set, placing the caret at the end of the last
                    // line.
                    sqlEditor.Document.Selection.Start = new Place(lastPos.iChar, (int)(lastPos.iLine - sqlEditor.DiskEditor.ActiveWindow.LineNumberStartValue + 1));
                    sqlEditor.Document.Selection.EndUpdate();
                    sqlEditor.Document.DoCaretVisible();
                }
            }
        }       
        
        private void OnSelectionChanged()
        {
            if (!this.lblLine.IsDisposed)
            {
                lblLine.BeginInvoke((Action)(() =>
                {
                    int s = (int)sqlEditor.DiskEditor.ActiveWindow.LineNumberStartValue;
                    if (s == 0)
                        s = 1;
                    lblLine.Text = "Line: " + (s + sqlEditor.Document.Selection.Start.iLine).ToString("0");
                }));
            }
        }

        private void UpdateStatus()
        {
            // Without a database, all six connection labels are hidden.
            if (mr_database == null)
            {
                lblMachineName.Visible = false;
                lblMachineNameImage.Visible = false;
                lblDatabase.Visible = false;
                lblDatabaseImage.Visible = false;
                lblUser.Visible = false;
                lblUserImage.Visible = false;
                return;
            }

            this.lblMachineName.Visible = true;
            this.lblDatabase.Visible = true;
            this.lblUser.Visible = true;

            this.lblMachineNameImage.Visible = true;
            this.lblDatabaseImage.Visible = true;
            this.lblUserImage.Visible = true;

            lblMachineName.Text = mr_database.DatabaseInfo.ServerName;
            // An empty database name is shown as master.
            lblDatabase.Text = string.IsNullOrEmpty(mr_database.DatabaseInfo.DatabaseName) ? "master" : mr_database.DatabaseInfo.DatabaseName;

            // The trust flag is read from m_databaseInfo. Trusted connections show the Windows
            // user name; others show the login from the database object's info.
            if (m_databaseInfo.TrustedConnection == true)
            {
                this.lblUser.Text = CurrentSession.WinAuthUserName;
            }
            else
            {
                lblUser.Text = mr_database.DatabaseInfo.Login;
            }
        }

        #region CleanUp

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // DialogResult starts as OK and becomes Cancel only when the user chooses not to save.
            this.DialogResult = DialogResult.OK;

            // Only a modified editor with a file name prompts; edited in-memory text closes
            // without a prompt.
            if (sqlEditor.Modified == true)
            {
                if (!String.IsNullOrEmpty(m_fileName))
                {
                    DialogResult dr = MetroMessage.Question("File has changed\r\n\r\nSave before closing?", MessageBoxButtons.YesNoCancel);
                    switch (dr)
                    {
                        case DialogResult.Yes:
                            // The file is saved before the form closes. A failed save keeps the
                            // dialog open.
                            try
                            {
                                sqlEditor.SaveFile(m_fileName, false);
                            }
                            catch (Exception ex)
                            {
                                Logger.Exception(ex);
                                MetroMessage.Exception(ex);
                                e.Cancel = true;
                            }
                            return;

                        case DialogResult.No:
                            this.DialogResult = DialogResult.Cancel;
                            return;

                        case DialogResult.Cancel:
                            // Cancel leaves the switch and reaches e.Cancel below, which keeps the
                            // form open.
                            break;

                        default:
                            return;
                    }
                    e.Cancel = true;
                }
            }
        }
        #endregion

        private void Document_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The line label is refreshed only when the event asks for it.
            if (e.UpdateLineNumber)
            {
                OnSelectionChanged();
            }
        }

        private string m_fileName = null;
        private IDatabaseInfo m_databaseInfo;
        private bool m_noExecute = false;
        /// <summary>
        /// Set by SetDetails; true hides the Execute button.
        /// </summary>
        private bool NoExecute
        {
            get
            {
                return m_noExecute;
            }
            set
            {
                m_noExecute = value;
            }
        }

        private string m_textinmem = null;
        private FindReplaceOptions m_findReplaceOptions;
        private string m_scriptText = string.Empty;
        private Language m_language = Language.SQL;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblDatabaseImage;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.Label lblUserImage;
        private System.Windows.Forms.Label lblUser;
        private Janus.Windows.Ribbon.Ribbon rbnMain;
        private Janus.Windows.Ribbon.RibbonTab rtMain;
        private Janus.Windows.Ribbon.RibbonGroup rgFile;
        private Janus.Windows.Ribbon.ButtonCommand btnSave;
        private Janus.Windows.Ribbon.ButtonCommand btnSaveAs;
        private Janus.Windows.Ribbon.RibbonGroup rgEdit;
        private Janus.Windows.Ribbon.ButtonCommand btnUndo;
        private Janus.Windows.Ribbon.ButtonCommand btnRedo;
        private Janus.Windows.Ribbon.ButtonCommand btnCut;
        private Janus.Windows.Ribbon.ButtonCommand btnCopy;
        private Janus.Windows.Ribbon.ButtonCommand btnPaste;
        private Janus.Windows.Ribbon.ButtonCommand btnCopyAll;
        private Janus.Windows.Ribbon.ButtonCommand btnSelectAll;
        private Janus.Windows.Ribbon.ButtonCommand btnDelete;
        private Janus.Windows.Ribbon.RibbonGroup rgFind;
        private Janus.Windows.Ribbon.ButtonCommand btnFind;
        private Janus.Windows.Ribbon.ButtonCommand btnFindNext;
        private Janus.Windows.Ribbon.ButtonCommand btnFindPrev;
        private Janus.Windows.Ribbon.RibbonGroup rgView;
        private Janus.Windows.Ribbon.ButtonCommand btnReplace;
        private Janus.Windows.Ribbon.ButtonCommand btnGoto;
        private Janus.Windows.Ribbon.ButtonCommand btnLineNumbers;
        private Janus.Windows.Ribbon.ButtonCommand btnLeftMargin;
        private Janus.Windows.Ribbon.RibbonGroup rgSql;
        private Janus.Windows.Ribbon.ButtonCommand btnCheckSyntax;
        private Janus.Windows.Ribbon.ButtonCommand btnExecute;
        private System.Windows.Forms.ContextMenuStrip cmContextMenu;
        private System.Windows.Forms.ToolStripMenuItem tsUndo;
        private System.Windows.Forms.ToolStripMenuItem tsRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsCut;
        private System.Windows.Forms.ToolStripMenuItem tsCopy;
        private System.Windows.Forms.ToolStripMenuItem tsPaste;
        private FastColoredTextBoxNS.Controls.TextEditor sqlEditor;
        private System.Windows.Forms.Label lblMachineName;
        private System.Windows.Forms.Label lblMachineNameImage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: ribbon commands carry shortcuts, such as F5 for Execute and Ctrl+F5 for
        /// Check syntax. KeyPreview is true so ScriptShower_KeyDown sees keys before the editor
        /// does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptShower));
            this.cmContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.Edit2 = new Janus.Windows.UI.CommandBars.UICommand("Edit");
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.lblMachineName = new System.Windows.Forms.Label();
            this.lblMachineNameImage = new System.Windows.Forms.Label();
            this.lblLine = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblDatabaseImage = new System.Windows.Forms.Label();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.lblUserImage = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.rbnMain = new Janus.Windows.Ribbon.Ribbon();
            this.rtMain = new Janus.Windows.Ribbon.RibbonTab();
            this.rgFile = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnSave = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnSaveAs = new Janus.Windows.Ribbon.ButtonCommand();
            this.rgSql = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnExecute = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnCheckSyntax = new Janus.Windows.Ribbon.ButtonCommand();
            this.rgEdit = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnUndo = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnRedo = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnCut = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnCopy = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnPaste = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnCopyAll = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnSelectAll = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnDelete = new Janus.Windows.Ribbon.ButtonCommand();
            this.rgFind = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnFind = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnFindNext = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnFindPrev = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnGoto = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnReplace = new Janus.Windows.Ribbon.ButtonCommand();
            this.rgView = new Janus.Windows.Ribbon.RibbonGroup();
            this.btnLineNumbers = new Janus.Windows.Ribbon.ButtonCommand();
            this.btnLeftMargin = new Janus.Windows.Ribbon.ButtonCommand();
            this.sqlEditor = new FastColoredTextBoxNS.Controls.TextEditor();
            this.usrBottomBar.SuspendLayout();
            this.cmContextMenu.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).BeginInit();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(3, 456);
            this.usrBottomBar.Padding = new System.Windows.Forms.Padding(8, 5, 8, 3);
            this.usrBottomBar.Size = new System.Drawing.Size(1013, 41);
            // 
            // cmContextMenu
            // 
            this.cmContextMenu.BackColor = System.Drawing.Color.White;
            this.cmContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsUndo,
            this.tsRedo,
            this.toolStripMenuItem2,
            this.tsCut,
            this.tsCopy,
            this.tsPaste});
            this.cmContextMenu.Name = "cmContextMenu";
            this.cmContextMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.cmContextMenu.Size = new System.Drawing.Size(145, 120);
            // 
            // tsUndo
            // 
            this.tsUndo.Name = "tsUndo";
            this.tsUndo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.tsUndo.Size = new System.Drawing.Size(144, 22);
            this.tsUndo.Text = "Undo";
            this.tsUndo.Click += new System.EventHandler(this.tsUndo_Click);
            // 
            // tsRedo
            // 
            this.tsRedo.Name = "tsRedo";
            this.tsRedo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
            this.tsRedo.Size = new System.Drawing.Size(144, 22);
            this.tsRedo.Text = "Redo";
            this.tsRedo.Click += new System.EventHandler(this.tsRedo_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.BackColor = System.Drawing.Color.Transparent;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(141, 6);
            // 
            // tsCut
            // 
            this.tsCut.Name = "tsCut";
            this.tsCut.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
            this.tsCut.Size = new System.Drawing.Size(144, 22);
            this.tsCut.Text = "Cut";
            this.tsCut.Click += new System.EventHandler(this.tsCut_Click);
            // 
            // tsCopy
            // 
            this.tsCopy.Name = "tsCopy";
            this.tsCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.tsCopy.Size = new System.Drawing.Size(144, 22);
            this.tsCopy.Text = "Copy";
            this.tsCopy.Click += new System.EventHandler(this.tsCopy_Click);
            // 
            // tsPaste
            // 
            this.tsPaste.Name = "tsPaste";
            this.tsPaste.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
            this.tsPaste.Size = new System.Drawing.Size(144, 22);
            this.tsPaste.Text = "Paste";
            this.tsPaste.Click += new System.EventHandler(this.tsPaste_Click);
            // 
            // Edit2
            // 
            this.Edit2.Key = "Edit";
            this.Edit2.Name = "Edit2";
            // 
            // tlpButtons
            // 
            this.tlpButtons.ColumnCount = 10;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.lblMachineName, 0, 0);
            this.tlpButtons.Controls.Add(this.lblMachineNameImage, 0, 0);
            this.tlpButtons.Controls.Add(this.lblLine, 6, 0);
            this.tlpButtons.Controls.Add(this.lblTotal, 7, 0);
            this.tlpButtons.Controls.Add(this.btnClose, 9, 0);
            this.tlpButtons.Controls.Add(this.lblDatabaseImage, 2, 0);
            this.tlpButtons.Controls.Add(this.lblDatabase, 3, 0);
            this.tlpButtons.Controls.Add(this.lblUserImage, 4, 0);
            this.tlpButtons.Controls.Add(this.lblUser, 5, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(8, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Size = new System.Drawing.Size(997, 33);
            this.tlpButtons.TabIndex = 1;
            // 
            // lblMachineName
            // 
            this.lblMachineName.AutoSize = true;
            this.lblMachineName.BackColor = System.Drawing.Color.Transparent;
            this.lblMachineName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMachineName.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblMachineName.Location = new System.Drawing.Point(19, 0);
            this.lblMachineName.Name = "lblMachineName";
            this.lblMachineName.Size = new System.Drawing.Size(83, 33);
            this.lblMachineName.TabIndex = 8;
            this.lblMachineName.Text = "Machine Name";
            this.lblMachineName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblMachineNameImage
            // 
            this.lblMachineNameImage.BackColor = System.Drawing.Color.Transparent;
            this.lblMachineNameImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMachineNameImage.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblMachineNameImage.Image = SelsaRen.Common.Properties.Resources.Server_small;
            this.lblMachineNameImage.Location = new System.Drawing.Point(0, 0);
            this.lblMachineNameImage.Margin = new System.Windows.Forms.Padding(0);
            this.lblMachineNameImage.Name = "lblMachineNameImage";
            this.lblMachineNameImage.Size = new System.Drawing.Size(16, 33);
            this.lblMachineNameImage.TabIndex = 7;
            // 
            // lblLine
            // 
            this.lblLine.BackColor = System.Drawing.Color.Transparent;
            this.lblLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLine.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblLine.Location = new System.Drawing.Point(294, 3);
            this.lblLine.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.lblLine.Name = "lblLine";
            this.lblLine.Size = new System.Drawing.Size(80, 27);
            this.lblLine.TabIndex = 0;
            this.lblLine.Text = "Line: 01";
            this.lblLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblTotal
            // 
            this.lblTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblTotal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTotal.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblTotal.Location = new System.Drawing.Point(387, 3);
            this.lblTotal.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(80, 27);
            this.lblTotal.TabIndex = 1;
            this.lblTotal.Text = "Lines:";
            this.lblTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnClose.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnClose.Location = new System.Drawing.Point(919, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 27);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // lblDatabaseImage
            // 
            this.lblDatabaseImage.BackColor = System.Drawing.Color.Transparent;
            this.lblDatabaseImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDatabaseImage.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblDatabaseImage.Image = SelsaRen.Common.Properties.Resources.Database_small;
            this.lblDatabaseImage.Location = new System.Drawing.Point(105, 0);
            this.lblDatabaseImage.Margin = new System.Windows.Forms.Padding(0);
            this.lblDatabaseImage.Name = "lblDatabaseImage";
            this.lblDatabaseImage.Size = new System.Drawing.Size(16, 33);
            this.lblDatabaseImage.TabIndex = 3;
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.BackColor = System.Drawing.Color.Transparent;
            this.lblDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDatabase.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblDatabase.Location = new System.Drawing.Point(124, 0);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(89, 33);
            this.lblDatabase.TabIndex = 4;
            this.lblDatabase.Text = "Server Database";
            this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUserImage
            // 
            this.lblUserImage.BackColor = System.Drawing.Color.Transparent;
            this.lblUserImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserImage.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblUserImage.Image = SelsaRen.Common.Properties.Resources.User_small;
            this.lblUserImage.Location = new System.Drawing.Point(226, 3);
            this.lblUserImage.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.lblUserImage.Name = "lblUserImage";
            this.lblUserImage.Size = new System.Drawing.Size(16, 27);
            this.lblUserImage.TabIndex = 5;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.BackColor = System.Drawing.Color.Transparent;
            this.lblUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUser.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblUser.Location = new System.Drawing.Point(248, 0);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(33, 33);
            this.lblUser.TabIndex = 6;
            this.lblUser.Text = "User:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbnMain
            // 
            this.rbnMain.ControlBoxMenu.SuperTipSettings.ImageListProvider = this.rbnMain.ControlBoxMenu;
            this.rbnMain.EnableGlassEffect = false;
            this.rbnMain.FirstTabOffset = 10;
            this.rbnMain.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.rbnMain.ForeColorDark = System.Drawing.Color.FromArgb(38, 38, 38);
            this.rbnMain.ForeColorLight = System.Drawing.Color.FromArgb(68, 68, 68);
            this.rbnMain.HandlesTitleBar = false;
            this.rbnMain.Location = new System.Drawing.Point(3, 32);
            this.rbnMain.Name = "rbnMain";
            this.rbnMain.Office2007ColorScheme = Janus.Windows.Ribbon.Office2007ColorScheme.Custom;
            this.rbnMain.Office2007CustomColor = System.Drawing.Color.White;
            this.rbnMain.ShowCaptionBar = false;
            this.rbnMain.ShowControlBoxButton = false;
            this.rbnMain.ShowCustomizeButton = false;
            this.HelpProvider.SetShowHelp(this.rbnMain, false);
            this.rbnMain.ShowQuickCustomizeMenu = false;
            this.rbnMain.Size = new System.Drawing.Size(1013, 99);
            this.rbnMain.SuperTipComponent.AutoPopDelay = 2000;
            this.rbnMain.SuperTipComponent.BackColor = System.Drawing.Color.White;
            this.rbnMain.SuperTipComponent.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbnMain.SuperTipComponent.FooterForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.rbnMain.SuperTipComponent.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.rbnMain.SuperTipComponent.ImageList = null;
            this.rbnMain.TabIndex = 4;
            this.rbnMain.Tabs.AddRange(new Janus.Windows.Ribbon.RibbonTab[] {
            this.rtMain});
            this.rbnMain.TabStripHeight = 0;
            // 
            // rtMain
            // 
            this.rtMain.Groups.AddRange(new Janus.Windows.Ribbon.RibbonGroup[] {
            this.rgFile,
            this.rgSql,
            this.rgEdit,
            this.rgFind,
            this.rgView});
            this.rtMain.Key = "rtMain";
            this.rtMain.Name = "rtMain";
            this.rtMain.Text = "Main";
            // 
            // rgFile
            // 
            this.rgFile.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnSave,
            this.btnSaveAs});
            this.rgFile.DialogButtonSuperTipSettings.ImageListProvider = this.rgFile;
            this.rgFile.Key = "rgFile";
            this.rgFile.Name = "rgFile";
            this.rgFile.SuperTipSettings.ImageListProvider = this.rgFile;
            this.rgFile.Text = "File";
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Key = "btnSave";
            this.btnSave.Name = "btnSave";
            this.btnSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.btnSave.SuperTipSettings.ImageListProvider = this.btnSave;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnSave_Click);
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveAs.Image")));
            this.btnSaveAs.Key = "btnSaveAs";
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
            this.btnSaveAs.SuperTipSettings.ImageListProvider = this.btnSaveAs;
            this.btnSaveAs.Text = "Save as";
            this.btnSaveAs.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnSaveAs_Click);
            // 
            // rgSql
            // 
            this.rgSql.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnExecute,
            this.btnCheckSyntax});
            this.rgSql.DialogButtonSuperTipSettings.ImageListProvider = this.rgSql;
            this.rgSql.Key = "rgSql";
            this.rgSql.Name = "rgSql";
            this.rgSql.SuperTipSettings.ImageListProvider = this.rgSql;
            this.rgSql.Text = "SQL";
            // 
            // btnExecute
            // 
            this.btnExecute.Image = ((System.Drawing.Image)(resources.GetObject("btnExecute.Image")));
            this.btnExecute.Key = "btnExecute";
            this.btnExecute.Name = "btnExecute";
            this.btnExecute.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.btnExecute.SuperTipSettings.ImageListProvider = this.btnExecute;
            this.btnExecute.Text = "Execute";
            this.btnExecute.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnExecute_Click);
            // 
            // btnCheckSyntax
            // 
            this.btnCheckSyntax.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckSyntax.Image")));
            this.btnCheckSyntax.Key = "btnCheckSyntax";
            this.btnCheckSyntax.Name = "btnCheckSyntax";
            this.btnCheckSyntax.Shortcut = System.Windows.Forms.Shortcut.CtrlF5;
            this.btnCheckSyntax.SuperTipSettings.ImageListProvider = this.btnCheckSyntax;
            this.btnCheckSyntax.Text = "Check syntax";
            this.btnCheckSyntax.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCheckSyntax_Click);
            // 
            // rgEdit
            // 
            this.rgEdit.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnUndo,
            this.btnRedo,
            this.btnCut,
            this.btnCopy,
            this.btnPaste,
            this.btnCopyAll,
            this.btnSelectAll,
            this.btnDelete});
            this.rgEdit.DialogButtonSuperTipSettings.ImageListProvider = this.rgEdit;
            this.rgEdit.Key = "rgEdit";
            this.rgEdit.Name = "rgEdit";
            this.rgEdit.SuperTipSettings.ImageListProvider = this.rgEdit;
            this.rgEdit.Text = "Edit";
            // 
            // btnUndo
            // 
            this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
            this.btnUndo.Key = "btnUndo";
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.btnUndo.SuperTipSettings.ImageListProvider = this.btnUndo;
            this.btnUndo.Text = "Undo";
            this.btnUndo.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnUndo_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
            this.btnRedo.Key = "btnRedo";
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.btnRedo.SuperTipSettings.ImageListProvider = this.btnRedo;
            this.btnRedo.Text = "Redo";
            this.btnRedo.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnRedo_Click);
            // 
            // btnCut
            // 
            this.btnCut.Image = ((System.Drawing.Image)(resources.GetObject("btnCut.Image")));
            this.btnCut.Key = "btnCut";
            this.btnCut.Name = "btnCut";
            this.btnCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.btnCut.SuperTipSettings.ImageListProvider = this.btnCut;
            this.btnCut.Text = "Cut";
            this.btnCut.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCut_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
            this.btnCopy.Key = "btnCopy";
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.btnCopy.SuperTipSettings.ImageListProvider = this.btnCopy;
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCopy_Click);
            // 
            // btnPaste
            // 
            this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
            this.btnPaste.Key = "btnPaste";
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.btnPaste.SuperTipSettings.ImageListProvider = this.btnPaste;
            this.btnPaste.Text = "Paste";
            this.btnPaste.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnPaste_Click);
            // 
            // btnCopyAll
            // 
            this.btnCopyAll.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyAll.Image")));
            this.btnCopyAll.Key = "btnCopyAll";
            this.btnCopyAll.Name = "btnCopyAll";
            this.btnCopyAll.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.btnCopyAll.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Small;
            this.btnCopyAll.SuperTipSettings.ImageListProvider = this.btnCopyAll;
            this.btnCopyAll.Text = "Copy all";
            this.btnCopyAll.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCopyAll_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectAll.Image")));
            this.btnSelectAll.Key = "btnSelectAll";
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.btnSelectAll.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Small;
            this.btnSelectAll.SuperTipSettings.ImageListProvider = this.btnSelectAll;
            this.btnSelectAll.Text = "Select all";
            this.btnSelectAll.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnSelectAll_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Key = "btnDelete";
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Small;
            this.btnDelete.SuperTipSettings.ImageListProvider = this.btnDelete;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnDelete_Click);
            // 
            // rgFind
            // 
            this.rgFind.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnFind,
            this.btnFindNext,
            this.btnFindPrev,
            this.btnGoto,
            this.btnReplace});
            this.rgFind.DialogButtonSuperTipSettings.ImageListProvider = this.rgFind;
            this.rgFind.Key = "rgFind";
            this.rgFind.Name = "rgFind";
            this.rgFind.SuperTipSettings.ImageListProvider = this.rgFind;
            this.rgFind.Text = "Search";
            // 
            // btnFind
            // 
            this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
            this.btnFind.Key = "btnFind";
            this.btnFind.Name = "btnFind";
            this.btnFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.btnFind.SuperTipSettings.ImageListProvider = this.btnFind;
            this.btnFind.Text = "Find";
            this.btnFind.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnFind_Click);
            // 
            // btnFindNext
            // 
            this.btnFindNext.Image = ((System.Drawing.Image)(resources.GetObject("btnFindNext.Image")));
            this.btnFindNext.Key = "btnFindNext";
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.btnFindNext.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Small;
            this.btnFindNext.SuperTipSettings.ImageListProvider = this.btnFindNext;
            this.btnFindNext.Text = "Find next";
            this.btnFindNext.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnFindNext_Click);
            // 
            // btnFindPrev
            // 
            this.btnFindPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnFindPrev.Image")));
            this.btnFindPrev.Key = "btnFindPrev";
            this.btnFindPrev.Name = "btnFindPrev";
            this.btnFindPrev.Shortcut = System.Windows.Forms.Shortcut.ShiftF3;
            this.btnFindPrev.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Small;
            this.btnFindPrev.SuperTipSettings.ImageListProvider = this.btnFindPrev;
            this.btnFindPrev.Text = "Find prev";
            this.btnFindPrev.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnFindPrev_Click);
            // 
            // btnGoto
            // 
            this.btnGoto.Image = ((System.Drawing.Image)(resources.GetObject("btnGoto.Image")));
            this.btnGoto.Key = "btnGoto";
            this.btnGoto.Name = "btnGoto";
            this.btnGoto.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
            this.btnGoto.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Small;
            this.btnGoto.SuperTipSettings.ImageListProvider = this.btnGoto;
            this.btnGoto.Text = "Go to";
            this.btnGoto.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnGoto_Click);
            // 
            // btnReplace
            // 
            this.btnReplace.Image = ((System.Drawing.Image)(resources.GetObject("btnReplace.Image")));
            this.btnReplace.Key = "btnReplace";
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
            this.btnReplace.SuperTipSettings.ImageListProvider = this.btnReplace;
            this.btnReplace.Text = "Replace";
            this.btnReplace.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnReplace_Click);
            // 
            // rgView
            // 
            this.rgView.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
            this.btnLineNumbers,
            this.btnLeftMargin});
            this.rgView.DialogButtonSuperTipSettings.ImageListProvider = this.rgView;
            this.rgView.Key = "rgView";
            this.rgView.Name = "rgView";
            this.rgView.SuperTipSettings.ImageListProvider = this.rgView;
            this.rgView.Text = "View";
            // 
            // btnLineNumbers
            // 
            this.btnLineNumbers.Checked = true;
            this.btnLineNumbers.CheckOnClick = true;
            this.btnLineNumbers.Image = ((System.Drawing.Image)(resources.GetObject("btnLineNumbers.Image")));
            this.btnLineNumbers.Key = "btnLineNumbers";
            this.btnLineNumbers.Name = "btnLineNumbers";
            this.btnLineNumbers.SuperTipSettings.ImageListProvider = this.btnLineNumbers;
            this.btnLineNumbers.Text = "Line numbers";
            this.btnLineNumbers.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnLineNumbers_Click);
            // 
            // btnLeftMargin
            // 
            this.btnLeftMargin.Checked = true;
            this.btnLeftMargin.CheckOnClick = true;
            this.btnLeftMargin.Image = ((System.Drawing.Image)(resources.GetObject("btnLeftMargin.Image")));
            this.btnLeftMargin.Key = "btnLeftMargin";
            this.btnLeftMargin.Name = "btnLeftMargin";
            this.btnLeftMargin.SuperTipSettings.ImageListProvider = this.btnLeftMargin;
            this.btnLeftMargin.Text = "Left margin";
            this.btnLeftMargin.Visible = false;
            this.btnLeftMargin.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnLeftMargin_Click);
            // 
            // sqlEditor
            // 
            this.sqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlEditor.Language = FastColoredTextBoxNS.Language.SQL;
            this.sqlEditor.Location = new System.Drawing.Point(3, 131);
            this.sqlEditor.Modified = false;
            this.sqlEditor.Name = "sqlEditor";
            this.sqlEditor.Size = new System.Drawing.Size(1013, 325);
            this.sqlEditor.TabIndex = 5;
            // 
            // ScriptShower
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1019, 500);
            this.Controls.Add(this.sqlEditor);
            this.Controls.Add(this.rbnMain);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(840, 500);
            this.Name = "ScriptShower";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Resizable = true;
            this.ShowImage = false;
            this.ShowMinimizeMaximize = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Results";
            this.SizeChanged += new System.EventHandler(this.ScriptShower_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScriptShower_KeyDown);
            this.Controls.SetChildIndex(this.rbnMain, 0);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.sqlEditor, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.cmContextMenu.ResumeLayout(false);
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbnMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
