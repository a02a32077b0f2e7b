/*
 * Shows a modal dialog for editing a SQL WHERE condition for one database object, or for two
 * objects side by side that can share one condition. The static ShowWhere overloads build the form
 * through CreateForm, show it, and copy the edited clauses back through ref parameters only when
 * the dialog ends with OK. When the form is shown, and again on Refresh, BeginUpdateRowCount runs
 * COUNT(*) queries through a background delegate, and OnRowCountUpdated marshals the results back
 * to the UI thread, using currentRequest to tell which request is still wanted. Before OK is
 * accepted, each clause is checked by running a SELECT TOP 1 against its database. When enabled,
 * editor triggers for a dot or a space pop up member lists built from a small tree of Intellisence
 * nodes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Db;
using SelsaRen.Common.Metro;
using SelsaRen.Common.UI.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// State is filled in by CreateForm and the property setters before the form is shown; OnLoad
    /// then copies it into the editors, labels and checkbox, so those setters must run before
    /// ShowDialog.
    /// </summary>
    public class WhereForm : MetroForm
    {
        #region Constants

        /// <summary>
        /// Shown in a side's status label while that side's row count query is pending, and
        /// replaced by the count or the error message when the results arrive.
        /// </summary>
        private const string Connecting = "Connecting to SQL Server...";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Set once in the constructor. It decides whether the second editor and the checkbox are
        /// shown, whether the second object's layout columns keep their width, and whether OK
        /// validates a second clause.
        /// </summary>
        private readonly bool isSecondEditorVisible = true;
        private bool useIntellisence;
        private bool useOnlyOneWhereClause;
        private Database dbSource;
        private Database dbDest;
        private Intellisence[] intellisenceObjects;
        /// <summary>
        /// When false, CheckSqlEditor accepts any text without running it against the database.
        /// </summary>
        private bool checkWhereClause = true;
        private bool isInitializing = true;
        /// <summary>
        /// The row count request whose results should still be displayed. Each BeginUpdateRowCount
        /// replaces it, and it is cleared only when that same request completes, so results from an
        /// older request that finish later are dropped.
        /// </summary>
        private RowCountRequest currentRequest;
        /// <summary>
        /// Hold the clause passed in and, after OK, the first editor's text; the static ShowWhere
        /// methods read these fields back once the dialog closes.
        /// </summary>
        private string whereClause = string.Empty;
        private string fullQualifiedName = string.Empty;
        private string whereClause2 = string.Empty;
        private string fullQualifiedName2 = string.Empty;

        #endregion Fields

        #region Properties

        public bool CheckWhereClause
        {
            get { return checkWhereClause; }
            set { checkWhereClause = value; }
        }

        public bool HideRowCountButton
        {
            set
            {
                // Hiding the Refresh button also stops the line count label from updating as the
                // text changes, because sqlEditor_DocumentTextChanged checks btnTest.Visible.
                btnTest.Visible = !value;
            }
        }

        public bool UseIntellisence
        {
            get { return useIntellisence; }
            set { useIntellisence = value; }
        }

        public bool UseOnlyOneWhereClause
        {
            get { return useOnlyOneWhereClause; }
            set { useOnlyOneWhereClause = value; }
        }

        /// <summary>
        /// Reads the live checkbox, unlike UseOnlyOneWhereClause, which holds the value passed in
        /// or the value committed on OK.
        /// </summary>
        public bool UseOnlyOneWhereCurrentState
        {
            get { return chkUseOnlyOneWhereClause.Checked; }
        }

        public Database Database1
        {
            get { return dbSource; }
            set { dbSource = value; }
        }

        public Database Database2
        {
            get { return dbDest; }
            set { dbDest = value; }
        }

        public Image ObjectImage
        {
            set
            {
                pbImage1.Image = value;
                // The image box is shown only when an image is given; assigning null hides it
                // again.
                pbImage1.Visible = pbImage1.Image != null;
            }
        }

        public Image ObjectImage2
        {
            set
            {
                pbImage2.Image = value;
                pbImage2.Visible = pbImage2.Image != null;
            }
        }

        public string DescriptionLabel
        {
            set { lblDescription.Text = value; }
        }

        public string FullQualifiedName
        {
            get { return fullQualifiedName; }
            set { fullQualifiedName = value; }
        }

        public string FullQualifiedName2
        {
            get { return fullQualifiedName2; }
            set { fullQualifiedName2 = value; }
        }

        public string HelpTopicName
        {
            get { return HelpTopicLink; }
            set { HelpTopicLink = value; }
        }

        public string WhereClause
        {
            get { return whereClause; }
            set { whereClause = value; }
        }

        public string WhereClause2
        {
            get { return whereClause2; }
            set { whereClause2 = value; }
        }

        public Intellisence[] IntellisenceObjects
        {
            get { return intellisenceObjects; }
            set { intellisenceObjects = value; }
        }

        #endregion Properties

        #region Contructor and destructor

        /// <summary>
        /// Passing false gives a single-object layout: the checkbox and the second editor are
        /// hidden, and the panel height is cut so that it ends at the checkbox's bottom edge.
        /// </summary>
        public WhereForm(bool isSecondEditorVisible)
        {
            InitializeComponent();

            chkUseOnlyOneWhereClause.Visible = isSecondEditorVisible;
            sqlEditor2.Visible = isSecondEditorVisible;
            this.isSecondEditorVisible = isSecondEditorVisible;

            if (!isSecondEditorVisible)
            {
                pnlLayout.Height = chkUseOnlyOneWhereClause.Bottom - pnlLayout.Top;
            }

            // Enables the second editor only while the checkbox is unchecked; at this point the
            // checkbox still holds its designer state, and OnLoad sets it later.
            CheckInterface();
        }

        #endregion Contructor and destructor

        #region Methods

        /// <summary>
        /// The single-object shortcuts use no caption, so CreateForm builds a title from the object
        /// name, and they leave intellisense off.
        /// </summary>
        public static bool ShowWhere(Form owner, string help, string fullQualifiedName,
            ref string whereClause, Database database)
        {
            return ShowWhere(owner, help, fullQualifiedName, ref whereClause, database, string.Empty, false, null);
        }

        public static bool ShowWhere(Form owner, string help, string fullQualifiedName,
            ref string whereClause, Database database, string caption)
        {
            return ShowWhere(owner, help, fullQualifiedName, ref whereClause, database, caption, false, null);
        }

        /// <summary>
        /// Returns true only when the user confirms with OK; on Cancel or Escape, whereClause keeps
        /// its incoming value. The form is read before the using block disposes it.
        /// </summary>
        public static bool ShowWhere(Form owner, string help, string fullQualifiedName,
            ref string whereClause, Database database, string caption, bool useIntellisence,
            Intellisence[] intellisenceObjects)
        {
            var result = false;

            using (var form = CreateForm(false, caption, database, null, fullQualifiedName, help, intellisenceObjects,
                owner, useIntellisence, whereClause))
            {
                if (owner != null)
                {
                    form.Icon = owner.Icon;
                }

                if (form.ShowDialog(owner) == DialogResult.OK)
                {
                    result = true;
                    whereClause = form.whereClause;
                }
            }

            return result;
        }

        /// <summary>
        /// Two-object variant: dbSource and dbDest each drive the row count and the validation for
        /// their own side. On OK all three ref values are overwritten, and on any other close none
        /// are. Intellisense is always off here.
        /// </summary>
        public static bool ShowWhere(Form owner, string help, string fullQualifiedName, string fullQualifiedName2,
            ref string whereClause, ref string whereClause2, ref bool useOnlyOneWhereClause,
            Database dbSource, Database dbDest, string caption)
        {
            bool result = false;
            using (WhereForm form = CreateForm(true, caption, dbSource, dbDest, fullQualifiedName, help, null, owner,
                false, whereClause))
            {
                if (owner != null)
                {
                    form.Icon = owner.Icon;
                }

                form.FullQualifiedName2 = fullQualifiedName2;
                form.WhereClause2 = whereClause2;
                // These must be set before ShowDialog, because OnLoad reads them to fill the
                // second editor, the second title label and the checkbox.
                form.UseOnlyOneWhereClause = useOnlyOneWhereClause;

                if (form.ShowDialog(owner) == DialogResult.OK)
                {
                    result = true;
                    whereClause = form.whereClause;
                    whereClause2 = form.whereClause2;
                    useOnlyOneWhereClause = form.UseOnlyOneWhereClause;
                }
            }

            return result;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            // KeyPreview is on, so Escape pressed inside an editor also reaches this handler.
            // Closing a modal form this way leaves the result as Cancel, so ShowWhere returns
            // false.
            if (e.KeyCode == Keys.Escape) Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Setting MinSize of the WhereForm
            MinimumSize = Size;
            base.OnLoad(e);

            lblObject1.Text = FullQualifiedName;
            lblObject2.Text = FullQualifiedName2;

            // Editor text is loaded here, not in the constructor, because CreateForm assigns
            // whereClause only after the form has been constructed.
            LoadSqlEditor(sqlEditor, whereClause);

            if (isSecondEditorVisible)
            {
                LoadSqlEditor(sqlEditor2, whereClause2);
            }
            else
            {
                // With one editor, every column after the first object's two columns is set to
                // zero percent, so the second object's columns take no width.
                for (int i = 2; i < pnlLayout.ColumnStyles.Count; i++)
                {
                    ColumnStyle colstyle = pnlLayout.ColumnStyles[i];
                    colstyle.SizeType = SizeType.Percent;
                    colstyle.Width = 0;
                }
            }

            // If this changes the checkbox value, its CheckedChanged handler runs and re-applies
            // the second editor's enabled state.
            chkUseOnlyOneWhereClause.Checked = useOnlyOneWhereClause;
            // The "00" format pads to at least two digits: 3 lines shows "Lines: 03" and 120 lines
            // shows "Lines: 120".
            lblLines.Text = string.Concat("Lines: ", sqlEditor.Document.Lines.Count.ToString("00"));

            isInitializing = false;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The first row count starts only after the form is on screen, and it is skipped in
            // the designer, where no connections should be opened.
            if (!DesignMode)
            {
                BeginUpdateRowCount();
            }
        }

        /// <summary>
        /// Construction runs inside a WaitingOperation tied to the owner, which is disposed as soon
        /// as the form exists. An empty caption falls back to a title built from the name, so
        /// "dbo.Orders" gives "Where clause for : dbo.Orders". The fields are assigned directly,
        /// before OnLoad reads them.
        /// </summary>
        private static WhereForm CreateForm(bool isSecondEditorVisible, string caption, Database dbSource,
            Database dbDest, string fullQualifiedName, string help, Intellisence[] intellisenceObjects, Form owner,
            bool useIntellisence, string whereClause)
        {
            WhereForm mForm;
            using (new WaitingOperation(owner))
            {
                mForm = new WhereForm(isSecondEditorVisible);
            }

            if (!string.IsNullOrEmpty(caption))
            {
                mForm.Text = caption;
            }
            else
            {
                mForm.Text = @"Where clause for : " + fullQualifiedName;
            }

            mForm.useIntellisence = useIntellisence;
            mForm.intellisenceObjects = intellisenceObjects;
            mForm.dbSource = dbSource;
            mForm.dbDest = dbDest;
            mForm.HelpTopicName = help;
            mForm.fullQualifiedName = fullQualifiedName;
            mForm.whereClause = whereClause;

            return mForm;
        }

        /// <summary>
        /// The language definition is loaded from an embedded XML resource before the text is set,
        /// so the text is highlighted with it; sqlEditor_Trigger acts only when the loaded
        /// language's key is "SQL".
        /// </summary>
        private static void LoadSqlEditor(SyntaxEditor sed, string where)
        {
            const string embeddedResource = "SelsaRen.Common.UI.Forms.ScriptShower.SQLEditor.xml";
            sed.Document.LoadLanguageFromXml(Misc.Resources.GetEmbeddedResource(embeddedResource), 0);
            sed.Document.Text = where;
        }

        /// <summary>
        /// On error, shows the warning image and the exception message; on success, hides the
        /// image, clears any label image and shows the count, for example "Row count: 42".
        /// </summary>
        private static void UpdateRowCount(RowCountQuery q, Label label, PictureBox statusImage)
        {
            if (q.Error != null)
            {
                statusImage.Visible = true;
                label.Text = q.Error.Message;
            }
            else
            {
                statusImage.Visible = false;
                label.Image = null;
                label.Text = string.Format("Row count: {0}", q.RowCount);
            }
        }

        /// <summary>
        /// Marks any running request as cancelled and blanks its status labels, then builds one
        /// query for each side that has a database. If the checkbox is checked and a source
        /// database exists, the second side is counted with the first editor's text. If neither
        /// side has a database, no request starts.
        /// </summary>
        private void BeginUpdateRowCount()
        {
            if (currentRequest != null)
            {
                // Cancel is volatile and is read by Run before each query, so a query that is
                // already executing still finishes but the next one is skipped; OnRowCountUpdated
                // also discards a cancelled request's results.
                currentRequest.Cancel = true;
                if (currentRequest.Query1 != null)
                {
                    lblStatus1.Text = "";
                }

                if (currentRequest.Query2 != null)
                {
                    lblStatus2.Text = "";
                }
            }

            RowCountQuery q1 = null;
            if (dbSource != null)
            {
                lblStatus1.Text = Connecting;
                q1 = new RowCountQuery(dbSource.DatabaseInfo.ConnectionString, FullQualifiedName, sqlEditor.Text);
            }

            RowCountQuery q2 = null;
            if (dbDest != null)
            {
                lblStatus2.Text = Connecting;
                string item2Query = sqlEditor2.Text;
                if (UseOnlyOneWhereCurrentState && dbSource != null)
                {
                    item2Query = sqlEditor.Text;
                }
                q2 = new RowCountQuery(dbDest.DatabaseInfo.ConnectionString, FullQualifiedName2, item2Query);
            }

            if (q1 == null && q2 == null) return;

            currentRequest = new RowCountRequest(q1, q2);

            // Delegate BeginInvoke runs Run on a thread-pool thread and calls OnRowCountUpdated
            // when it finishes, passing the request as AsyncState so the callback can match it
            // against currentRequest.
            currentRequest.Invoker.BeginInvoke(OnRowCountUpdated, currentRequest);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Validates the first clause, then, when two editors are shown, the second side's
        /// effective clause, which is the first editor's text when the checkbox is checked. Any
        /// failure returns early and leaves the dialog open. Both editors' texts are stored even
        /// when one clause is shared.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!CheckSqlEditor(sqlEditor, FullQualifiedName, dbSource) ||
                isSecondEditorVisible && !CheckSqlEditor(chkUseOnlyOneWhereClause.Checked ? sqlEditor : sqlEditor2,
                    FullQualifiedName2, dbDest))
                return;

            useOnlyOneWhereClause = chkUseOnlyOneWhereClause.Checked;
            whereClause = sqlEditor.Document.Text;
            whereClause2 = sqlEditor2.Document.Text;
            DialogResult = DialogResult.OK;

            Close();
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            BeginUpdateRowCount();
        }

        /// <summary>
        /// Keeps the second editor read-only whenever the shared-filter checkbox is checked, since
        /// its text is not used for the second side then.
        /// </summary>
        private void CheckInterface()
        {
            this.sqlEditor2.Enabled = !this.chkUseOnlyOneWhereClause.Checked;
        }

        /// <summary>
        /// Prefixes WHERE when the text does not start with "where" in any case: "ID &gt; 10"
        /// becomes "WHERE ID &gt; 10", while "where ID &gt; 10" is kept as it is. Empty text stays
        /// empty, so the check runs without a filter. When checkWhereClause is false, this returns
        /// true without touching the database.
        /// </summary>
        private bool CheckSqlEditor(SyntaxEditor sed, string name, Database db)
        {
            var whereCondition = sed.Document.Text;

            if (!string.IsNullOrEmpty(whereCondition) && !whereCondition.ToLower().StartsWith("where"))
                whereCondition = "WHERE " + whereCondition;

            return !checkWhereClause || CheckWhere(name, whereCondition, db);
        }

        /// <summary>
        /// Builds for example "SELECT TOP 1 * FROM dbo.Orders WHERE ID &gt; 10". An open connection
        /// is reused; otherwise one is opened just for the check and closed in the finally block,
        /// so the Database returns to its closed state. Any exception, whether from connecting or
        /// from executing, shows a warning containing the SQL and the message and returns false.
        /// </summary>
        private bool CheckWhere(string name, string where, Database db)
        {
            var sql = "SELECT TOP 1 * " + "FROM " + name + " " + where;

            using (new WaitingOperation(this))
            {
                try
                {
                    if (db.Connected)
                    {
                        db.ExecuteScalar(sql);
                    }
                    else
                    {
                        try
                        {
                            db.Connect();
                            db.ExecuteScalar(sql);
                        }
                        finally
                        {
                            db.CloseConnection();
                        }
                    }

                    return true;
                }
                catch (Exception exc)
                {
                    var sb = new StringBuilder();
                    sb.AppendLine("Invalid SQL String - failed to execute without error");
                    sb.AppendLine();
                    sb.Append("SQL STRING: ");
                    sb.AppendLine(sql);
                    sb.AppendLine();
                    sb.Append("ERROR MESSAGE: ");
                    sb.Append(exc.Message);
                    MetroMessage.Warning(sb.ToString(), MessageBoxButtons.OK);
                    return false;
                }
            }
        }

        /// <summary>
        /// After toggling, re-runs the text-changed handler with the second editor as sender, so
        /// the line count label is refreshed from that editor's document.
        /// </summary>
        private void chkUseTheSame_CheckedChanged(object sender, EventArgs e)
        {
            CheckInterface();
            sqlEditor_DocumentTextChanged(sqlEditor2, null);
        }

        /// <summary>
        /// The first call arrives on the worker thread, so it re-posts itself to the UI thread and
        /// returns. EndInvoke runs before the checks that may discard the results, so the
        /// asynchronous call is completed even when nothing is shown. Exceptions from EndInvoke or
        /// from updating the labels are swallowed. The finally block clears currentRequest only for
        /// the current request, so an older request finishing late cannot clear a newer one.
        /// </summary>
        private void OnRowCountUpdated(IAsyncResult ar)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new AsyncCallback(OnRowCountUpdated), new object[] {ar});
                return;
            }

            bool current = false;
            try
            {
                // Here disposing means the labels must not be touched: the form is closing, is
                // disposed or has no window handle. It is then widened to cover stale or cancelled
                // requests.
                bool disposing = Disposing || IsDisposed || !IsHandleCreated;

                RowCountRequest q = ar.AsyncState as RowCountRequest;
                if (q == null) return;

                current = q == currentRequest;
                if (!disposing)
                {
                    disposing = !current || q.Cancel;
                }

                try
                {
                    q.Invoker.EndInvoke(ar);
                    if (disposing) return;

                    if (q.Query1 != null)
                    {
                        UpdateRowCount(q.Query1, lblStatus1, pbStatus1);
                    }

                    if (q.Query2 != null)
                    {
                        UpdateRowCount(q.Query2, lblStatus2, pbStatus2);
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                if (current)
                {
                    currentRequest = null;
                }
            }
        }

        /// <summary>
        /// Walks backwards from the caret, prepending identifiers, bracketed names and single-dot
        /// operators, so a dotted name such as dbo.Orders is rebuilt from right to left. Any other
        /// token sets Position to zero, which ends the walk, and the collected text is then looked
        /// up by ViewMemberList.
        /// </summary>
        private void ProcessDotTrigger(SyntaxEditor sed)
        {
            TokenStream tokStream =
                sed.Document.GetTokenStream(sed.Document.Tokens.IndexOf(sed.SelectedView.Selection.EndOffset - 1));
            string buf = string.Empty;

            while (tokStream.Position > 0)
            {
                IToken token = tokStream.ReadReverse();
                switch (token.Key)
                {
                    case "IdentifierToken":
                    case "NativeTypeToken":
                        buf = sed.Document.GetTokenText(token) + buf;
                        break;
                    case "SquareStringEndToken":
                        buf = "]" + buf;
                        break;
                    case "SquareStringDefaultToken":
                        buf = sed.Document.GetTokenText(token) + buf;
                        break;
                    case "SquareStringStartToken":
                        buf = "[" + buf;
                        break;
                    case "OperatorToken":
                        if ((sed.Document.GetTokenText(token).Length == 1) &&
                            (sed.Document.GetTokenText(token) == "."))
                        {
                            buf = "." + buf;
                        }
                        else
                        {
                            tokStream.Position = 0;
                        }

                        break;
                    default:
                        tokStream.Position = 0;
                        break;
                }
            }

            ViewMemberList(buf);
        }

        /// <summary>
        /// Walks backwards from the caret to decide what to offer after a space. Token kinds
        /// without a case, such as whitespace, are skipped. For "FROM Orders WHERE ", WHERE sets
        /// the flag, the next identifier "Orders" becomes tableName and the walk stops, so Orders'
        /// fields are listed. For "ID &gt; 10 ", the number comes first with no multi-character
        /// operator seen, so operators are shown.
        /// </summary>
        private void ProcessSpaceTrigger(SyntaxEditor sed)
        {
            TokenStream tokStream =
                sed.Document.GetTokenStream(sed.Document.Tokens.IndexOf(sed.SelectedView.Selection.EndOffset - 1));
            if (tokStream.Position > 0)
            {
                bool isWhereStatement = false;
                bool isWhereOperator = false;
                string tableName = string.Empty;

                while (tokStream.Position > 0)
                {
                    IToken token = tokStream.ReadReverse();
                    switch (token.Key)
                    {
                        case "NumberToken":
                        case "HexNumberToken":
                        case "StringEndToken":
                        case "SquareStringEndToken":
                        case "CloseParenthesisToken":
                            // A value or closing token with no multi-character operator or
                            // function seen yet means a complete comparison ends here, so the
                            // operator list is offered.
                            if (!isWhereOperator)
                            {
                                ViewOperators();
                                tokStream.Position = 0;
                            }

                            break;
                        case "OperatorToken":
                            // Only operators with more than one character, such as ">=" or "<>",
                            // set the flag; a single ">" or "=" does not.
                            if (sed.Document.GetTokenText(token).Length > 1)
                            {
                                isWhereOperator = true;
                            }

                            break;
                        case "FunctionToken":
                            if (sed.Document.GetTokenText(token).Length > 1)
                            {
                                isWhereOperator = true;
                            }

                            break;
                        case "IdentifierToken":
                        case "NativeTypeToken":
                            if (isWhereStatement)
                            {
                                tableName = sed.Document.GetTokenText(token);
                                tokStream.Position = 0;
                            }
                            else
                            {
                                // A bare identifier just before the caret, with no WHERE or
                                // operator found yet, stops the walk and leaves both flags false,
                                // so no list is shown.
                                if (!isWhereOperator)
                                {
                                    tokStream.Position = 0;
                                }
                            }

                            break;
                        case "ReservedWordToken":
                            // Reserved words of one character stop the walk. Longer ones other
                            // than WHERE, INSERT or DELETE open the full object list, while INSERT
                            // and DELETE stop with nothing shown.
                            if (sed.Document.GetTokenText(token).Length > 1)
                            {
                                if (!isWhereStatement)
                                {
                                    if (string.Compare(sed.Document.GetTokenText(token), "where", true) == 0)
                                    {
                                        isWhereStatement = true;
                                    }
                                    else if (string.Compare(sed.Document.GetTokenText(token), "insert", true) == 0 ||
                                             string.Compare(sed.Document.GetTokenText(token), "delete", true) == 0)
                                    {
                                        tokStream.Position = 0;
                                    }
                                    else
                                    {
                                        ViewAll();
                                        tokStream.Position = 0;
                                    }
                                }
                            }
                            else
                            {
                                tokStream.Position = 0;
                            }

                            break;
                    }
                }

                if (isWhereStatement)
                {
                    ViewFieldsForObject(tableName);
                }
                else if (isWhereOperator)
                {
                    ViewFieldsForObject(string.Empty);
                }
            }
            else
            {
                ViewFieldsForObject(string.Empty);
            }
        }

        /// <summary>
        /// Shared by both editors, it counts the lines of whichever editor raised the event, and it
        /// updates only while the Refresh button is visible.
        /// </summary>
        private void sqlEditor_DocumentTextChanged(object sender, DocumentModificationEventArgs e)
        {
            if (btnTest.Visible)
            {
                lblLines.Text = "Lines: " + ((SyntaxEditor) sender).Document.Lines.Count.ToString("00");
            }
        }

        private void sqlEditor_SelectionChanged(object sender, SelectionEventArgs e)
        {
            // Shared by both editors; shows the caret line of whichever editor moved, padded to
            // two digits, such as "Line: 07".
            lblLine.Text = "Line: " + e.DisplayCaretDocumentPosition.Line.ToString("00");
        }

        private void sqlEditor_Trigger(object sender, TriggerEventArgs e)
        {
            var sed = (SyntaxEditor) sender;
            // Popups require the SQL language to be loaded, intellisense to be enabled and an
            // object tree to be given; any other trigger key is ignored.
            if ((sed.Document.Language.Key == "SQL") && (useIntellisence) && (intellisenceObjects != null))
            {
                switch (e.Trigger.Key)
                {
                    case "DotTrigger":
                        ProcessDotTrigger(sed);
                        break;
                    case "SpaceTrigger":
                        ProcessSpaceTrigger(sed);
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Lists every top-level entry first with image index 0, then each entry's children with
        /// index 2 for tables and 1 for views. The list opens only if it has at least one item.
        /// </summary>
        private void ViewAll()
        {
            IntelliPromptMemberList ml = sqlEditor.IntelliPrompt.MemberList;

            var il = new ImageList {ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16)};
            il.Images.Add(Resources.User_small);
            il.Images.Add(Resources.View_small);
            il.Images.Add(Resources.Table_small);
            ml.ImageList = il;

            int iconSelector = 0;

            ml.Clear();

            foreach (var objIntellisence in intellisenceObjects)
            {
                ml.Add(new IntelliPromptMemberListItem(objIntellisence.Name, iconSelector));
            }

            foreach (var objIntellisence in intellisenceObjects)
            {
                if (objIntellisence.Childs != null)
                {
                    foreach (var childObjIntellisence in objIntellisence.Childs)
                    {
                        switch (childObjIntellisence.Type)
                        {
                            case IntellisenceObjectType.Table:
                                iconSelector = 2;
                                break;
                            case IntellisenceObjectType.View:
                                iconSelector = 1;
                                break;
                        }

                        ml.Add(new IntelliPromptMemberListItem(childObjIntellisence.Name, iconSelector));
                    }
                }
            }

            if (ml.Count > 0) ml.Show();
        }

        /// <summary>
        /// An empty name, or a name that is not found, falls back to the child flagged as main. If
        /// no object results, or the object has no children, no list is shown. Every child gets the
        /// single field image at index 0.
        /// </summary>
        private void ViewFieldsForObject(string name)
        {
            Intellisence obj;

            if (name != string.Empty)
            {
                obj = Intellisence.GetByName(intellisenceObjects, name);
                if (obj == null) obj = Intellisence.GetMain(intellisenceObjects);
            }
            else
            {
                obj = Intellisence.GetMain(intellisenceObjects);
            }

            if (obj != null && obj.Childs != null)
            {
                IntelliPromptMemberList ml = sqlEditor.IntelliPrompt.MemberList;

                var il = new ImageList {ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16)};
                il.Images.Add(Resources.Field_small);
                ml.ImageList = il;
                ml.Clear();

                foreach (var objIntellisence in obj.Childs)
                {
                    ml.Add(new IntelliPromptMemberListItem(objIntellisence.Name, 0));
                }

                if (ml.Count > 0) ml.Show();
            }
        }


        /// <summary>
        /// The name comes from ProcessDotTrigger. A table or view gets a leading "*" entry, and
        /// children of type Owner, Table or View get image index 1, 2 or 3. Nothing is shown when
        /// the name does not resolve or the object has no children.
        /// </summary>
        private void ViewMemberList(string fullName)
        {
            var obj = Intellisence.GetByName(intellisenceObjects, fullName);
            if (obj != null && obj.Childs != null)
            {
                IntelliPromptMemberList ml = sqlEditor.IntelliPrompt.MemberList;

                var il = new ImageList {ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16)};
                il.Images.Add(Resources.Field_small);
                il.Images.Add(Resources.User_small);
                il.Images.Add(Resources.Table_small);
                il.Images.Add(Resources.View_small);
                ml.ImageList = il;

                int iconSelector = 0;

                ml.Clear();

                if (obj.Type == IntellisenceObjectType.Table || obj.Type == IntellisenceObjectType.View)
                {
                    ml.Add(new IntelliPromptMemberListItem("*", iconSelector));
                }

                foreach (var objIntellisence in obj.Childs)
                {
                    switch (objIntellisence.Type)
                    {
                        case IntellisenceObjectType.Owner:
                            iconSelector = 1;
                            break;
                        case IntellisenceObjectType.Table:
                            iconSelector = 2;
                            break;
                        case IntellisenceObjectType.View:
                            iconSelector = 3;
                            break;
                    }

                    ml.Add(new IntelliPromptMemberListItem(objIntellisence.Name, iconSelector));
                }

                if (ml.Count > 0) ml.Show();
            }
        }

        /// <summary>
        /// A fixed keyword list with no images: the image list is cleared and every item uses index
        /// -1.
        /// </summary>
        private void ViewOperators()
        {
            IntelliPromptMemberList ml = sqlEditor.IntelliPrompt.MemberList;
            ml.ImageList = null;

            var iconSelector = -1;
            ml.Clear();

            ml.Add(new IntelliPromptMemberListItem("ALL", -1));
            ml.Add(new IntelliPromptMemberListItem("AND", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("ANY", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("BETWEEN", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("CROSS", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("EXISTS", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("IN", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("INNER", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("IS", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("JOIN", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("LEFT", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("LIKE", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("NOT", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("NULL", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("OUTER", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("OR", iconSelector));
            ml.Add(new IntelliPromptMemberListItem("RIGHT", iconSelector));

            if (ml.Count > 0) ml.Show();
        }

        #endregion Methods

        #region Deconstructor

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base form release the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Deconstructor

        #region Designer generated code

        /// <remarks>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            Document document1 = new Document();
            Document document2 = new Document();
            sqlEditor = new SyntaxEditor();
            btnCancel = new Button();
            btnOK = new Button();
            chkUseOnlyOneWhereClause = new Janus.Windows.EditControls.UICheckBox();
            sqlEditor2 = new SyntaxEditor();
            pnlLayout = new TableLayoutPanel();
            lblStatus2 = new Label();
            lblDescription = new Label();
            lblObject1 = new Label();
            lblObject2 = new Label();
            lblStatus1 = new Label();
            pbStatus1 = new PictureBox();
            pbStatus2 = new PictureBox();
            btnTest = new Button();
            tlpBottom = new TableLayoutPanel();
            lblLine = new Label();
            lblLines = new Label();
            tlpTitle1 = new TableLayoutPanel();
            pbImage1 = new PictureBox();
            tlpTitle2 = new TableLayoutPanel();
            pbImage2 = new PictureBox();
            usrBottomBar.SuspendLayout();
            pnlLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (pbStatus1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (pbStatus2)).BeginInit();
            tlpBottom.SuspendLayout();
            tlpTitle1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (pbImage1)).BeginInit();
            tlpTitle2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (pbImage2)).BeginInit();
            SuspendLayout();
            // 
            // usrBottomBar
            // 
            usrBottomBar.AutoSize = true;
            usrBottomBar.Controls.Add(tlpBottom);
            usrBottomBar.Location = new Point(1, 489);
            usrBottomBar.Size = new Size(584, 41);
            // 
            // sqlEditor
            // 
            pnlLayout.SetColumnSpan(sqlEditor, 2);
            sqlEditor.Dock = DockStyle.Fill;
            sqlEditor.Document = document1;
            sqlEditor.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) (204));
            sqlEditor.Location = new Point(10, 79);
            sqlEditor.Margin = new Padding(0);
            sqlEditor.Name = "sqlEditor";
            sqlEditor.Size = new Size(278, 307);
            sqlEditor.SplitType = SyntaxEditorSplitType.None;
            sqlEditor.TabIndex = 0;
            sqlEditor.DocumentTextChanged += sqlEditor_DocumentTextChanged;
            sqlEditor.SelectionChanged += sqlEditor_SelectionChanged;
            sqlEditor.TriggerActivated += sqlEditor_Trigger;
            // 
            // btnCancel
            // 
            btnCancel.BackColor = Color.White;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Dock = DockStyle.Fill;
            btnCancel.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.ForeColor = Color.FromArgb(38, 38, 38);
            btnCancel.Location = new Point(486, 3);
            btnCancel.Margin = new Padding(13, 3, 3, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += btnCancel_Click;
            // 
            // btnOK
            // 
            btnOK.BackColor = Color.White;
            btnOK.Dock = DockStyle.Fill;
            btnOK.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            btnOK.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            btnOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.ForeColor = Color.FromArgb(38, 38, 38);
            btnOK.Location = new Point(395, 3);
            btnOK.Margin = new Padding(13, 3, 3, 3);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 4;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += btnOK_Click;
            // 
            // chkUseOnlyOneWhereClause
            // 
            chkUseOnlyOneWhereClause.AutoSize = true;
            pnlLayout.SetColumnSpan(chkUseOnlyOneWhereClause, 5);
            chkUseOnlyOneWhereClause.Dock = DockStyle.Left;
            chkUseOnlyOneWhereClause.ForeColor = Color.FromArgb(68, 68, 68);
            chkUseOnlyOneWhereClause.Location = new Point(13, 411);
            chkUseOnlyOneWhereClause.Name = "chkUseOnlyOneWhereClause";
            chkUseOnlyOneWhereClause.ShowFocusRectangle = false;
            chkUseOnlyOneWhereClause.Size = new Size(255, 17);
            chkUseOnlyOneWhereClause.TabIndex = 2;
            chkUseOnlyOneWhereClause.Text = "Use the same filter condition for both objects";
            chkUseOnlyOneWhereClause.UseThemes = false;
            chkUseOnlyOneWhereClause.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            chkUseOnlyOneWhereClause.CheckedChanged += chkUseTheSame_CheckedChanged;
            // 
            // sqlEditor2
            // 
            pnlLayout.SetColumnSpan(sqlEditor2, 2);
            sqlEditor2.Dock = DockStyle.Fill;
            sqlEditor2.Document = document2;
            sqlEditor2.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) (204));
            sqlEditor2.Location = new Point(296, 79);
            sqlEditor2.Margin = new Padding(0);
            sqlEditor2.Name = "sqlEditor2";
            sqlEditor2.Size = new Size(278, 307);
            sqlEditor2.SplitType = SyntaxEditorSplitType.None;
            sqlEditor2.TabIndex = 1;
            sqlEditor2.DocumentTextChanged += sqlEditor_DocumentTextChanged;
            sqlEditor2.SelectionChanged += sqlEditor_SelectionChanged;
            sqlEditor2.TriggerActivated += sqlEditor_Trigger;
            // 
            // pnlLayout
            // 
            pnlLayout.ColumnCount = 5;
            pnlLayout.ColumnStyles.Add(new ColumnStyle());
            pnlLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            pnlLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            pnlLayout.ColumnStyles.Add(new ColumnStyle());
            pnlLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            pnlLayout.Controls.Add(lblStatus2, 4, 3);
            pnlLayout.Controls.Add(lblDescription, 0, 0);
            pnlLayout.Controls.Add(sqlEditor2, 3, 2);
            pnlLayout.Controls.Add(sqlEditor, 0, 2);
            pnlLayout.Controls.Add(chkUseOnlyOneWhereClause, 0, 4);
            pnlLayout.Controls.Add(lblStatus1, 1, 3);
            pnlLayout.Controls.Add(pbStatus1, 0, 3);
            pnlLayout.Controls.Add(pbStatus2, 3, 3);
            pnlLayout.Controls.Add(tlpTitle1, 0, 1);
            pnlLayout.Controls.Add(tlpTitle2, 3, 1);
            pnlLayout.Dock = DockStyle.Fill;
            pnlLayout.Location = new Point(1, 48);
            pnlLayout.Name = "pnlLayout";
            pnlLayout.Padding = new Padding(10);
            pnlLayout.RowCount = 5;
            pnlLayout.RowStyles.Add(new RowStyle());
            pnlLayout.RowStyles.Add(new RowStyle());
            pnlLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            pnlLayout.RowStyles.Add(new RowStyle());
            pnlLayout.RowStyles.Add(new RowStyle());
            pnlLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            pnlLayout.Size = new Size(584, 441);
            pnlLayout.TabIndex = 0;
            // 
            // lblStatus2
            // 
            lblStatus2.AutoSize = true;
            lblStatus2.BackColor = Color.Transparent;
            lblStatus2.Dock = DockStyle.Fill;
            lblStatus2.ForeColor = Color.FromArgb(68, 68, 68);
            lblStatus2.Location = new Point(321, 389);
            lblStatus2.Margin = new Padding(3);
            lblStatus2.Name = "lblStatus2";
            lblStatus2.Size = new Size(250, 16);
            lblStatus2.TabIndex = 5;
            // 
            // lblDescription
            // 
            lblDescription.BackColor = Color.Transparent;
            pnlLayout.SetColumnSpan(lblDescription, 5);
            lblDescription.Dock = DockStyle.Fill;
            lblDescription.ForeColor = Color.FromArgb(68, 68, 68);
            lblDescription.Location = new Point(13, 13);
            lblDescription.Margin = new Padding(3, 3, 3, 10);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(558, 29);
            lblDescription.TabIndex = 8;
            lblDescription.Text = "Enter a condition for each table. Only rows that meet the conditions specified will be compared. For instance, ID > 10 AND ID < 100.";
            // 
            // lblObject1
            // 
            lblObject1.AutoSize = true;
            lblObject1.BackColor = Color.Transparent;
            lblObject1.Dock = DockStyle.Fill;
            lblObject1.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            lblObject1.ForeColor = Color.FromArgb(68, 68, 68);
            lblObject1.Location = new Point(25, 3);
            lblObject1.Margin = new Padding(3);
            lblObject1.Name = "lblObject1";
            lblObject1.Size = new Size(250, 21);
            lblObject1.TabIndex = 2;
            // 
            // lblObject2
            // 
            lblObject2.BackColor = Color.Transparent;
            lblObject2.Dock = DockStyle.Fill;
            lblObject2.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            lblObject2.ForeColor = Color.FromArgb(68, 68, 68);
            lblObject2.Location = new Point(25, 3);
            lblObject2.Margin = new Padding(3);
            lblObject2.Name = "lblObject2";
            lblObject2.Size = new Size(250, 21);
            lblObject2.TabIndex = 3;
            // 
            // lblStatus1
            // 
            lblStatus1.AutoSize = true;
            lblStatus1.BackColor = Color.Transparent;
            lblStatus1.Dock = DockStyle.Fill;
            lblStatus1.ForeColor = Color.FromArgb(68, 68, 68);
            lblStatus1.Location = new Point(35, 389);
            lblStatus1.Margin = new Padding(3);
            lblStatus1.Name = "lblStatus1";
            lblStatus1.Size = new Size(250, 16);
            lblStatus1.TabIndex = 4;
            // 
            // pbStatus1
            // 
            pbStatus1.Image = Resources.Warning_small;
            pbStatus1.Location = new Point(13, 389);
            pbStatus1.Name = "pbStatus1";
            pbStatus1.Size = new Size(16, 16);
            pbStatus1.TabIndex = 6;
            pbStatus1.TabStop = false;
            pbStatus1.Visible = false;
            // 
            // pbStatus2
            // 
            pbStatus2.Image = Resources.Warning_small;
            pbStatus2.Location = new Point(299, 389);
            pbStatus2.Name = "pbStatus2";
            pbStatus2.Size = new Size(16, 16);
            pbStatus2.TabIndex = 7;
            pbStatus2.TabStop = false;
            pbStatus2.Visible = false;
            // 
            // btnTest
            // 
            btnTest.BackColor = Color.White;
            btnTest.Dock = DockStyle.Fill;
            btnTest.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            btnTest.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            btnTest.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            btnTest.FlatStyle = FlatStyle.Flat;
            btnTest.ForeColor = Color.FromArgb(38, 38, 38);
            btnTest.Location = new Point(304, 3);
            btnTest.Margin = new Padding(13, 3, 3, 3);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(75, 25);
            btnTest.TabIndex = 9;
            btnTest.Text = "Refresh";
            btnTest.UseVisualStyleBackColor = false;
            btnTest.Click += btnTest_Click;
            // 
            // tlpBottom
            // 
            tlpBottom.AutoSize = true;
            tlpBottom.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpBottom.ColumnCount = 6;
            tlpBottom.ColumnStyles.Add(new ColumnStyle());
            tlpBottom.ColumnStyles.Add(new ColumnStyle());
            tlpBottom.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpBottom.ColumnStyles.Add(new ColumnStyle());
            tlpBottom.ColumnStyles.Add(new ColumnStyle());
            tlpBottom.ColumnStyles.Add(new ColumnStyle());
            tlpBottom.Controls.Add(btnCancel, 5, 0);
            tlpBottom.Controls.Add(lblLine, 0, 0);
            tlpBottom.Controls.Add(btnOK, 4, 0);
            tlpBottom.Controls.Add(lblLines, 1, 0);
            tlpBottom.Controls.Add(btnTest, 3, 0);
            tlpBottom.Dock = DockStyle.Fill;
            tlpBottom.Location = new Point(10, 5);
            tlpBottom.Name = "tlpBottom";
            tlpBottom.RowCount = 1;
            tlpBottom.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpBottom.Size = new Size(564, 31);
            tlpBottom.TabIndex = 0;
            // 
            // lblLine
            // 
            lblLine.BackColor = Color.Transparent;
            lblLine.Dock = DockStyle.Fill;
            lblLine.ForeColor = Color.FromArgb(68, 68, 68);
            lblLine.Location = new Point(3, 0);
            lblLine.Name = "lblLine";
            lblLine.Size = new Size(60, 31);
            lblLine.TabIndex = 0;
            lblLine.Text = "Line: 01";
            lblLine.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblLines
            // 
            lblLines.BackColor = Color.Transparent;
            lblLines.Dock = DockStyle.Fill;
            lblLines.ForeColor = Color.FromArgb(68, 68, 68);
            lblLines.Location = new Point(69, 0);
            lblLines.Name = "lblLines";
            lblLines.Size = new Size(60, 31);
            lblLines.TabIndex = 1;
            lblLines.Text = "Lines:";
            lblLines.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tlpTitle1
            // 
            tlpTitle1.AutoSize = true;
            tlpTitle1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpTitle1.ColumnCount = 2;
            pnlLayout.SetColumnSpan(tlpTitle1, 2);
            tlpTitle1.ColumnStyles.Add(new ColumnStyle());
            tlpTitle1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpTitle1.Controls.Add(lblObject1, 1, 0);
            tlpTitle1.Controls.Add(pbImage1, 0, 0);
            tlpTitle1.Dock = DockStyle.Fill;
            tlpTitle1.Location = new Point(10, 52);
            tlpTitle1.Margin = new Padding(0);
            tlpTitle1.Name = "tlpTitle1";
            tlpTitle1.RowCount = 1;
            tlpTitle1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpTitle1.Size = new Size(278, 27);
            tlpTitle1.TabIndex = 9;
            // 
            // pbImage1
            // 
            pbImage1.Dock = DockStyle.Fill;
            pbImage1.Location = new Point(3, 3);
            pbImage1.Name = "pbImage1";
            pbImage1.Size = new Size(16, 21);
            pbImage1.TabIndex = 3;
            pbImage1.TabStop = false;
            pbImage1.Visible = false;
            // 
            // tlpTitle2
            // 
            tlpTitle2.AutoSize = true;
            tlpTitle2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpTitle2.ColumnCount = 2;
            pnlLayout.SetColumnSpan(tlpTitle2, 2);
            tlpTitle2.ColumnStyles.Add(new ColumnStyle());
            tlpTitle2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpTitle2.Controls.Add(lblObject2, 1, 0);
            tlpTitle2.Controls.Add(pbImage2, 0, 0);
            tlpTitle2.Dock = DockStyle.Fill;
            tlpTitle2.Location = new Point(296, 52);
            tlpTitle2.Margin = new Padding(0);
            tlpTitle2.Name = "tlpTitle2";
            tlpTitle2.RowCount = 1;
            tlpTitle2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpTitle2.Size = new Size(278, 27);
            tlpTitle2.TabIndex = 10;
            // 
            // pbImage2
            // 
            pbImage2.Dock = DockStyle.Fill;
            pbImage2.Location = new Point(3, 3);
            pbImage2.Name = "pbImage2";
            pbImage2.Size = new Size(16, 21);
            pbImage2.TabIndex = 4;
            pbImage2.TabStop = false;
            pbImage2.Visible = false;
            // 
            // WhereForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(586, 531);
            Controls.Add(pnlLayout);
            KeyPreview = true;
            Name = "WhereForm";
            Text = "Edit Where SQL";
            Controls.SetChildIndex(usrBottomBar, 0);
            Controls.SetChildIndex(pnlLayout, 0);
            usrBottomBar.ResumeLayout(false);
            usrBottomBar.PerformLayout();
            pnlLayout.ResumeLayout(false);
            pnlLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (pbStatus1)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (pbStatus2)).EndInit();
            tlpBottom.ResumeLayout(false);
            tlpTitle1.ResumeLayout(false);
            tlpTitle1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (pbImage1)).EndInit();
            tlpTitle2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (pbImage2)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private SyntaxEditor sqlEditor;
        private Button btnCancel;
        private Button btnOK;
        private SyntaxEditor sqlEditor2;
        private Janus.Windows.EditControls.UICheckBox chkUseOnlyOneWhereClause;
        private TableLayoutPanel pnlLayout;
        private Label lblDescription;
        private Button btnTest;
        private Label lblObject1;
        private Label lblObject2;
        private Label lblStatus2;
        private Label lblStatus1;
        private TableLayoutPanel tlpBottom;
        private Label lblLine;
        private Label lblLines;
        private PictureBox pbStatus1;
        private PictureBox pbStatus2;
        private TableLayoutPanel tlpTitle1;
        private PictureBox pbImage1;
        private TableLayoutPanel tlpTitle2;
        private PictureBox pbImage2;

        #endregion Designer generated code

        #region Embedded classes

        /// <summary>
        /// Kinds of completion node, used to choose icons and to decide whether ViewMemberList adds
        /// a "*" entry.
        /// </summary>
        public enum IntellisenceObjectType
        {
            Field,
            Table,
            View,
            Owner
        }

        /// <summary>
        /// A named, typed node with optional children. GetByName and GetMain search only the given
        /// array and the direct children of its items.
        /// </summary>
        public class Intellisence
        {
            #region Fields

            /// <summary>
            /// Marks the default child whose fields are offered when no table name is known;
            /// GetMain looks for this flag.
            /// </summary>
            private bool isMain;
            private Intellisence[] childs;
            private IntellisenceObjectType type;
            private string name;

            #endregion Fields

            #region Properties

            public bool IsMain
            {
                get { return isMain; }
                set { isMain = value; }
            }

            public Intellisence[] Childs
            {
                get { return childs; }
                set { childs = value; }
            }

            public IntellisenceObjectType Type
            {
                get { return type; }
                set { type = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            #endregion Properties

            #region Constructor, destructor

            public Intellisence(string name, IntellisenceObjectType type, Intellisence[] childs)
            {
                this.name = name;
                this.type = type;
                this.childs = childs;
            }

            public Intellisence(string name, IntellisenceObjectType type)
            {
                this.name = name;
                this.type = type;
            }

            public Intellisence()
            {
            }

            #endregion Constructor, destructor

            #region Methods

            /// <summary>
            /// Comparisons ignore case and also accept the name wrapped in square brackets. With
            /// one part, each top-level item and then its children are tried. With more parts, only
            /// the first two are used: "[dbo].Orders" matches a top-level "dbo" through its
            /// bracketed form and returns its child "Orders". The search stops at the first
            /// top-level match, returning null if no child of it matches.
            /// </summary>
            public static Intellisence GetByName(Intellisence[] list, string name)
            {
                Intellisence obj = null;
                var parts = name.Split('.');

                if (parts.Length == 1)
                {
                    foreach (var o in list)
                    {
                        if (string.Compare(o.name, name, true) == 0)
                        {
                            obj = o;
                            break;
                        }

                        if (string.Compare("[" + o.name + "]", name, true) == 0)
                        {
                            obj = o;
                            break;
                        }

                        foreach (var child in o.childs ?? new Intellisence[0])
                        {
                            if (string.Compare(child.name, name, true) == 0)
                            {
                                obj = child;
                                break;
                            }

                            if (string.Compare("[" + child.name + "]", name, true) == 0)
                            {
                                obj = child;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    foreach (var o in list)
                    {
                        if (string.Compare(o.name, parts[0], true) == 0)
                        {
                            foreach (var child in o.childs ?? new Intellisence[0])
                            {
                                if (string.Compare(child.name, parts[1], true) == 0)
                                {
                                    return child;
                                }

                                if (string.Compare("[" + child.name + "]", parts[1], true) == 0)
                                {
                                    return child;
                                }
                            }

                            break;
                        }

                        if (string.Compare("[" + o.name + "]", parts[0], true) == 0)
                        {
                            foreach (var child in o.childs ?? new Intellisence[0])
                            {
                                if (string.Compare(child.name, parts[1], true) == 0)
                                {
                                    return child;
                                }

                                if (string.Compare("[" + child.name + "]", parts[1], true) == 0)
                                {
                                    return child;
                                }
                            }

                            break;
                        }
                    }
                }

                return obj;
            }

            /// <summary>
            /// Only the children of the top-level items are checked, never the top-level items
            /// themselves; returns null if no child is flagged.
            /// </summary>
            public static Intellisence GetMain(Intellisence[] list)
            {
                Intellisence obj = null;

                foreach (var o in list)
                {
                    foreach (var child in o.childs ?? new Intellisence[0])
                    {
                        if (child.isMain)
                        {
                            obj = child;
                            break;
                        }
                    }
                }

                return obj;
            }

            #endregion Methods
        }

        /// <summary>
        /// Bundles the queries for up to two sides, which Run executes one after the other within a
        /// single background call.
        /// </summary>
        private class RowCountRequest
        {
            #region Fields

            private readonly RowCountQuery query1;
            private readonly RowCountQuery query2;
            /// <summary>
            /// Volatile because it is set on the UI thread and read on the worker thread inside
            /// Run.
            /// </summary>
            private volatile bool cancel;
            private MethodInvoker invoker;

            #endregion Fields

            #region Properties

            public bool Cancel
            {
                get { return cancel; }
                set { cancel = value; }
            }

            /// <summary>
            /// Created lazily and then cached, so BeginInvoke and EndInvoke are called on the same
            /// delegate instance, as delegate EndInvoke requires.
            /// </summary>
            public MethodInvoker Invoker
            {
                get {
                    if (invoker == null)
                    {
                        invoker = Run;
                    }

                    return invoker;
                }
            }

            public RowCountQuery Query1
            {
                get { return query1; }
            }

            public RowCountQuery Query2
            {
                get { return query2; }
            }

            #endregion Properties

            #region ctors, methods

            public RowCountRequest(RowCountQuery q1, RowCountQuery q2)
            {
                query1 = q1;
                query2 = q2;
            }

            /// <summary>
            /// Runs on the worker thread. Each query stores its own count or error instead of
            /// throwing, so a failure on the first side does not prevent the second from running.
            /// </summary>
            public void Run()
            {
                if (Query1 != null && !Cancel)
                {
                    Query1.Execute();
                }

                if (Query2 != null && !Cancel)
                {
                    Query2.Execute();
                }
            }

            #endregion ctors, methods
        }

        /// <summary>
        /// Holds the inputs and the outcome of one COUNT(*) query; RowCount stays -1 and Error
        /// holds the exception whenever the query fails.
        /// </summary>
        private class RowCountQuery
        {
            #region Fields

            private readonly string connectionString;
            private readonly string objectName;
            private readonly string whereClause;
            private Exception error;
            private int rowCount = -1;

            #endregion Fields

            #region Properties

            public Exception Error
            {
                get { return error; }
            }

            public int RowCount
            {
                get { return rowCount; }
            }

            #endregion Properties

            #region Ctors, Methods

            public RowCountQuery(string cs, string objName, string whereClause)
            {
                connectionString = cs;
                objectName = objName;
                this.whereClause = whereClause;
            }

            /// <summary>
            /// Resets the outcome first, so a rerun never leaves a stale value behind, then opens a
            /// fresh connection that the using block disposes, with a 15-second command timeout.
            /// WHERE is added only for non-blank text: "dbo.Orders" with "ID &gt; 10" gives "SELECT
            /// COUNT(*) FROM dbo.Orders WHERE ID &gt; 10", text starting with "where" is appended
            /// as it is, and blank text adds no filter.
            /// </summary>
            public void Execute()
            {
                rowCount = -1;
                error = null;

                try
                {
                    using (var conn = new SqlConnection(connectionString))
                    {
                        conn.Open();
                        var cmd = conn.CreateCommand();
                        cmd.CommandTimeout = 15;
                        var sql = new StringBuilder("SELECT COUNT(*) FROM ");
                        sql.Append(objectName);
                        if (whereClause != null && whereClause.Trim().Length > 0)
                        {
                            sql.AppendFormat(whereClause.ToLower().StartsWith("where") ? " {0}" : " WHERE {0}",
                                whereClause);
                        }

                        cmd.CommandText = sql.ToString();
                        cmd.CommandType = CommandType.Text;
                        // SQL Server returns COUNT(*) as int, so the unboxing cast matches the
                        // returned value; any exception, including a timeout, is stored in error.
                        rowCount = (int) cmd.ExecuteScalar();
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            #endregion Ctors, Methods
        }

        #endregion Embedded classes
    }
}
