/*
 * Shows script or source text in a modal, syntax-highlighting editor where it can be edited,
 * searched, printed and saved, and for SQL it can also be syntax-checked or executed against a
 * database. Callers either use the static ShowFile, which builds, fills and shows the dialog, or
 * construct the form, call a public SetDetails overload before showing it, and read
 * IsScriptExecuted afterwards. SetDetails picks the highlighting language, loads text from a file
 * or from ScriptText, and fills the status labels; OnLoad then sets the command states from the
 * NoExecute and CheckSyntax flags. Execution runs optional pre- and post-processing scripts around
 * the editor text on one connection and shows the collected messages in a results dialog.
 * HandleSave, SaveAs and SaveFile work together to keep the file name, the cached script text and
 * the editor's Modified flag in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Db;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.UI.Forms
{
	/// <summary>
	/// Represents the window for "Scripts" and "Results".
	/// </summary>
	public class ScriptShower : MetroRibbonForm
	{
	    /// <summary>
	    /// Static, so every instance shares it. btnExecute_Click turns ".sql" into ".vbs" to get
	    /// the VBScript file it launches, and SaveAs compares against the same mapped path so that
	    /// this temporary file is not offered as the default save name.
	    /// </summary>
	    static string s_tempFile = Application.StartupPath + @"\$$temp$$.sql";

	    /// <summary>
	    /// Stays null when the form is built without database info. The CheckSyntax and NoExecute
	    /// getters treat null as "no database features", and UpdateStatus returns early on it.
	    /// </summary>
	    private readonly Database r_database;

	    /// <summary>
	    /// The connection settings given to the constructor. SetDetails passes them to
	    /// r_database.DatabaseInfo.Clone, and UpdateStatus reads TrustedConnection from them.
	    /// </summary>
	    private readonly IDatabaseInfo r_databaseInfo;

		/// <summary>
		/// When true, SetDetails takes the text from m_scriptText rather than a file, and SaveFile
		/// writes to disk only when forced (the Save As path).
		/// </summary>
		private bool m_memoryMode;

		/// <summary>
		/// True while SetDetails fills the editor, so the text-changed handler skips the line-count
		/// label. UpdateLineCount sets that label once, after loading is done.
		/// </summary>
		private bool m_isLoading;

		/// <summary>
		/// Raw flag as requested by the caller. The NoExecute getter also forces true when there is
		/// no database.
		/// </summary>
		private bool m_noExecute;

		/// <summary>
		/// Raw flag as requested by the caller. The CheckSyntax getter also forces false when there
		/// is no database.
		/// </summary>
		private bool m_checkSyntax;

		/// <summary>
		/// Set by SaveFile. After any save, SqlScriptExecute runs the live editor text rather than
		/// the cached m_scriptText.
		/// </summary>
		private bool m_scriptSaved;

		/// <summary>
		/// Set once the SQL results dialog has closed or the VBScript file has been started.
		/// </summary>
		private bool m_isScriptExecuted;

        /// <summary>
        /// Escape closes the form only on a key-up that follows a key-down seen by this form. A
        /// key-up whose key-down went elsewhere does nothing.
        /// </summary>
        private bool m_escapeKeyDownDetected;

		/// <summary>
		/// Null stands for Unicode through the FileEncoding getter.
		/// </summary>
		private Encoding m_fileEncoding;

		/// <summary>
		/// Holds the find dialog only while it is shown. The using block in OpenFind or
		/// OpenFindReplace disposes it afterwards.
		/// </summary>
		private Form m_objFind;

		/// <summary>
		/// Cached script text. It is the source for memory mode and for executing an unmodified,
		/// unsaved script, and SaveFile refreshes it.
		/// </summary>
		private string m_scriptText = string.Empty;

		/// <summary>
		/// One options object shared by the Find and Replace dialogs and by Find next and Find
		/// prev. The text typed in a dialog is therefore reused by F3 and Shift+F3.
		/// </summary>
		private readonly FindReplaceOptions r_findReplaceOptions = new FindReplaceOptions();

        /// <summary>
        /// Set only by ShowFile. When present, SaveAs builds its filter from it instead of from
        /// m_typeEditor.
        /// </summary>
        private LanguageInfo m_languageInfo;

	    /// <summary>
	    /// Chooses the highlighting language in SetDetails, the SaveAs filter, and whether Execute
	    /// launches a VBScript file or runs SQL.
	    /// </summary>
	    private OpenEditor.EditorType m_typeEditor;

	    /// <summary>
	    /// Inline pre-processing SQL. When it is non-empty it takes precedence over
	    /// m_preProcessingFile, and only one of the two is run.
	    /// </summary>
	    private string m_preProcessingScript = String.Empty;

	    /// <summary>
	    /// Inline post-processing SQL. When it is non-empty it takes precedence over
	    /// m_postProcessingFile.
	    /// </summary>
	    private string m_postProcessingScript = String.Empty;

	    /// <summary>
	    /// Used only when m_preProcessingScript is empty.
	    /// </summary>
	    private string m_preProcessingFile = String.Empty;

	    /// <summary>
	    /// Used only when m_postProcessingScript is empty.
	    /// </summary>
	    private string m_postProcessingFile = String.Empty;

		/// <summary>
		/// Path last loaded or saved. When it is empty outside memory mode, HandleSave goes through
		/// SaveAs to ask for a name.
		/// </summary>
		private string m_fileName;

		private IContainer components;
		private ActiproSoftware.SyntaxEditor.SyntaxEditor sqlEditor;
		private Janus.Windows.UI.CommandBars.UICommand Edit2;
		private TableLayoutPanel tlpButtons;
		private Label lblLine;
		private Label lblTotal;
		private Button btnClose;
		private Label lblDatabaseImage;
		private Label lblDatabase;
		private Label lblUserImage;
		private Label lblUser;
		private Janus.Windows.Ribbon.Ribbon rbnMain;
		private Janus.Windows.Ribbon.RibbonTab rtMain;
		private Janus.Windows.Ribbon.RibbonGroup rgFile;
		private Janus.Windows.Ribbon.ButtonCommand btnSave;
		private Janus.Windows.Ribbon.ButtonCommand btnSaveAs;
		private Janus.Windows.Ribbon.ButtonCommand btnPrint;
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
		private ContextMenuStrip cmContextMenu;
		private ToolStripMenuItem tsUndo;
		private ToolStripMenuItem tsRedo;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem tsCut;
		private ToolStripMenuItem tsCopy;
		private ToolStripMenuItem tsPaste;
		private Label lblMachineNameImage;
		private Label lblMachineName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScriptShower"/> class
        /// </summary>
        /// <param name="databaseInfo">Database info settings</param>
        public ScriptShower(IDatabaseInfo databaseInfo)
        {
            // Must run first, because the labels hidden below are created inside it.
            InitializeComponent();
            
            r_databaseInfo = databaseInfo;

            // Without database info the server, database and user labels are hidden and r_database
            // stays null. That turns off syntax checking and execution through the getters, and
            // UpdateStatus leaves the labels hidden.
            if (r_databaseInfo == null)
			{
				r_database = null;
				this.lblMachineNameImage.Visible = false;
				this.lblMachineName.Visible = false;
				this.lblDatabaseImage.Visible = false;
				this.lblDatabase.Visible = false;
				this.lblUserImage.Visible = false;
				this.lblUser.Visible = false;
			}
			else
			{
				r_database = new Database();
			}
			// A default only; every SetDetails overload overwrites it with the caller's encoding,
			// and null maps back to Unicode.
			FileEncoding = Encoding.Unicode;
        }

        /// <summary>
        /// Occurs before the script syntax is checked; the handler may change the script text.
        /// </summary>
        public event OnPreCheckSyntaxEvent PreCheckEvent;

        /// <summary>
        /// Gets or sets the temp file used by "Check script".
        /// </summary>
        /// <value></value>
        public static string TempFile
        {
            get { return s_tempFile; } 
            // The FileInfo constructor rejects a malformed or inaccessible path. Each of the
            // caught failures is rethrown as ArgumentException, with the cause kept as the inner
            // exception.
            set
            {
                FileInfo tempFile;

                try
                {
                    tempFile = new FileInfo(value);
                }
                catch (ArgumentException e)
                {
                    throw new ArgumentException("Incorrect file name.", e);
                }
                catch (IOException e)
                {
                    throw new ArgumentException("Incorrect file name.", e);
                }
                catch (UnauthorizedAccessException e)
                {
                    throw new ArgumentException("Incorrect file name.", e);
                }
                
                // FullName makes the path absolute, so a relative value such as "t.sql" is
                // resolved against the current directory when it is set, not later.
                s_tempFile = tempFile.FullName; 
            }
        }

        /// <summary>
        /// Gets value indicating whether the script has been executed
        /// </summary>
        public bool IsScriptExecuted
        {
            get { return m_isScriptExecuted; }
        }

		/// <summary>
		/// Gets or sets the memory mode.
		/// </summary>
		/// <value>Set to True for memory mode. In this case the editor content is not loaded from or stored to disk.</value>
		public bool MemoryMode
		{
			get { return m_memoryMode; }
			set { m_memoryMode = value; }
		}

		/// <summary>
		/// Gets or sets the value indicating whether the editor is in a ReadOnly mode
		/// </summary>
		/// <value>true for the form's text box to be read-only</value>
		public bool ReadOnly
		{
			// Stored on the editor document. Application_Idle and OnSelectionChanged read it to
			// disable Replace, Cut, Delete and Paste.
			get { return this.sqlEditor.Document.ReadOnly; }
			set { this.sqlEditor.Document.ReadOnly = value; }
		}

		/// <summary>
		/// Gets or sets the logotype icon
		/// </summary>
		/// <value>Logotype icon</value>
		public Icon LogoIcon
		{
			get { return this.Icon; }
			set { this.Icon = value; }
		}

		/// <summary>
		/// Gets or sets the window editor type.
		/// </summary>
		/// <value>The  editor type.</value>
	    public OpenEditor.EditorType TypeEditor
        {
            get { return m_typeEditor; }
            set { m_typeEditor = value; }
        }

        /// <summary>
        /// Gets or sets the post processing file script.
        /// </summary>
        /// <value></value>
        public string PostProcessingFile
        {
            get { return m_postProcessingFile; }
            set { m_postProcessingFile = value; }
        }

        /// <summary>
        /// Gets or sets the post processing script.
        /// </summary>
        /// <value></value>
        public string PostProcessingScript
        {
            get { return m_postProcessingScript; }
            set { m_postProcessingScript = value; }
        }

        /// <summary>
        /// Gets or sets the pre processing file script.
        /// </summary>
        /// <value></value>
        public string PreProcessingFile
        {
            get { return m_preProcessingFile; }
            set { m_preProcessingFile = value; }
        }

        /// <summary>
        /// Gets or sets the pre processing script.
        /// </summary>
        /// <value></value>
        public string PreProcessingScript
        {
            get { return m_preProcessingScript; }
            set { m_preProcessingScript = value; }
        }

		/// <summary>
		/// Gets or sets the holder for the script text.
		/// </summary>
		/// <value>The  script text.</value>
		public string ScriptText
		{
			// Read during SetDetails and during execution. Setting it after SetDetails does not
			// change the editor text.
			get { return m_scriptText; }
            set { m_scriptText = value; }
		}

		private bool CheckSyntax
		{
			set { m_checkSyntax = value; }
			// True only when the check was requested and a database exists. For example, a true
			// value set on a form built with null database info still reads back as false.
			get { return m_checkSyntax && ( r_database != null ); }
		}

		private bool NoExecute
		{
			set { m_noExecute = value; }
			// Also true without a database, so btnExecute_Click returns at once in that case, even
			// for the VBScript editor.
			get { return m_noExecute || ( r_database == null ); }
		}
		#region DataMembers

		private Encoding FileEncoding
		{
			// A null encoding from any SetDetails caller therefore still saves and executes as
			// Unicode.
			get { return ( m_fileEncoding == null ) ? Encoding.Unicode : m_fileEncoding; }

			set { m_fileEncoding = value; }
		}

		#endregion

		#region methods

		/// <summary>
		/// Handles showing of files such as VBS, VBA, VBP, JS, BAS, C, C++, C#, FRM, CLS, H, J, 
		/// JAVA.
		/// </summary>
		/// <param name="logotypeIcon">the logotype the Icon</param>
		/// <param name="databaseInfo">the database info</param>
		/// <param name="fileName">Path to the file to be shown</param>
		/// <param name="fileEncoding">the files Encoding</param>
		/// <param name="languageName">the file type</param>
		/// <param name="fileExtension">the file extension</param>
		/// <param name="language">the syntax language</param>
        public static void ShowFile(Icon logotypeIcon, IDatabaseInfo databaseInfo, string fileName, Encoding fileEncoding, string languageName, string fileExtension, SyntaxLanguage language)
		{
            // Same as the overload below, with no language data.
            ShowFile(logotypeIcon, databaseInfo, fileName, fileEncoding, languageName, fileExtension, language, null);
        }

	    /// <summary>
	    /// Handles showing of files such as VBS, VBA, VBP, JS, BAS, C, C++, C#, FRM, CLS, H, J, 
	    /// JAVA.
	    /// </summary>
	    /// <param name="logotypeIcon">the logotype the Icon</param>
	    /// <param name="databaseInfo">the database info</param>
	    /// <param name="fileName">Path to the file to be shown</param>
	    /// <param name="fileEncoding">the files Encoding</param>
	    /// <param name="languageName">the file type</param>
	    /// <param name="fileExtension">the file extension</param>
	    /// <param name="language">the syntax language</param>
	    /// <param name="languageData">the language data</param>
        public static void ShowFile(Icon logotypeIcon, IDatabaseInfo databaseInfo, string fileName, Encoding fileEncoding, string languageName, string fileExtension, SyntaxLanguage language, object languageData)
        {
            // The form is disposed as soon as the modal dialog returns.
            using (ScriptShower dlg = new ScriptShower(databaseInfo))
            {
                // The private SetDetails forces NoExecute, so files shown this way are never
                // executed. Syntax checking is offered only for a language whose key is "SQL", and
                // only when a database is present.
                dlg.SetDetails(fileName, fileEncoding, language);
                // Assigned after SetDetails has set the language on the document.
                dlg.sqlEditor.Document.LanguageData = languageData;
                // Files shown this way are always editable.
                dlg.ReadOnly = false;
                dlg.Text = Path.GetFileName(fileName);
                dlg.Icon = logotypeIcon;
                // Makes SaveAs offer a "<name> Files" filter for this extension.
                dlg.m_languageInfo = new LanguageInfo(languageName, fileExtension);
                dlg.ShowDialog();
            }
        }

		/// <summary>
		/// Adds a search indicator to the sql editor.
		/// </summary>
		/// <param name="startPosition">Line number.</param>
		/// <param name="length">Length of the search indicator.</param>
		public void AddSearchIndicator(int startPosition, int length)
		{
			// A zero length adds nothing.
			if (length != 0)
			{
				string searchLayerKey = "Selection";

				// Looked up by key, so every call shares one layer, which is created on first use.
				SpanIndicatorLayer searchLayer = this.sqlEditor.Document.SpanIndicatorLayers[searchLayerKey];

				if (searchLayer == null)
				{
					searchLayer = new SpanIndicatorLayer(searchLayerKey, 300);
					this.sqlEditor.Document.SpanIndicatorLayers.Add(searchLayer);
				}

				// For example, start 10 with length 5 gives the range 10 to 15. An indicator that
				// overlaps one already in the layer is skipped, so highlighting the same match
				// twice does not stack.
				TextRange searchRange = new TextRange(startPosition, startPosition + length);
				if (!searchLayer.OverlapsWith(searchRange))
					searchLayer.Add(new SearchIndicator(), startPosition, length);
			}
		}

		/// <summary>
		/// Set details for show script dialog
		/// </summary>
		/// <param name="fileName">Path to the file to be shown</param>
		/// <param name="noExecute">True - the script will be read-only and not executed</param>
		/// <param name="type">Type of editor</param>
		/// <param name="checkSyntax"></param>
		/// <param name="isMemoryMode"></param>
        public void SetDetails(string fileName, bool noExecute, OpenEditor.EditorType type, bool checkSyntax, bool isMemoryMode)
        {
            // A null encoding makes the load use the LoadFile overload without an encoding, and
            // saving then falls back to Unicode.
            SetDetails(fileName, null, noExecute, type, checkSyntax, isMemoryMode);
        }

        /// <summary>
        /// Set details for show script dialog
        /// </summary>		
        /// <param name="filePath">Path to the file to be shown</param>
        /// <param name="doNotExecute">True - the script will be read-only and not executed</param>
        /// <param name="type">Type of editor</param>
        /// <param name="doNotCheckSyntax"></param>
        /// <param name="isMemoryMode"></param>
        /// <param name="scriptText"></param>
		public void SetDetails( string filePath, bool doNotExecute, OpenEditor.EditorType type, bool doNotCheckSyntax, bool isMemoryMode, string scriptText )
        {
            // Stored before delegating, so memory mode or an empty path loads this text into the
            // editor.
            m_scriptText = scriptText;

            // Inverts the caller's "do not check" flag into the positive flag that the other
            // overload expects.
            this.SetDetails(filePath, doNotExecute, type, !doNotCheckSyntax, isMemoryMode);
        }

        /// <summary>
        /// Set details for show script dialog
        /// </summary>
        /// <param name="fileName">Path to the file to be shown</param>
        /// <param name="fileEncoding">the file encoding</param>
        /// <param name="noExecute">True - the script will be read-only and not executed</param>
        /// <param name="type">Type of editor</param>
        /// <param name="checkSyntax"></param>
        /// <param name="isMemoryMode"></param>
        public void SetDetails(string fileName, Encoding fileEncoding, bool noExecute, OpenEditor.EditorType type, bool checkSyntax, bool isMemoryMode)
        {
            // Kept for the SaveAs filter and the Execute branch later on.
            m_typeEditor = type;
            FileEncoding = fileEncoding;

            // Disposed when the block ends, including on the early return for a missing file.
            using (new WaitingOperation(this))
            {
                // Both margins start checked; InitializeOnLoad applies these states to the editor
                // when the form loads.
                this.btnLeftMargin.Checked = true;
                this.btnLineNumbers.Checked = true;
                this.MemoryMode = isMemoryMode;
                // Suppresses the text-changed handler's label updates until loading is finished.
                m_isLoading = true;
                this.NoExecute = noExecute;
                // Syntax checking is offered only for the SQL editor type, and the getter further
                // requires a database.
                this.CheckSyntax = checkSyntax && (type == OpenEditor.EditorType.selsaRenEditor);
                if (r_database != null)
                {
                   // Must come before UpdateStatus, which reads the server, database and login
                   // from r_database.DatabaseInfo.
                   r_database.DatabaseInfo.Clone(r_databaseInfo);
                }
                // Hidden by default; only the SQL branch below shows them.
                this.btnCheckSyntax.Visible = false;
                // Uses the raw argument. InitializeOnLoad later recomputes this from the NoExecute
                // getter, which also accounts for a missing database.
                this.btnExecute.Visible = !noExecute;
                this.rgSql.Visible = false;

                // Any editor type not listed here keeps the document's current language.
                switch (type)
                {
                    case OpenEditor.EditorType.apexCSharpEditor:
                        // The highlighting definitions are embedded XML resources, so these names
                        // must match the resource names in the assembly exactly.
                        this.sqlEditor.Document.LoadLanguageFromXml(Resources.GetEmbeddedResource("SelsaRen.Common.UI.Forms.ScriptShower.CSharpEditor.xml"), 0);
                        break;
                    case OpenEditor.EditorType.apexJScriptEditor:
                        this.sqlEditor.Document.LoadLanguageFromXml(Resources.GetEmbeddedResource("SelsaRen.Common.UI.Forms.ScriptShower.JScriptEditor.xml"), 0);
                        break;
                    case OpenEditor.EditorType.apexVbNetEditor:
                        this.sqlEditor.Document.LoadLanguageFromXml(Resources.GetEmbeddedResource("SelsaRen.Common.UI.Forms.ScriptShower.VBDotNetEditor.xml"), 0);
                        break;
                    case OpenEditor.EditorType.apexVbScriptEditor:
                        this.sqlEditor.Document.LoadLanguageFromXml(Resources.GetEmbeddedResource("SelsaRen.Common.UI.Forms.ScriptShower.VBScriptEditor.xml"), 0);
                        break;
                    case OpenEditor.EditorType.apexXMLEditor:
                        this.sqlEditor.Document.LoadLanguageFromXml(Resources.GetEmbeddedResource("SelsaRen.Common.UI.Forms.ScriptShower.XMLEditor.xml"), 0);
                        break;
                    case OpenEditor.EditorType.selsaRenEditor:
                        {
                            if (this.CheckSyntax)
                            {
                                this.btnCheckSyntax.Visible = true;
                                this.rgSql.Visible = true;
                            }
                            this.sqlEditor.Document.LoadLanguageFromXml(Resources.GetEmbeddedResource("SelsaRen.Common.UI.Forms.ScriptShower.SQLEditor.xml"), 0);
                            break;
                        }
                     case OpenEditor.EditorType.plainText:
                        this.sqlEditor.Document.Language = SyntaxLanguage.PlainText;
                        break;
               }


                // The file path is consulted only outside memory mode. A missing file shows a
                // warning and returns with an empty editor, m_fileName unset, and the line count
                // and status labels not refreshed.
                if ( !m_memoryMode) //not memory mode
                {
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        if (!File.Exists(fileName))
                        {
                            MetroMessage.Warning("File '" + fileName + "' doesn't exist", MessageBoxButtons.OK);
                            m_isLoading = false;
                            return;
                        }
					
                        // Recorded only after the existence check, so HandleSave will not treat a
                        // missing path as the script's file.
                        m_fileName = fileName;
                        if (fileEncoding == null)
                            this.sqlEditor.Document.LoadFile(fileName);
                        else
                            this.sqlEditor.Document.LoadFile(fileName, fileEncoding);
                    }
                    else
                        this.sqlEditor.Document.Text = m_scriptText;
                }
                else // memory mode
                {
                    this.sqlEditor.Document.Text = m_scriptText;
                }
                // Also moves the caret to the first line, so a freshly loaded script starts at the
                // top.
                UpdateLineCount();
                UpdateStatus();
                m_isLoading = false;
            }
        }

	    /// <summary>
	    /// The sql_editor_ undo_ redo_ state_ changed.
	    /// </summary>
	    /// <param name="sender">The sender.</param>
	    /// <param name="e">The e.</param>
	    public void sqlEditor_UndoRedoStateChanged(object sender, UndoRedoStateChangedEventArgs e)
		{
			// The ribbon and context-menu Undo and Redo items are kept in step from the document's
			// undo stack.
			this.btnRedo.Enabled = this.tsRedo.Enabled = sqlEditor.Document.UndoRedo.CanRedo;
			this.btnUndo.Enabled = this.tsUndo.Enabled = sqlEditor.Document.UndoRedo.CanUndo;
        }
		
		#endregion

		#region event handlers

		#region Override form events

		/// <summary>
		/// Raises the FormClosed event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnClosed(EventArgs e)
		{
			// Unhook from events
			Application.Idle -= new EventHandler(this.Application_Idle);

			// Closes the form
			base.OnClosed(e);
		}

		/// <summary>
		/// Raises the FormClosing event.
		/// </summary>
		/// <param name="e">A System.ComponentModel.CancelEventArgs that contains the event data.</param>
		protected override void OnClosing(CancelEventArgs e)
		{
			// Every close starts as OK; choosing "No" below turns it into Cancel so the caller can
			// tell that changes were discarded.
			base.OnClosing(e);

			this.DialogResult = DialogResult.OK;

			// The save prompt appears only when the document has unsaved edits.
			if (sqlEditor.Document.Modified)
			{
				DialogResult answer = MetroMessage.Question("File has changed - do you want to save before closing?", MessageBoxButtons.YesNoCancel);
				switch (answer)
				{
				    case DialogResult.Yes :
					    // A failed write (HandleSave returns false) cancels the close, so the
					    // edits are not lost.
					    e.Cancel = !this.HandleSave();
                        break;
				    case DialogResult.No :
					    // Cleared so the prompt is not shown again while the close continues.
					    sqlEditor.Document.Modified = false;
					    this.DialogResult = DialogResult.Cancel;
                        break;
				    case DialogResult.Cancel :
					    e.Cancel = true;
					    break;
				}
			}
		}

		/// <summary>
		/// Raises the KeyDown event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.KeyEventArgs that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Only remembers the key-down; the form closes on the matching key-up in OnKeyUp.
			// KeyPreview is set in InitializeComponent, so this sees keys before the editor does.
			if (e.KeyCode == Keys.Escape)
				m_escapeKeyDownDetected = true;
		}

		/// <summary>
		/// Raises the System.Windows.Forms.Control.KeyUp event.
		/// </summary>
		/// <param name="e">A System.Windows.Forms.KeyEventArgs that contains the event data</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
            base.OnKeyUp(e);

            // The flag is cleared before Close so that a later key-up cannot act on a stale
            // key-down.
            if (e.KeyCode == Keys.Escape && m_escapeKeyDownDetected)
		    {
		        m_escapeKeyDownDetected = false;
                Close();
		    }
        }

		/// <summary>
		/// Raises the System.Windows.Forms.Form.Load event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Any exception from InitializeOnLoad is swallowed, so the event hooks below are still
			// attached.
			try
			{
				InitializeOnLoad();
			}
			catch { }

			// Hooked here rather than in InitializeComponent, together with the other load-time
			// wiring.
			sqlEditor.SelectedViewChanged += new EventHandler(this.sqlEditor_SelectedViewChanged);

			// Application.Idle is a static event; OnClosed removes this handler, otherwise it
			// would keep a reference to the form and go on running.
			Application.Idle += new EventHandler(Application_Idle);

			// Sets the line label and clipboard buttons once before any selection event arrives.
			OnSelectionChanged();
		}

		/// <summary>
		/// Handles Idle application event for controls
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event arguments</param>
		private void Application_Idle(object sender, EventArgs e)
		{
			// Polled on each idle pass, so Save is enabled exactly while the document is modified,
			// and Replace is disabled for read-only text.
			this.btnSave.Enabled = this.sqlEditor.Document.Modified;
            this.btnReplace.Enabled = !this.sqlEditor.Document.ReadOnly;
		}
		#endregion ovveride form events

		/// <summary>
		/// The sql editor_ document text changed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The e.</param>
		private void SQLEditor_DocumentTextChanged( object sender, DocumentModificationEventArgs e )
		{
			// The count is padded to at least two digits: 7 lines shows "Lines: 07", and 123 shows
			// "Lines: 123".
			if ( !m_isLoading )
				this.lblTotal.Text = "Lines: " + this.sqlEditor.Document.Lines.Count.ToString( "00" );
		}
		private void sqlEditor_SelectedViewChanged(object sender, EventArgs e)
		{
			OnSelectionChanged();
		}

		/// <summary>
		/// SQL editor on selection changed
		/// </summary>
		/// <param name="sender">Sending object</param>
		/// <param name="e">Event arguments</param>
		private void SQLEditor_SelectionChanged(object sender, SelectionEventArgs e)
		{
			OnSelectionChanged();
		}

		/// <summary>
		/// Check syntax for script
		/// </summary>
		/// <param name="sql">Sql text</param>
		private void SqlScriptCheckSyntax(string sql)
		{
			using (new WaitingOperation(this))
			{
				try
				{
					// The connection is opened per check. The messages are read before
					// CloseConnection, while the database object still holds them from this
					// compile.
					this.r_database.Connect();
					string result = this.r_database.CompileScript(sql);
					SQLServerMessage[] messages = this.r_database.SQLServerMessages;
					this.r_database.CloseConnection();

					// A non-empty result means problems were found. Server messages are shown in
					// the results grid when there are any; otherwise the raw result text goes into
					// a warning.
					if (!String.IsNullOrEmpty(result))
					{
						if (messages.Length > 0)
						{
							using(SQLScriptResults scriptResults = new SQLScriptResults())
							{
								scriptResults.Text = "Script parsing results";
								scriptResults.LogoIcon = LogoIcon;
								scriptResults.ShowIcon = ShowIcon;
								scriptResults.ShowDialog(messages, this);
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
				catch (SqlException err)
				{
					MetroMessage.Warning(string.Format("Script parsing results:\r\n\r\n{0}", err), MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// Execute the script
		/// </summary>
		private void SqlScriptExecute()
		{
			using (new WaitingOperation(this))
			{
				try
				{
					// One connection serves the pre-processing script, the main script and the
					// post-processing script in turn.
					r_database.Connect();
					ArrayList results = new ArrayList();
					ArrayList lastResult;

					//pre processing
					if (ExecutePreprocessingScript(r_database, true, results))
					{
                        List<string> errorMessages = new List<string>();

					    // Errors are collected after every stage into one list that is handed to
					    // the results dialog.
					    CollectErrors(r_database, errorMessages);

						//execute script
						if (sqlEditor.Document.Modified || m_scriptSaved)
						{
							// Taken with CR+LF line ends, whatever the document itself uses.
							lastResult = r_database.ProcessScript(sqlEditor.Document.GetText(LineTerminator.CarriageReturnNewline), "Script", false);
						    CollectErrors(r_database, errorMessages);
						}
						else
						{
							//need to reload in-memory text
							if (!m_memoryMode && string.IsNullOrEmpty(m_scriptText) && !string.IsNullOrEmpty(m_fileName))
							{
								using(StreamReader sr = new StreamReader(m_fileName))
								{
									m_scriptText = sr.ReadToEnd();
								}
							}
							lastResult = r_database.ProcessScript(m_scriptText, "Script", false);
							CollectErrors(r_database, errorMessages);
						}

						// A null result from ProcessScript adds nothing.
						if (lastResult != null)
							results.AddRange(lastResult);

						// A blank entry separates the main output from the post-processing output.
						results.Add(" ");

						//post processing
						ExecutePostprocessingScript(r_database, true, results);
					    CollectErrors(r_database, errorMessages);

						// Show results
						using (SQLScriptResults scriptResults = new SQLScriptResults())
						{
							scriptResults.LogoIcon = LogoIcon;
							scriptResults.ShowIcon = ShowIcon;
							scriptResults.ShowDialog(results, errorMessages, this);
							// Set after the results dialog returns, so a failure before that
							// leaves the flag false.
							m_isScriptExecuted = true;
						}
					}
				}
				catch ( Exception err )
				{
					// Any failure in any stage is shown to the user. The finally block then closes
					// the connection and ignores errors from closing.
					MetroMessage.Exception(err);
				}
				finally
				{
					try
					{
						this.r_database.CloseConnection();
					}
				    catch (Exception) {}
				}
			}
		}

	    /// <summary>
	    /// The toggle left margin.
	    /// </summary>
	    /// <param name="value">The value.</param>
	    private void ToggleLeftMargin(bool value)
        {
            // A width of 42 shows the selection margin and 0 hides it.
            int margin = 0;

            if (value)
                margin = 42;

            sqlEditor.SelectionMarginWidth = margin;
        }

		#region ToolStrip Menus events

		private void tsCopy_Click(object sender, EventArgs e)
		{
			this.sqlEditor.SelectedView.CopyToClipboard();
		}

		private void tsCut_Click(object sender, EventArgs e)
		{
			this.sqlEditor.SelectedView.CutToClipboard();
		}

		private void tsPaste_Click(object sender, EventArgs e)
		{
			this.sqlEditor.SelectedView.PasteFromClipboard();
		}

		private void tsRedo_Click(object sender, EventArgs e)
		{
			this.sqlEditor.Document.UndoRedo.Redo();
		}

		private void tsUndo_Click(object sender, EventArgs e)
		{
			this.sqlEditor.Document.UndoRedo.Undo();
		}

		#endregion

		#region Ribbon commands events

		private void btnCheckSyntax_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			// The handler may replace the text through ref. Only the checked text changes; the
			// editor keeps its own text.
			string sql = this.sqlEditor.Document.Text;

			if (PreCheckEvent != null)
				PreCheckEvent(ref sql);

			SqlScriptCheckSyntax(sql);
		}

		private void btnCopy_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			this.sqlEditor.SelectedView.CopyToClipboard();
		}

		private void btnCopyAll_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			try
			{
				// Copies the whole document with CR+LF line ends, even with no selection. The true
				// argument keeps the data on the clipboard after the application exits.
				Clipboard.SetDataObject(this.sqlEditor.Document.GetText(LineTerminator.CarriageReturnNewline), true);
			}
			catch (SystemException err)
			{
				MetroMessage.Exception(err);
			}
		}

		private void btnCut_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			this.sqlEditor.SelectedView.CutToClipboard();
		}

		private void btnDelete_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			this.sqlEditor.SelectedView.Delete();
		}

		private void btnExecute_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			// Also true without a database, so the keyboard shortcut does nothing when the button
			// is hidden.
			if (this.NoExecute)
				return;

			if (m_typeEditor == OpenEditor.EditorType.apexVbScriptEditor)
			{
				try
				{
					// For example, "...\$$temp$$.sql" becomes "...\$$temp$$.vbs". The editor text
					// is written there and opened through the shell's file association.
					string scriptFile = s_tempFile.Replace(".sql", ".vbs");
					this.sqlEditor.Document.SaveFile(scriptFile, FileEncoding, LineTerminator.CarriageReturnNewline);
					Process.Start(scriptFile);
					m_isScriptExecuted = true;
				}
				catch (Exception err)
				{
					MetroMessage.Exception(err);
				}
			}
			else
			{
				// Every other editor type runs the text as SQL with pre- and post-processing.
				SqlScriptExecute();
			}
		}

		private void btnFind_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			OpenFind();
		}

		private void btnFindNext_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			DoFindNextPrev(true);
		}

		private void btnFindPrev_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			DoFindNextPrev(false);
		}

		private void btnGoto_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			OpenGoto();
		}

		private void btnLeftMargin_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			// Applies the button's checked state to the editor's selection margin.
			ToggleLeftMargin(this.btnLeftMargin.Checked);
		}

		private void btnLineNumbers_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			// Shows or hides the line-number margin to match the button's checked state.
			this.sqlEditor.LineNumberMarginVisible = this.btnLineNumbers.Checked;
		}

		private void btnPaste_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			this.sqlEditor.SelectedView.PasteFromClipboard();
		}

		private void btnPrint_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			DoFilePrint();
		}

		private void btnRedo_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			this.sqlEditor.Document.UndoRedo.Redo();
		}

		private void btnReplace_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			OpenFindReplace();
		}

		private void btnSave_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			HandleSave();
		}

		private void btnSaveAs_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			SaveAs();
		}

		private void btnSelectAll_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			this.sqlEditor.SelectedView.Selection.SelectAll();
		}

		private void btnUndo_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
		{
			this.sqlEditor.Document.UndoRedo.Undo();
		}

		#endregion


		/// <summary>
		/// Update the line count
		/// </summary>
		private void UpdateLineCount()
		{
			// GoToLine(0) places the caret on the first line before the total is shown.
			this.sqlEditor.SelectedView.GoToLine(0);
			this.lblTotal.Text = "Lines: " + this.sqlEditor.Document.Lines.Count.ToString("00");
		}

		/// <summary>
		/// Update status
		/// </summary>
		private void UpdateStatus()
		{
			// Without a database the status labels stay hidden, as set in the constructor.
			if (this.r_database == null)
				return;

			lblMachineNameImage.Visible = true;
			lblMachineName.Visible = true;
			lblDatabaseImage.Visible = true;
			lblDatabase.Visible = true;

			this.lblMachineName.Text = this.r_database.DatabaseInfo.ServerName;
			// An empty database name is shown as "master".
			this.lblDatabase.Text = (string.IsNullOrEmpty(this.r_database.DatabaseInfo.DatabaseName) ? "master" : this.r_database.DatabaseInfo.DatabaseName);

			// With a trusted connection the Windows user of the session is shown; otherwise the
			// configured login is shown.
			if (r_databaseInfo.TrustedConnection)
				this.lblUser.Text = CurrentSession.WinAuthUserName;
			else
				this.lblUser.Text = this.r_database.DatabaseInfo.Login;
		}
		#endregion event functions

		#region Private methods

	    /// <summary>
	    /// The collect errors.
	    /// </summary>
	    /// <param name="db">The db.</param>
	    /// <param name="errorMessages">The error messages.</param>
	    private void CollectErrors(Database db, List<string> errorMessages)
	    {
	        // Appends only error messages that have text. Nothing is removed, so the same text can
	        // appear more than once.
	        foreach (SQLServerMessage message in db.SQLServerMessages)
	        {
	            if (message.IsError && !string.IsNullOrEmpty(message.Message))
	                errorMessages.Add(message.Message);
	        }
	    }

	    /// <summary>
	    /// The do file print.
	    /// </summary>
	    private void DoFilePrint()
		{
			// Without an installed printer the user gets a warning; any exception thrown while
			// printing is swallowed.
			if (Printers.IsPrintersInstalled())
			{
				try
				{
					this.sqlEditor.Print( true, true );
				}
                catch {}
			}
			else
			{
				MetroMessage.Warning("There are no installed printers.", MessageBoxButtons.OK);
			}
		}

	    /// <summary>
	    /// The do find next prev.
	    /// </summary>
	    /// <param name="searchUp">The search up.</param>
	    private void DoFindNextPrev(bool searchUp)
		{
			// Sets the direction on the shared options, so it stays in effect for later searches
			// too.
			r_findReplaceOptions.SearchUp = searchUp;

			// Until the Find or Replace dialog has stored some text, this only warns the user.
			if (!String.IsNullOrEmpty(r_findReplaceOptions.FindText))
				sqlEditor.SelectedView.FindReplace.Find(r_findReplaceOptions);
			else
				MetroMessage.Warning("No find text was specified.",	MessageBoxButtons.OK);
		}

	    /// <summary>
	    /// Execute post processing script
	    /// </summary>
	    /// <param name="db">Target database</param>
	    /// <param name="needExecute">True if pre processing need to be executed, otherwise false</param>
	    /// <param name="results">Results to be displayed</param>
	    /// <returns>Executed or not</returns>
	    private bool ExecutePostprocessingScript(Database db, bool needExecute, ArrayList results)
	    {
	        // False skips everything and returns true.
	        if (needExecute)
	        {
	            string preprocessingScriptName = "Running post-processing script...";

	            // Cleared so that the messages read below belong only to the post-processing run.
	            db.ClearErrors();

	            // Inline script text wins over the file; when both are empty nothing runs and the
	            // method returns true.
	            if (!string.IsNullOrEmpty(m_postProcessingScript))
	            {
	                results.Add(preprocessingScriptName);
	                db.ExecuteScript(m_postProcessingScript, false);
	            }
	            else if (!string.IsNullOrEmpty(m_postProcessingFile))
	            {
	                results.Add(preprocessingScriptName);
	                db.ExecuteScriptFile(m_postProcessingFile, false);
	            }

	            if (!string.IsNullOrEmpty(m_postProcessingScript) || !string.IsNullOrEmpty(m_postProcessingFile))
	            {
	                int errorsCount = 0;
	                // Every message is copied into the results, and the errors among them are
	                // counted.
	                foreach (SQLServerMessage message in db.SQLServerMessages)
	                {
	                    results.Add(message.Message);
	                    if (message.IsError)
	                        errorsCount++;
	                }

	                // Two errors give "Post-processing Completed With Errors.", one error gives
	                // "... With Error.", and none gives "Post-processing Completed.".
	                StringBuilder msg = new StringBuilder("Post-processing Completed");
	                if (errorsCount > 0)
	                {
	                    msg.Append(" With Error");
	                    if (errorsCount > 1)
	                        msg.Append("s");
	                }

	                msg.AppendFormat(".{0}", Environment.NewLine);
	                results.Add(msg.ToString());

	                // False here means a post-processing script was run; true means none was
	                // configured.
	                return false;
	            }
	        }

	        return true;
	    }

	    /// <summary>
	    /// Execute pre processing script
	    /// </summary>
	    /// <param name="db">Target database</param>
	    /// <param name="needExecute">True if pre processing need to be executed, otherwise false</param>
	    /// <param name="results">Results to be displayed</param>
	    /// <returns>Executed or not</returns>
	    private bool ExecutePreprocessingScript(Database db, bool needExecute, ArrayList results)
	    {
	        // False skips everything and returns true, so the main script can go ahead.
	        if (needExecute)
	        {
	            string preprocessingScriptName = "Running pre-processing script...";

	            // Cleared so that the error count below reflects only the pre-processing run.
	            db.ClearErrors();

	            // Inline script text wins over the file; when both are empty the method returns
	            // true without touching results.
	            if (!string.IsNullOrEmpty(m_preProcessingScript))
	            {
	                results.Add(preprocessingScriptName);
	                db.ExecuteScript(m_preProcessingScript, false);
	            }
	            else if (!string.IsNullOrEmpty(m_preProcessingFile))
	            {
	                results.Add(preprocessingScriptName);
	                db.ExecuteScriptFile(m_preProcessingFile, false);
	            }

	            if (!string.IsNullOrEmpty(m_preProcessingScript) || !string.IsNullOrEmpty(m_preProcessingFile))
	            {
	                int errorsCount = 0;
	                foreach (SQLServerMessage message in db.SQLServerMessages)
	                {
	                    results.Add(message.Message);
	                    if (message.IsError)
	                        errorsCount++;
	                }

	                // Built the same way as the post-processing line: one error gives
	                // "Pre-processing Completed With Error.", two or more give "Errors".
	                StringBuilder msg = new StringBuilder("Pre-processing Completed");
	                if (errorsCount > 0)
	                {
	                    msg.Append(" With Error");
	                    if (errorsCount > 1)
	                        msg.Append("s");
	                }

	                msg.AppendFormat(".{0}", Environment.NewLine);
	                results.Add(msg.ToString());

	                // On errors the user sees the messages so far and is asked whether to go on.
	                if (errorsCount > 0)
	                {
	                    using (SQLScriptResults scriptResults = new SQLScriptResults())
	                    {
	                        scriptResults.LogoIcon = LogoIcon;
	                        scriptResults.ShowIcon = ShowIcon;
	                        scriptResults.ShowDialog(results, this);
	                    }

	                    // Only an explicit "No" stops the run; "Yes" and "Cancel" both let the
	                    // main script execute.
	                    if (MetroMessage.Question("Do you want to continue?", MessageBoxButtons.YesNoCancel) == DialogResult.No)
	                    {
	                        return false;
	                    }
	                }
	            }
	        }

	        return true;
	    }

	    /// <summary>
	    /// Updates event
	    /// </summary>
	    private void OnSelectionChanged()
		{
            // There may be no selected view, for example during setup; then nothing is updated.
            EditorView view = this.sqlEditor.SelectedView;

            if (view != null)
			{
                // Shows the caret's display line padded to two digits, such as "Line: 05".
                this.lblLine.Text = "Line: " + this.sqlEditor.Caret.DisplayDocumentPosition.Line.ToString("00");

				// Copy needs a selection; Cut and Delete also need a writable document.
				if (view.Selection.Length > 0)
				{
                    this.btnCopy.Enabled = this.tsCopy.Enabled = true;
                    this.btnCut.Enabled = this.tsCut.Enabled = !sqlEditor.Document.ReadOnly;
                    this.btnDelete.Enabled = !sqlEditor.Document.ReadOnly;
				}
				else
				{
					this.btnCopy.Enabled = this.tsCopy.Enabled = false;
					this.btnCut.Enabled = this.tsCut.Enabled = false;
					this.btnDelete.Enabled = false;
				}

				// Paste depends only on the document being writable, not on the selection.
				this.btnPaste.Enabled = this.tsPaste.Enabled = !sqlEditor.Document.ReadOnly;
			}
		}

	    /// <summary>
	    /// Saves the script to its file, or asks for a file name when there is none
	    /// </summary>
	    /// <returns>true if the script was saved</returns>
	    private bool HandleSave()
		{
			bool success;

			// In memory mode SaveFile is called without forcing, so nothing is written to disk.
			// The script only counts as saved, and its text is cached in m_scriptText.
			if (this.MemoryMode || !string.IsNullOrEmpty(m_fileName)) 
				success = this.SaveFile(m_fileName, false);
			else
			{
				// With no file name, the user is asked for one.
				this.SaveAs();
				success = true;
			}

			return success;
		}

	    /// <summary>
	    /// Loads the settings
	    /// </summary>
	    private void InitializeOnLoad()
		{
			// Hidden while the editor and commands are adjusted, then shown again at the end.
			this.Visible = false;
			this.sqlEditor.OverwriteMode = false;
			// Applies the margin states that SetDetails checked.
			this.ToggleLeftMargin(this.btnLeftMargin.Checked);
			this.sqlEditor.LineNumberMarginVisible = this.btnLineNumbers.Checked;
			// Undo and Redo start disabled; sqlEditor_UndoRedoStateChanged enables them once the
			// undo stack changes.
			this.btnUndo.Enabled = this.tsUndo.Enabled = false;
			this.btnRedo.Enabled = this.tsRedo.Enabled = false;
			// Uses the getters, so a missing database hides Execute and Check syntax even when the
			// caller asked for them.
			this.btnExecute.Visible = !this.NoExecute;
			this.btnExecute.Enabled = !this.NoExecute;
            this.btnCheckSyntax.Visible = this.CheckSyntax;
            this.btnCheckSyntax.Enabled = this.CheckSyntax;
            this.Visible = true;
		}

	    /// <summary>
	    /// The menu bar_ command click.
	    /// </summary>
	    /// <param name="sender">The sender.</param>
	    /// <param name="e">The e.</param>
	    private void menuBar_CommandClick(object sender, Janus.Windows.UI.CommandBars.CommandEventArgs e)
		{
		}
		
		/// <summary>
		/// When pressing "Find" button in tool strip.
		/// </summary>
		private void OpenFind()
		{
			// Modal. The dialog writes its find text into the shared options, which Find next and
			// Find prev reuse.
			using (m_objFind = new FindForm(this.sqlEditor, r_findReplaceOptions))
			{
				m_objFind.ShowDialog();
			}
		}
		
		/// <summary>
		/// When pressing "Find and Replace" button in tool strip.
		/// </summary>
		private void OpenFindReplace()
		{
			// Shares the same options object as the Find dialog.
			using (m_objFind = new FindReplaceForm(this.sqlEditor, r_findReplaceOptions))
			{
				m_objFind.ShowDialog();
			}
		}
		
		/// <summary>
		/// When pressing go to "Goto" button in tool strip.
		/// </summary>
		private void OpenGoto()
		{
			// Works on the first view only, and does nothing when the editor has no views.
			if (this.sqlEditor.Views.Count > 0)
			{
				int iLineCount = this.sqlEditor.Document.Lines.Count;
				// Converts the 0-based line index to the 1-based number shown in the dialog.
				int iCurrentLine = this.sqlEditor.Views[0].CurrentDocumentLine.Index + 1;

				using (GotoForm dlg = new GotoForm(iLineCount))
				{
					dlg.Value = (uint) iCurrentLine;
					if (DialogResult.OK == dlg.ShowDialog())
					{
						// Checking that the entered values is not 
						// out of bounds
						if (dlg.Value > iLineCount)
							dlg.Value = (uint) iLineCount;
						// Out-of-range entries are clamped to 1 up to the line count. For example,
						// with 50 lines an entry of 80 becomes 50, and the caret goes to index 49.
						// The value is unsigned, so it cannot go negative.
						if (dlg.Value == 0)
							dlg.Value = 1;

						this.sqlEditor.Views[0].GoToLine((int) dlg.Value - 1);

						// Gives focus back to the editor after the dialog closes.
						this.sqlEditor.Select();
					}
				}
			}
		}
		
		/// <summary>
		/// Saves a file
		/// </summary>
		private void SaveAs()
		{
			// The filter is a series of description and pattern pairs separated by NUL characters;
			// a second NUL ends the list.
			StringBuilder strFilter = new StringBuilder();
			string defExt;

			if (this.m_languageInfo != null)
			{
				// An empty extension adds no language entry, so only "All Files" is offered and
				// the default extension is empty.
				if (this.m_languageInfo.FileExtension.Length > 0)
				{
					// For example, name "SQL" and extension "sql" give "SQL Files
					// (*.sql)\0*.sql\0".
					strFilter.AppendFormat("{0} Files (*.{1})\0*.{1}\0", this.m_languageInfo.LanguageName, this.m_languageInfo.FileExtension);
				}
				defExt = string.Format("{0}\0", this.m_languageInfo.FileExtension);
			}
			else
			{
				switch (m_typeEditor)
				{
				    case OpenEditor.EditorType.apexCSharpEditor:
					    strFilter.Append("C# Files (*.cs)\0*.cs\0");
					    defExt = "cs\0";
					    break;
				    case OpenEditor.EditorType.apexJScriptEditor:
					    strFilter.Append("JScript Files (*.js)\0*.js\0");
					    defExt = "js\0";
					    break;
				    case OpenEditor.EditorType.apexVbNetEditor:
					    strFilter.Append("VB.NET Files (*.vb)\0*.vb\0");
					    defExt = "vb\0";
					    break;
				    case OpenEditor.EditorType.apexVbScriptEditor:
					    strFilter.Append("VB Script Files (*.vbs)\0*.vbs\0");
					    defExt = "vbs\0";
					    break;
				    case OpenEditor.EditorType.apexXMLEditor:
					    strFilter.Append("XML Files (*.xml)\0*.xml\0");
					    defExt = "xml\0";
					    break;
				    // Covers the SQL editor, plain text and any other type.
				    default:
					    strFilter.Append("SQL Files (*.sql)\0*.sql\0");
					    defExt = "sql\0";
					    break;
				}
			}

			strFilter.Append("All Files (*.*)\0*.*\0\0");

            // The current file name is offered only when it is a real file and not the temporary
            // script. Both sides are mapped from .sql to .vbs, so the temporary .vbs path is also
            // excluded.
            string fileName = "script";
            if (!String.IsNullOrEmpty(m_fileName) && (m_fileName.Replace(".sql", ".vbs") != s_tempFile.Replace(".sql", ".vbs")))
		    {
		        fileName = m_fileName; 
		    }

            bool success = false;
            // The dialog opens again after a failed write, which SaveFile has already reported.
            // The loop ends on a successful save or on Cancel.
            while (!success)
            {
                SaveFileDialogEx objDlg = new SaveFileDialogEx();
                // The dialog's Encoding is static. It is seeded with the current encoding and read
                // back after OK, so the user's choice is used for later saves as well.
                SaveFileDialogEx.Encoding = FileEncoding;
                objDlg.FileName = fileName;
                objDlg.Filter = strFilter.ToString();
                objDlg.DefExt = defExt;

                if (objDlg.ShowDialog(this) == DialogResult.OK)
                {
                    FileEncoding = SaveFileDialogEx.Encoding;
                    // Forced, so memory mode still writes to disk here, and the new path becomes
                    // m_fileName.
                    success = this.SaveFile(objDlg.FileName, true);
                }
                else
                {
                    success = true;
                }
            }
        }
		
		/// <summary>
		/// Saves the file
		/// </summary>
		/// <param name="filePath">Path to the file to be saved</param>
		/// <param name="forceSaveToFile">True - file will be saved, False - file won't be saved if memory mode = true</param>
		/// <returns>True - file has been saved, False - otherwise</returns>
		private bool SaveFile(string filePath, bool forceSaveToFile)
		{   
			// Writes when not in memory mode, or when forced by Save As.
			if ( !this.m_memoryMode || forceSaveToFile )
			{
                try
                {
                    // Always written with CR+LF line ends in the current FileEncoding.
                    this.sqlEditor.Document.SaveFile(filePath, FileEncoding, LineTerminator.CarriageReturnNewline);
                    this.Text = "Results: " + Path.GetFileName(filePath);
                    this.m_fileName = filePath;
                }
                catch (Exception err)
                {
                    MetroMessage.Exception(err);
                    // After a failed write the saved flag, the cache and Modified are left as they
                    // were.
                    return false;
                }
			}

			// Runs after every successful call, including a memory-mode call that wrote nothing.
			// Execution then uses the live editor text, and the close prompt no longer fires.
			this.m_scriptSaved = true;
			this.m_scriptText = this.sqlEditor.Document.Text;
			this.sqlEditor.Document.Modified = false;

			return true;
		}

        /// <summary>
        /// Set details for show script dialog
        /// </summary>
        /// <param name="filePath">Path to the file to be shown</param>
        /// <param name="fileEncoding">Encoding</param>
        /// <param name="language"></param>
        private void SetDetails(string filePath, Encoding fileEncoding, SyntaxLanguage language)
        {
            // Null keeps the Unicode default through the FileEncoding getter.
            FileEncoding = fileEncoding;

            using (new WaitingOperation(this))
            {
                this.btnLineNumbers.Checked = true;
                this.btnLeftMargin.Checked = true;
                // Always file mode with execution off; this path only shows, edits and saves
                // files.
                this.MemoryMode = false;
				m_isLoading = true;
                this.NoExecute = true;
                // The SQL group and Check syntax appear only for a language keyed "SQL", and the
                // getter also requires a database.
                this.CheckSyntax = language.Key == "SQL";
                if (r_database != null)
                {
                    r_database.DatabaseInfo.Clone(r_databaseInfo);
                }
                this.btnCheckSyntax.Visible = false;
                this.btnExecute.Visible = !this.NoExecute;
                this.rgSql.Visible = false;

                // The caller supplies the language object directly instead of an embedded XML
                // definition.
                this.sqlEditor.Document.Language = language;

                // Returns the editor, line-number and user-margin fonts to the control defaults,
                // replacing the fonts set in InitializeComponent.
                this.sqlEditor.ResetFont();
                this.sqlEditor.ResetLineNumberMarginFont();
                this.sqlEditor.ResetUserMarginFont();

                if (this.CheckSyntax)
                {
                    this.btnCheckSyntax.Visible = true;
                    this.rgSql.Visible = true;
                }

                // An empty path leaves the editor empty; ScriptText is not used on this path.
                if (!string.IsNullOrEmpty(filePath))
                {
                    if (!File.Exists(filePath))
                    {
                        MetroMessage.Warning("File '" + filePath + "' doesn't exist", MessageBoxButtons.OK);
                        m_isLoading = false;
                        return;
                    }
					
					// Recorded only after the existence check, so saving goes back to this file.
					m_fileName = filePath;
					if(fileEncoding != null)
						this.sqlEditor.Document.LoadFile(filePath, fileEncoding);
					else
						this.sqlEditor.Document.LoadFile(filePath);
                }

                UpdateLineCount();
                UpdateStatus();
                m_isLoading = false;
            }
        }
	    #endregion private methods

		#region Designer

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The container owns components created with it, such as the context menu.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: a ribbon with File, Edit, Search, View and SQL groups, the editor
		/// filling the middle, and a bottom bar with status labels and Close. usrBottomBar and
		/// HelpProvider are not declared in this class and come from the base form. Close carries
		/// DialogResult.Cancel. KeyPreview lets OnKeyDown and OnKeyUp see Escape before the editor
		/// does.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ScriptShower));
			this.sqlEditor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
			this.cmContextMenu = new ContextMenuStrip(this.components);
			this.tsUndo = new ToolStripMenuItem();
			this.tsRedo = new ToolStripMenuItem();
			this.toolStripMenuItem2 = new ToolStripSeparator();
			this.tsCut = new ToolStripMenuItem();
			this.tsCopy = new ToolStripMenuItem();
			this.tsPaste = new ToolStripMenuItem();
			this.Edit2 = new Janus.Windows.UI.CommandBars.UICommand("Edit");
			this.tlpButtons = new TableLayoutPanel();
			this.lblLine = new Label();
			this.lblTotal = new Label();
			this.btnClose = new Button();
			this.lblDatabaseImage = new Label();
			this.lblDatabase = new Label();
			this.lblUserImage = new Label();
			this.lblUser = new Label();
			this.rbnMain = new Janus.Windows.Ribbon.Ribbon();
			this.rtMain = new Janus.Windows.Ribbon.RibbonTab();
			this.rgFile = new Janus.Windows.Ribbon.RibbonGroup();
			this.btnSave = new Janus.Windows.Ribbon.ButtonCommand();
			this.btnSaveAs = new Janus.Windows.Ribbon.ButtonCommand();
			this.btnPrint = new Janus.Windows.Ribbon.ButtonCommand();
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
			this.rgSql = new Janus.Windows.Ribbon.RibbonGroup();
			this.btnCheckSyntax = new Janus.Windows.Ribbon.ButtonCommand();
			this.btnExecute = new Janus.Windows.Ribbon.ButtonCommand();
			this.lblMachineNameImage = new Label();
			this.lblMachineName = new Label();
			this.usrBottomBar.SuspendLayout();
			this.cmContextMenu.SuspendLayout();
			this.tlpButtons.SuspendLayout();
			((ISupportInitialize)(this.rbnMain)).BeginInit();
			this.SuspendLayout();
			// 
			// usrBottomBar
			// 
			this.usrBottomBar.Controls.Add(this.tlpButtons);
			this.usrBottomBar.Location = new Point(3, 456);
			this.usrBottomBar.Padding = new Padding(8, 5, 8, 3);
			this.usrBottomBar.Size = new Size(834, 41);
			// 
			// sqlEditor
			// 
			this.sqlEditor.ContextMenuStrip = this.cmContextMenu;
			this.sqlEditor.DefaultContextMenuEnabled = false;
			this.sqlEditor.Dock = DockStyle.Fill;
			this.sqlEditor.Document = document1;
			this.sqlEditor.Font = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.sqlEditor.LineNumberMarginFont = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.sqlEditor.Location = new Point(3, 131);
			this.sqlEditor.Name = "sqlEditor";
			this.sqlEditor.Size = new Size(834, 325);
			this.sqlEditor.SplitType = SyntaxEditorSplitType.None;
			this.sqlEditor.TabIndex = 3;
			this.sqlEditor.UserMarginFont = new Font("Consolas", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.sqlEditor.DocumentTextChanged += new DocumentModificationEventHandler(this.SQLEditor_DocumentTextChanged);
			this.sqlEditor.DocumentUndoRedoStateChanged += new UndoRedoStateChangedEventHandler(this.sqlEditor_UndoRedoStateChanged);
			this.sqlEditor.SelectionChanged += new SelectionEventHandler(this.SQLEditor_SelectionChanged);
			// 
			// cmContextMenu
			// 
			this.cmContextMenu.BackColor = Color.White;
			this.cmContextMenu.Items.AddRange(new ToolStripItem[] {
				this.tsUndo,
				this.tsRedo,
				this.toolStripMenuItem2,
				this.tsCut,
				this.tsCopy,
				this.tsPaste});
			this.cmContextMenu.Name = "cmContextMenu";
			this.cmContextMenu.RenderMode = ToolStripRenderMode.System;
			this.cmContextMenu.Size = new Size(104, 120);
			// 
			// tsUndo
			// 
			this.tsUndo.Name = "tsUndo";
			this.tsUndo.Size = new Size(103, 22);
			this.tsUndo.Text = "Undo";
			this.tsUndo.Click += new EventHandler(this.tsUndo_Click);
			// 
			// tsRedo
			// 
			this.tsRedo.Name = "tsRedo";
			this.tsRedo.Size = new Size(103, 22);
			this.tsRedo.Text = "Redo";
			this.tsRedo.Click += new EventHandler(this.tsRedo_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.BackColor = Color.Transparent;
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new Size(100, 6);
			// 
			// tsCut
			// 
			this.tsCut.Name = "tsCut";
			this.tsCut.Size = new Size(103, 22);
			this.tsCut.Text = "Cut";
			this.tsCut.Click += new EventHandler(this.tsCut_Click);
			// 
			// tsCopy
			// 
			this.tsCopy.Name = "tsCopy";
			this.tsCopy.Size = new Size(103, 22);
			this.tsCopy.Text = "Copy";
			this.tsCopy.Click += new EventHandler(this.tsCopy_Click);
			// 
			// tsPaste
			// 
			this.tsPaste.Name = "tsPaste";
			this.tsPaste.Size = new Size(103, 22);
			this.tsPaste.Text = "Paste";
			this.tsPaste.Click += new EventHandler(this.tsPaste_Click);
			// 
			// Edit2
			// 
			this.Edit2.Key = "Edit";
			this.Edit2.Name = "Edit2";
			// 
			// tlpButtons
			// 
			this.tlpButtons.ColumnCount = 10;
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
			this.tlpButtons.Controls.Add(this.lblMachineName, 0, 0);
			this.tlpButtons.Controls.Add(this.lblLine, 6, 0);
			this.tlpButtons.Controls.Add(this.lblTotal, 7, 0);
			this.tlpButtons.Controls.Add(this.btnClose, 9, 0);
			this.tlpButtons.Controls.Add(this.lblDatabaseImage, 2, 0);
			this.tlpButtons.Controls.Add(this.lblDatabase, 3, 0);
			this.tlpButtons.Controls.Add(this.lblUserImage, 4, 0);
			this.tlpButtons.Controls.Add(this.lblUser, 5, 0);
			this.tlpButtons.Controls.Add(this.lblMachineNameImage, 0, 0);
			this.tlpButtons.Dock = DockStyle.Fill;
			this.tlpButtons.Location = new Point(8, 5);
			this.tlpButtons.Name = "tlpButtons";
			this.tlpButtons.RowCount = 1;
			this.tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpButtons.Size = new Size(818, 33);
			this.tlpButtons.TabIndex = 1;
			// 
			// lblLine
			// 
			this.lblLine.BackColor = Color.Transparent;
			this.lblLine.Dock = DockStyle.Fill;
			this.lblLine.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblLine.Location = new Point(294, 3);
			this.lblLine.Margin = new Padding(10, 3, 3, 3);
			this.lblLine.Name = "lblLine";
			this.lblLine.Size = new Size(80, 27);
			this.lblLine.TabIndex = 0;
			this.lblLine.Text = "Line: 01";
			this.lblLine.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblTotal
			// 
			this.lblTotal.BackColor = Color.Transparent;
			this.lblTotal.Dock = DockStyle.Fill;
			this.lblTotal.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblTotal.Location = new Point(387, 3);
			this.lblTotal.Margin = new Padding(10, 3, 3, 3);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new Size(80, 27);
			this.lblTotal.TabIndex = 1;
			this.lblTotal.Text = "Lines:";
			this.lblTotal.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// btnClose
			// 
			this.btnClose.BackColor = Color.White;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Dock = DockStyle.Fill;
			this.btnClose.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
			this.btnClose.FlatAppearance.CheckedBackColor = Color.FromArgb(255, 255, 255);
			this.btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
			this.btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
			this.btnClose.FlatStyle = FlatStyle.Flat;
			this.btnClose.ForeColor = Color.FromArgb(38, 38, 38);
			this.btnClose.Location = new Point(740, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 27);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = false;
			// 
			// lblDatabaseImage
			// 
			this.lblDatabaseImage.BackColor = Color.Transparent;
			this.lblDatabaseImage.Dock = DockStyle.Fill;
			this.lblDatabaseImage.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblDatabaseImage.Image = SelsaRen.Common.Properties.Resources.Database_small;
			this.lblDatabaseImage.Location = new Point(105, 0);
			this.lblDatabaseImage.Margin = new Padding(0);
			this.lblDatabaseImage.Name = "lblDatabaseImage";
			this.lblDatabaseImage.Size = new Size(16, 33);
			this.lblDatabaseImage.TabIndex = 3;
			// 
			// lblDatabase
			// 
			this.lblDatabase.AutoSize = true;
			this.lblDatabase.BackColor = Color.Transparent;
			this.lblDatabase.Dock = DockStyle.Fill;
			this.lblDatabase.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblDatabase.Location = new Point(124, 0);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new Size(89, 33);
			this.lblDatabase.TabIndex = 4;
			this.lblDatabase.Text = "Server Database";
			this.lblDatabase.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lblUserImage
			// 
			this.lblUserImage.BackColor = Color.Transparent;
			this.lblUserImage.Dock = DockStyle.Fill;
			this.lblUserImage.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblUserImage.Image = SelsaRen.Common.Properties.Resources.User_small;
			this.lblUserImage.Location = new Point(226, 3);
			this.lblUserImage.Margin = new Padding(10, 3, 3, 3);
			this.lblUserImage.Name = "lblUserImage";
			this.lblUserImage.Size = new Size(16, 27);
			this.lblUserImage.TabIndex = 5;
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.BackColor = Color.Transparent;
			this.lblUser.Dock = DockStyle.Fill;
			this.lblUser.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblUser.Location = new Point(248, 0);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new Size(33, 33);
			this.lblUser.TabIndex = 6;
			this.lblUser.Text = "User:";
			this.lblUser.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// rbnMain
			// 
			this.rbnMain.ControlBoxMenu.SuperTipSettings.ImageListProvider = this.rbnMain.ControlBoxMenu;
			this.rbnMain.EnableGlassEffect = false;
			this.rbnMain.FirstTabOffset = 10;
			this.rbnMain.ForeColor = Color.FromArgb(38, 38, 38);
			this.rbnMain.ForeColorDark = Color.FromArgb(38, 38, 38);
			this.rbnMain.ForeColorLight = Color.FromArgb(68, 68, 68);
			this.rbnMain.HandlesTitleBar = false;
			this.rbnMain.Location = new Point(3, 32);
			this.rbnMain.Name = "rbnMain";
			this.rbnMain.Office2007ColorScheme = Janus.Windows.Ribbon.Office2007ColorScheme.Custom;
			this.rbnMain.Office2007CustomColor = Color.White;
			this.rbnMain.ShowCaptionBar = false;
			this.rbnMain.ShowControlBoxButton = false;
			this.rbnMain.ShowCustomizeButton = false;
			this.HelpProvider.SetShowHelp(this.rbnMain, false);
			this.rbnMain.ShowQuickCustomizeMenu = false;
			this.rbnMain.Size = new Size(834, 99);
			this.rbnMain.SuperTipComponent.AutoPopDelay = 2000;
			this.rbnMain.SuperTipComponent.BackColor = Color.White;
			this.rbnMain.SuperTipComponent.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.rbnMain.SuperTipComponent.FooterForeColor = Color.FromArgb(38, 38, 38);
			this.rbnMain.SuperTipComponent.ForeColor = Color.FromArgb(68, 68, 68);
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
				this.rgEdit,
				this.rgFind,
				this.rgView,
				this.rgSql});
			this.rtMain.Key = "rtMain";
			this.rtMain.Name = "rtMain";
			this.rtMain.Text = "Main";
			// 
			// rgFile
			// 
			this.rgFile.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
				this.btnSave,
				this.btnSaveAs,
				this.btnPrint});
			this.rgFile.DialogButtonSuperTipSettings.ImageListProvider = this.rgFile;
			this.rgFile.Key = "rgFile";
			this.rgFile.Name = "rgFile";
			this.rgFile.SuperTipSettings.ImageListProvider = this.rgFile;
			this.rgFile.Text = "File";
			// 
			// btnSave
			// 
			this.btnSave.Image = ((Image)(resources.GetObject("btnSave.Image")));
			this.btnSave.Key = "btnSave";
			this.btnSave.Name = "btnSave";
			this.btnSave.Shortcut = Shortcut.CtrlS;
			this.btnSave.SuperTipSettings.ImageListProvider = this.btnSave;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnSave_Click);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Image = ((Image)(resources.GetObject("btnSaveAs.Image")));
			this.btnSaveAs.Key = "btnSaveAs";
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Shortcut = Shortcut.CtrlShiftS;
			this.btnSaveAs.SuperTipSettings.ImageListProvider = this.btnSaveAs;
			this.btnSaveAs.Text = "Save as";
			this.btnSaveAs.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnSaveAs_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Image = ((Image)(resources.GetObject("btnPrint.Image")));
			this.btnPrint.Key = "btnPrint";
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Shortcut = Shortcut.CtrlP;
			this.btnPrint.SuperTipSettings.ImageListProvider = this.btnPrint;
			this.btnPrint.Text = "Print";
			this.btnPrint.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnPrint_Click);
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
			this.btnUndo.Image = ((Image)(resources.GetObject("btnUndo.Image")));
			this.btnUndo.Key = "btnUndo";
			this.btnUndo.Name = "btnUndo";
			this.btnUndo.Shortcut = Shortcut.CtrlZ;
			this.btnUndo.SuperTipSettings.ImageListProvider = this.btnUndo;
			this.btnUndo.Text = "Undo";
			this.btnUndo.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnUndo_Click);
			// 
			// btnRedo
			// 
			this.btnRedo.Image = ((Image)(resources.GetObject("btnRedo.Image")));
			this.btnRedo.Key = "btnRedo";
			this.btnRedo.Name = "btnRedo";
			this.btnRedo.Shortcut = Shortcut.CtrlY;
			this.btnRedo.SuperTipSettings.ImageListProvider = this.btnRedo;
			this.btnRedo.Text = "Redo";
			this.btnRedo.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnRedo_Click);
			// 
			// btnCut
			// 
			this.btnCut.Image = ((Image)(resources.GetObject("btnCut.Image")));
			this.btnCut.Key = "btnCut";
			this.btnCut.Name = "btnCut";
			this.btnCut.SuperTipSettings.ImageListProvider = this.btnCut;
			this.btnCut.Text = "Cut";
			this.btnCut.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCut_Click);
			// 
			// btnCopy
			// 
			this.btnCopy.Image = ((Image)(resources.GetObject("btnCopy.Image")));
			this.btnCopy.Key = "btnCopy";
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.SuperTipSettings.ImageListProvider = this.btnCopy;
			this.btnCopy.Text = "Copy";
			this.btnCopy.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCopy_Click);
			// 
			// btnPaste
			// 
			this.btnPaste.Image = ((Image)(resources.GetObject("btnPaste.Image")));
			this.btnPaste.Key = "btnPaste";
			this.btnPaste.Name = "btnPaste";
			this.btnPaste.SuperTipSettings.ImageListProvider = this.btnPaste;
			this.btnPaste.Text = "Paste";
			this.btnPaste.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnPaste_Click);
			// 
			// btnCopyAll
			// 
			this.btnCopyAll.Image = ((Image)(resources.GetObject("btnCopyAll.Image")));
			this.btnCopyAll.Key = "btnCopyAll";
			this.btnCopyAll.Name = "btnCopyAll";
			this.btnCopyAll.Shortcut = Shortcut.F2;
			this.btnCopyAll.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Medium;
			this.btnCopyAll.SuperTipSettings.ImageListProvider = this.btnCopyAll;
			this.btnCopyAll.Text = "Copy all";
			this.btnCopyAll.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCopyAll_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Image = ((Image)(resources.GetObject("btnSelectAll.Image")));
			this.btnSelectAll.Key = "btnSelectAll";
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Shortcut = Shortcut.CtrlA;
			this.btnSelectAll.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Medium;
			this.btnSelectAll.SuperTipSettings.ImageListProvider = this.btnSelectAll;
			this.btnSelectAll.Text = "Select all";
			this.btnSelectAll.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnSelectAll_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Image = ((Image)(resources.GetObject("btnDelete.Image")));
			this.btnDelete.Key = "btnDelete";
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Medium;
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
			this.btnFind.Image = ((Image)(resources.GetObject("btnFind.Image")));
			this.btnFind.Key = "btnFind";
			this.btnFind.Name = "btnFind";
			this.btnFind.Shortcut = Shortcut.CtrlF;
			this.btnFind.SuperTipSettings.ImageListProvider = this.btnFind;
			this.btnFind.Text = "Find";
			this.btnFind.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnFind_Click);
			// 
			// btnFindNext
			// 
			this.btnFindNext.Image = ((Image)(resources.GetObject("btnFindNext.Image")));
			this.btnFindNext.Key = "btnFindNext";
			this.btnFindNext.Name = "btnFindNext";
			this.btnFindNext.Shortcut = Shortcut.F3;
			this.btnFindNext.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Medium;
			this.btnFindNext.SuperTipSettings.ImageListProvider = this.btnFindNext;
			this.btnFindNext.Text = "Find next";
			this.btnFindNext.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnFindNext_Click);
			// 
			// btnFindPrev
			// 
			this.btnFindPrev.Image = ((Image)(resources.GetObject("btnFindPrev.Image")));
			this.btnFindPrev.Key = "btnFindPrev";
			this.btnFindPrev.Name = "btnFindPrev";
			this.btnFindPrev.Shortcut = Shortcut.ShiftF3;
			this.btnFindPrev.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Medium;
			this.btnFindPrev.SuperTipSettings.ImageListProvider = this.btnFindPrev;
			this.btnFindPrev.Text = "Find prev";
			this.btnFindPrev.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnFindPrev_Click);
			// 
			// btnGoto
			// 
			this.btnGoto.Image = ((Image)(resources.GetObject("btnGoto.Image")));
			this.btnGoto.Key = "btnGoto";
			this.btnGoto.Name = "btnGoto";
			this.btnGoto.Shortcut = Shortcut.CtrlG;
			this.btnGoto.SizeStyle = Janus.Windows.Ribbon.CommandSizeStyle.Medium;
			this.btnGoto.SuperTipSettings.ImageListProvider = this.btnGoto;
			this.btnGoto.Text = "Go to";
			this.btnGoto.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnGoto_Click);
			// 
			// btnReplace
			// 
			this.btnReplace.Image = ((Image)(resources.GetObject("btnReplace.Image")));
			this.btnReplace.Key = "btnReplace";
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Shortcut = Shortcut.CtrlH;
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
			this.btnLineNumbers.Image = ((Image)(resources.GetObject("btnLineNumbers.Image")));
			this.btnLineNumbers.Key = "btnLineNumbers";
			this.btnLineNumbers.Name = "btnLineNumbers";
			this.btnLineNumbers.SuperTipSettings.ImageListProvider = this.btnLineNumbers;
			this.btnLineNumbers.Text = "Line numbers";
			this.btnLineNumbers.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnLineNumbers_Click);
			// 
			// btnLeftMargin
			// 
			this.btnLeftMargin.CheckOnClick = true;
			this.btnLeftMargin.Image = ((Image)(resources.GetObject("btnLeftMargin.Image")));
			this.btnLeftMargin.Key = "btnLeftMargin";
			this.btnLeftMargin.Name = "btnLeftMargin";
			this.btnLeftMargin.SuperTipSettings.ImageListProvider = this.btnLeftMargin;
			this.btnLeftMargin.Text = "Left margin";
			this.btnLeftMargin.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnLeftMargin_Click);
			// 
			// rgSql
			// 
			this.rgSql.Commands.AddRange(new Janus.Windows.Ribbon.CommandBase[] {
				this.btnCheckSyntax,
				this.btnExecute});
			this.rgSql.DialogButtonSuperTipSettings.ImageListProvider = this.rgSql;
			this.rgSql.Key = "rgSql";
			this.rgSql.Name = "rgSql";
			this.rgSql.SuperTipSettings.ImageListProvider = this.rgSql;
			this.rgSql.Text = "SQL";
			// 
			// btnCheckSyntax
			// 
			this.btnCheckSyntax.Image = ((Image)(resources.GetObject("btnCheckSyntax.Image")));
			this.btnCheckSyntax.Key = "btnCheckSyntax";
			this.btnCheckSyntax.Name = "btnCheckSyntax";
			this.btnCheckSyntax.Shortcut = Shortcut.CtrlF5;
			this.btnCheckSyntax.SuperTipSettings.ImageListProvider = this.btnCheckSyntax;
			this.btnCheckSyntax.Text = "Check syntax";
			this.btnCheckSyntax.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnCheckSyntax_Click);
			// 
			// btnExecute
			// 
			this.btnExecute.Image = ((Image)(resources.GetObject("btnExecute.Image")));
			this.btnExecute.Key = "btnExecute";
			this.btnExecute.Name = "btnExecute";
			this.btnExecute.Shortcut = Shortcut.F5;
			this.btnExecute.SuperTipSettings.ImageListProvider = this.btnExecute;
			this.btnExecute.Text = "Execute";
			this.btnExecute.Click += new Janus.Windows.Ribbon.CommandEventHandler(this.btnExecute_Click);
			// 
			// lblMachineNameImage
			// 
			this.lblMachineNameImage.BackColor = Color.Transparent;
			this.lblMachineNameImage.Dock = DockStyle.Fill;
			this.lblMachineNameImage.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblMachineNameImage.Image = SelsaRen.Common.Properties.Resources.Server_small;
			this.lblMachineNameImage.Location = new Point(0, 0);
			this.lblMachineNameImage.Margin = new Padding(0);
			this.lblMachineNameImage.Name = "lblMachineNameImage";
			this.lblMachineNameImage.Size = new Size(16, 33);
			this.lblMachineNameImage.TabIndex = 7;
			// 
			// lblMachineName
			// 
			this.lblMachineName.AutoSize = true;
			this.lblMachineName.BackColor = Color.Transparent;
			this.lblMachineName.Dock = DockStyle.Fill;
			this.lblMachineName.ForeColor = Color.FromArgb(68, 68, 68);
			this.lblMachineName.Location = new Point(19, 0);
			this.lblMachineName.Name = "lblMachineName";
			this.lblMachineName.Size = new Size(83, 33);
			this.lblMachineName.TabIndex = 8;
			this.lblMachineName.Text = "Machine Name";
			this.lblMachineName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// ScriptShower
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(840, 500);
			this.Controls.Add(this.sqlEditor);
			this.Controls.Add(this.rbnMain);
			this.KeyPreview = true;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(840, 500);
			this.Name = "ScriptShower";
			this.Padding = new Padding(3);
			this.Resizable = true;
			this.ShowImage = false;
			this.ShowMinimizeMaximize = true;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Results";
			this.Controls.SetChildIndex(this.usrBottomBar, 0);
			this.Controls.SetChildIndex(this.rbnMain, 0);
			this.Controls.SetChildIndex(this.sqlEditor, 0);
			this.usrBottomBar.ResumeLayout(false);
			this.cmContextMenu.ResumeLayout(false);
			this.tlpButtons.ResumeLayout(false);
			this.tlpButtons.PerformLayout();
			((ISupportInitialize)(this.rbnMain)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	    #region private class

	    /// <summary>
	    /// The language info.
	    /// </summary>
	    private class LanguageInfo
	    {
	        /// <summary>
	        /// The language name.
	        /// </summary>
	        public readonly string LanguageName;

	        /// <summary>
	        /// The file extension.
	        /// </summary>
	        public readonly string FileExtension;

	        /// <summary>
	        /// Initializes a new instance of the <see cref="LanguageInfo"/> class.
	        /// </summary>
	        /// <param name="languageName">The language name.</param>
	        /// <param name="fileExtension">The file extension.</param>
	        public LanguageInfo(string languageName, string fileExtension)
	        {
	            // A null extension becomes empty, so SaveAs can read FileExtension.Length without
	            // a null check; the name is stored as given.
	            LanguageName = languageName;

	            if (fileExtension == null)
	                FileExtension = string.Empty;
	            else
	            {
	                FileExtension = fileExtension;
	            }
	        }
	    }

	    #endregion private class
	}
}
