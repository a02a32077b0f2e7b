/*
 * Runs a dialog for splitting a table's columns into a new secondary table. The constructor loads
 * schemas, join types and the table's columns. The user then copies or moves columns into the
 * secondary list, orders them, and picks a name, schema, join type and foreign-key side. On
 * preview or commit, CheckconditionAndPrepareScriptEditName validates the input and calls
 * GenerateChangeScript. That method builds a SecondaryTable and asks the static addin for the
 * script, which is stored in RefactorResult. Every input change re-runs
 * CheckConditionForErrorProvider and resets the preview control, so a preview never outlives the
 * input it was built from.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.UI;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor.Properties;
using System.Windows.Forms;

namespace SelsaRen.Refactor.Forms.Refactor
{
    internal partial class SplitTableForm : SelsaRen.Common.Metro.MetroForm
    {
        #region Fields

        private const string ERROR_MESSAGE_FORMAT = "Cannot apply refactoring:\n{0}";
        /// <summary>
        /// Appended to the source table name to suggest the new table's name, e.g. "Orders" becomes
        /// "OrdersSecondary".
        /// </summary>
        private const string SECONDARY_TABLE_NAME_POSTFIX = "Secondary";

        /// <summary>
        /// Static, so every instance shares it; each call to the addin constructor replaces it,
        /// while the parameterless constructor leaves it as it was.
        /// </summary>
        private static AddinWrapper s_addin;
        private readonly SqlObject m_objectToChange;
        private string m_refactorResult;
        /// <summary>
        /// Together with m_objectNewName, caches the name and schema of the last script request;
        /// both are emptied whenever script generation fails.
        /// </summary>
        private string m_objectNewSchema;
        private string m_objectNewName;
        private System.Collections.Generic.List<string> m_schemas;
        private bool m_ignoreCase;
        private RequirementsStatus m_initialConditionStatus;

        #endregion

        /// <summary>
        /// Control order matters here: FillColumnsList sets the schema to the table's owner and
        /// suggests a "Secondary" name, but the assignments at the end then set the name box to the
        /// node's object name. The two cache fields also start equal to the node's name and schema.
        /// </summary>
        public SplitTableForm(AddinWrapper addin, SqlObject obj)
        {
            InitializeComponent();

            Icon = Resources.Icon;
            s_addin = addin;

            m_objectToChange = obj;
            m_schemas = s_addin.GetSchemas(addin.Session, RefactoringType.SplitTable);
            cmbSchemas.DataSource = m_schemas;
            cmbSchemas.SelectedValue = m_objectNewSchema = addin.SqlNode.SchemaName;

            FillJoinType();
            FillColumnsList();

            edtNewName.Text = m_objectNewName = addin.SqlNode.ObjectName;
        }

        /// <summary>
        /// Runs only the designer setup, so m_objectToChange stays null and NullObjects reports
        /// true.
        /// </summary>
        public SplitTableForm()
        {
            InitializeComponent();

            Icon = Resources.Icon;
        }

        #region Properties

        protected override string GetFullHelpUrl()
        {
            return HelpLinks.HELP_SPLIT_TABLE_OBJECT;
        }

        public RequirementsStatus InitialConditionStatus
        {
            get
            {
                return m_initialConditionStatus;
            }
            set
            {
                m_initialConditionStatus = value;
            }
        }

        /// <summary>
        /// True when the form was built without an object, as with the parameterless constructor.
        /// </summary>
        public bool NullObjects => m_objectToChange == null;

        public string RefactorResult
        {
            get
            {
                return m_refactorResult;
            }
            set
            {
                m_refactorResult = value;
            }
        } 

        /// <summary>
        /// Rebuilt on every GenerateChangeScript call from the current inputs; null until the first
        /// call.
        /// </summary>
        public SecondaryTable SecondaryTable
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the current error text on all three action buttons so they always agree. A null
        /// or empty tag means no error, and the error icon is cleared as well.
        /// </summary>
        private void SetButtonTags(String tag)
        {
            btnSplitNow.Tag = tag;
            btnPreview.Tag = tag;
            btnOpenScript.Tag = tag;

            if (String.IsNullOrEmpty(tag))
            {
                errProvider.Clear();
            }
        }

        /// <summary>
        /// Returns false on empty input or on a failed script; exceptions from the addin are logged
        /// and rethrown to the button handlers. FillScriptAndUI does not read updateUI, so preview
        /// and commit refresh the preview control the same way.
        /// </summary>
        private bool CheckconditionAndPrepareScriptEditName(bool updateUI)
        {
            if (edtNewName.Text == null || edtNewName.Text.Trim().Length == 0)
            {
                errProvider.SetError(edtNewName, Properties.GuiStrings.splitTableEmptyName);
                edtNewName.Focus();
                return false;
            }

            string newName = edtNewName.Text.Trim();
            string newSchema = cmbSchemas.Text.Trim();

            // Trimmed input matching the cached values means nothing was renamed since the last
            // request, so the script is simply regenerated. Because the trimmed name is never
            // empty here, emptying the caches on failure guarantees the next call skips this
            // branch.
            if (StringUtility.Compare(newName, m_objectNewName, false) == 0 &&
                 StringUtility.Compare(newSchema, m_objectNewSchema, false) == 0)
            {                
                if (!GenerateChangeScript())
                {
                    m_objectNewName = string.Empty;
                    m_objectNewSchema = string.Empty;

                    return false;
                }
                else
                {
                    FillScriptAndUI(updateUI);
                    return true;
                }
            }

            // Reached only after the caches no longer match. If the input equals the node's own
            // name and schema (case-sensitive), this returns true without generating a script, so
            // RefactorResult keeps whatever the last GenerateChangeScript left.
            if (string.Equals(newName, s_addin.SqlNode.ObjectName) && string.Equals(newSchema, s_addin.SqlNode.SchemaName))
            {
                //Nothing should be applied.
                return true;
            }

            // The caches take the untrimmed text while comparisons trim it. A name typed as
            // "Orders2 " is stored with the space, so the next call compares "Orders2" with
            // "Orders2 " and takes this path again.
            m_objectNewName = edtNewName.Text;
            m_objectNewSchema = cmbSchemas.Text;

            try
            {
                if (!GenerateChangeScript())
                {
                    m_objectNewName = string.Empty;
                    m_objectNewSchema = string.Empty;

                    return false;
                }
                else
                {
                    FillScriptAndUI(updateUI);
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Info(Properties.GuiStrings.splitTableErrorGeneral);
                RefactorLogger.Instance.Exception(ex);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Runs on every input change. It checks first that the name or schema differs from the
        /// source table, then that the name is not empty, and sets the button tags from the
        /// resulting error.
        /// </summary>
        private void CheckConditionForErrorProvider()
        {
            var newName = edtNewName.Text.Trim();
            var newSchema = cmbSchemas.Text.Trim();

            // Example: source dbo.Orders with the inputs left as "Orders" and "dbo" shows the
            // error with "[dbo].[Orders]" and tags the buttons with it.
            if (StringUtility.Compare(newName, s_addin.SqlNode.ObjectName, m_ignoreCase) == 0 &&
                StringUtility.Compare(newSchema, s_addin.SqlNode.SchemaName, m_ignoreCase) == 0)
            {
                edtNewName.Focus();
                errProvider.SetError(edtNewName, StringUtility.Format(Properties.GuiStrings.splitTableErrorNameOrSchemaShouldBeChanged, StringUtility.Format("[{0}].[{1}]", newSchema, newName)));
                SetButtonTags(errProvider.GetError(edtNewName));

                return;
            }

            if (newName.Trim().Length == 0)
            {
                edtNewName.Focus();
                errProvider.SetError(edtNewName, Properties.GuiStrings.splitTableEmptyName);
                SetButtonTags(this.errProvider.GetError(this.edtNewName));
                return;
            }

            this.errProvider.Clear();

            // After Clear the provider holds no error for the name box, so GetError yields an
            // empty string. Both branches therefore end with empty tags and cleared errors.
            if (lbxSecondaryTable.Items.Count > 0)
            {
                SetButtonTags(null);
            }
            else
            {
                SetButtonTags(errProvider.GetError(edtNewName));
            }
        }

        /// <summary>
        /// Receives a column name from ColumnsListObject.ToString. A table without a primary key
        /// reports false, so any column may be moved.
        /// </summary>
        private bool CheckKey(string column)
        {
            SqlTable table = m_objectToChange as SqlTable;

            if (table.PrimaryKey == null)
            {
                return false;
            }

            int keyCount = table.PrimaryKey.Columns.Count;

            for (int index = 0; index < keyCount; index++)
            {
                if (StringUtility.Compare(table.PrimaryKey.Columns[index].Name, column) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// GetColumns returns an empty array for a null table, so the primary list can end up
        /// empty; the first column is preselected when there is one.
        /// </summary>
        private void FillColumnsList()
        {
            lbxPrimaryTable.Items.Clear();
            lbxSecondaryTable.Items.Clear();

            SqlTable table = m_objectToChange as SqlTable;
            lbxPrimaryTable.Items.AddRange(GetColumns(table));

            if (table != null)
            {
                cmbSchemas.SelectedValue = table.Owner;
            }

            edtNewName.Text = string.Format(CultureInfo.InvariantCulture, "{0}{1}", table.Name, SECONDARY_TABLE_NAME_POSTFIX);

            if (lbxPrimaryTable.Items.Count > 0)
            {
                lbxPrimaryTable.SelectedItem = lbxPrimaryTable.Items[0];
            }
        }

        /// <summary>
        /// These three texts must match the case labels in GenerateChangeScript's switch; index 0
        /// makes inner join the default.
        /// </summary>
        private void FillJoinType()
        {
            cmbJoinType.Items.Add("Inner join");
            cmbJoinType.Items.Add("Left outer join");
            cmbJoinType.Items.Add("Right outer join");
            cmbJoinType.SelectedIndex = 0;
        }

        private void FillScriptAndUI(bool updateUI)
        {
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType.SplitTable, s_addin);
        }

        /// <summary>
        /// Returns true only when the addin produced a non-empty script. Known validation failures
        /// return false after setting error text; anything else is rethrown unless Helper
        /// recognizes it as an input-parameter error.
        /// </summary>
        private bool GenerateChangeScript()
        {
            try
            {
                RefactorResult = null;
                // The schema comes from the selected item's text, while the cache and error
                // messages use cmbSchemas.Text.
                string newSchemaName = cmbSchemas.SelectedItem.Text;
                JoinType joinType = JoinType.Inner;

                // Any text not listed falls through and keeps the Inner default.
                switch (cmbJoinType.Text)
                {
                    case "Inner join":
                        joinType = JoinType.Inner;
                        break;

                    case "Left outer join":
                        joinType = JoinType.Left;
                        break;

                    case "Right outer join":
                        joinType = JoinType.Right;
                        break;
                }

                SqlTable table = m_objectToChange as SqlTable;

                SecondaryTable = new SecondaryTable(
                        newSchemaName,
                        edtNewName.Text,
                        rbtPrimaryForeign.Checked,
                        joinType
                    );

                // Columns are passed in the secondary list's current order, which the Up and Down
                // buttons change; IsCopy tells the addin whether the column stays in the primary
                // table.
                foreach (ColumnsListObject item in lbxSecondaryTable.Items)
                {
                    SecondaryTable.AddColumn(item.Value, item.IsCopy);
                }

                // Only a node whose type is "Table" (ignoring case) is processed. Otherwise
                // RefactorResult stays null, the Equals call below throws, and the outer catch
                // handles it like any other exception.
                if (StringUtility.Compare(s_addin.SqlNode.Type, "Table", true) == 0)
                {
                    try
                    {
                        s_addin.ProcessSplitTable(table, SecondaryTable, this);
                        RefactorResult = s_addin.RefactorResult;
                    }
                    catch (Exception exc)
                    {
                        if (!Helper.AreInputParameterIncorrect(exc.Message))
                        {
                            RefactorLogger.Instance.Info(StringUtility.Format("Error SplitTable", m_objectToChange.QualifiedName, m_objectNewSchema, m_objectNewName));
                            RefactorLogger.Instance.Exception(exc);
                        }

                        edtNewName.Focus();

                        // The duplicate-name message is built from the cached schema and name.
                        // With schema "dbo" and name "OrdersSecondary" it shows
                        // "[dbo].[OrdersSecondary]"; with an empty schema it shows
                        // "[OrdersSecondary]".
                        if (exc.Message.Contains("Object with name") && exc.Message.Contains("already exists"))
                        {
                            edtNewName.Focus();
                            
                            string schemaName = string.IsNullOrEmpty(m_objectNewSchema) ?
                                StringUtility.Format("[{0}]", m_objectNewName)
                                                : StringUtility.Format("[{0}].[{1}]", m_objectNewSchema, m_objectNewName);

                            errProvider.SetError(edtNewName, StringUtility.Format(Properties.GuiStrings.splitTableSchemaNameAlreadyExists, schemaName));
                            edtNewName.Focus();
                            SetButtonTags(errProvider.GetError(edtNewName));

                            return false;
                        }
						// These addin messages are shown only through the button tags, not through
						// the error provider, and generation reports failure.
						if (exc.Message.Contains("table cannot be a FileTable") ||
                            exc.Message.Contains("copy at least one column") ||
                            exc.Message.Contains("timestamp type cannot be copied") ||
                            exc.Message.Contains("xml, text, ntext, and image types cannot be used") ||
                            exc.Message.Contains("is used in a full-text index on the primary table") ||
                            exc.Message.Contains("depends on the column"))
                        {
                            SetButtonTags(exc.Message);
                            return false;
                        }
                        
                        throw;
                    }
                }

                return !RefactorResult.Equals(string.Empty);
            }
            catch (Exception ex)
            {
                string buildMessage = string.Empty;

                // Helper both decides whether the message is an input error and builds the text to
                // show; other exceptions propagate unchanged to the caller.
                if (!Helper.AreInputParameterIncorrect(ex.Message, out buildMessage))
                {
                    throw;
                }

                errProvider.SetError(edtNewName, buildMessage);
                edtNewName.Focus();

                SetButtonTags(errProvider.GetError(edtNewName));

                refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);

                return false;
            }
        }

        /// <summary>
        /// Hides the schema picker and shifts the name row and preview button up 40 pixels. The
        /// preview grows by the same 40 so its bottom edge stays put: a top of 213 with height 234
        /// becomes 173 with 274, still ending at 447.
        /// </summary>
        private void ResizeAndRelocateControls()
        {
            //Remove schemas
            cmbSchemas.DataSource = null;
            cmbSchemas.Visible = false;
            lblNewSchema.Visible = false;            
            //Move new name up
            lblNewName.Top -= 40;
            lblNewName.BringToFront();
            edtNewName.Top -= 40;
            edtNewName.BringToFront();
            //Move preview button
            btnPreview.Top -= 40;
            //Preview summary
            refPreviewSummaryControl.Height += 40;
            refPreviewSummaryControl.Top -= 40;
        }

        /// <summary>
        /// Run from the Load handler, after construction, so m_objectToChange must already be set
        /// for the header text.
        /// </summary>
        private void SetLayout()
        {
            toolTip1.SetToolTip(btnPreview, GuiStrings.GUI_SPLIT_TABLE_GENERATE_PREVIEW_TOOLTIP);
            edtNewName.SelectAll();

            picbIcon.Image = SelsaRen.Common.Formatting.UI.Properties.SqlIcons.Table_32;
            lblObjectNameValue.Text = Helper.GetQualifiedName(m_objectToChange.Owner, m_objectToChange.Name);
            this.Text = "Split table";
        }

        #endregion

        #region Events

        private void BtnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The same ColumnsListObject instance ends up in both lists, so its IsCopy flag describes
        /// the column wherever it is shown. Adding a column already in the secondary list does
        /// nothing.
        /// </summary>
        private void BtnCopyClick(object sender, EventArgs e)
        {
            if (lbxPrimaryTable.SelectedItem == null)
            {
                AddinMessage.Instance.Warning("Please select item to copy", MessageBoxButtons.OK);
                return;
            }

            if (lbxSecondaryTable.Items.Contains(lbxPrimaryTable.SelectedItem))
            {
                return;
            }

            ColumnsListObject item = (ColumnsListObject)lbxPrimaryTable.SelectedItem;
            lbxSecondaryTable.Items.Add(item);

            item.IsCopy = true;
            lbxSecondaryTable.SelectedItem = item;
            lbxPrimaryTable.SelectedItem = null;
        }

        private void BtnMoveClick(object sender, EventArgs e)
        {
            if (lbxPrimaryTable.SelectedItem == null)
            {
                AddinMessage.Instance.Warning("Please select item to move", MessageBoxButtons.OK);
                return;
            }

            // Primary-key columns can never move out of the primary table and trigger a warning
            // instead.
            if (lbxSecondaryTable.Items.Contains(lbxPrimaryTable.SelectedItem) == false)
            {
                if (CheckKey(lbxPrimaryTable.SelectedItem.ToString()) == false)
                {
                    lbxSecondaryTable.Items.Add(lbxPrimaryTable.SelectedItem);
                }
                else
                {
                    AddinMessage.Instance.Warning(StringUtility.Format(Properties.GuiStrings.splitTablePrimaryKeyWarning, StringUtility.Format("[{0}]", lbxPrimaryTable.SelectedItem.ToString())), MessageBoxButtons.OK);
                    return;
                }

                // The secondary selection is set before the removal because removing the item
                // clears the primary list's selection.
                lbxSecondaryTable.SelectedItem = lbxPrimaryTable.SelectedItem;
                lbxPrimaryTable.Items.Remove(lbxPrimaryTable.SelectedItem);
            }
            else
            {
                // The column was copied earlier; moving it takes it out of the primary list and
                // turns the copy into a move by clearing IsCopy.
                if (CheckKey(lbxPrimaryTable.SelectedItem.ToString()) == true)
                {
                    AddinMessage.Instance.Warning(StringUtility.Format(Properties.GuiStrings.splitTablePrimaryKeyWarning, StringUtility.Format("[{0}]", lbxPrimaryTable.SelectedItem.ToString())), MessageBoxButtons.OK);
                    lbxPrimaryTable.SelectedItem = null;
                    return;
                }

                lbxSecondaryTable.SelectedItem = lbxPrimaryTable.SelectedItem;
                lbxPrimaryTable.Items.Remove(lbxPrimaryTable.SelectedItem);
                ((ColumnsListObject)lbxSecondaryTable.SelectedItem).IsCopy = false;
            }

            lbxPrimaryTable.SelectedItem = null;
        }

        /// <summary>
        /// Swaps by removing and reinserting one slot lower, e.g. index 2 of 4 goes to 3; the last
        /// item stays. Reselecting keeps the item active for repeated clicks.
        /// </summary>
        private void BtnMoveDownClick(object sender, EventArgs e)
        {
            object item = lbxSecondaryTable.SelectedItem;

            if (item == null)
            {
                return;
            }

            int index = lbxSecondaryTable.SelectedIndex;

            if (index == lbxSecondaryTable.Items.Count - 1)
            {
                return;
            }

            lbxSecondaryTable.Items.RemoveAt(index);
            lbxSecondaryTable.Items.Insert(index + 1, item);
            lbxSecondaryTable.SelectedItem = item;
        }

        /// <summary>
        /// Mirror of the Down handler; the first item stays put.
        /// </summary>
        private void BtnMoveUpClick(object sender, EventArgs e)
        {
            object item = lbxSecondaryTable.SelectedItem;

            if (item == null)
            {
                return;
            }

            int index = lbxSecondaryTable.SelectedIndex;

            if (index == 0)
            {
                return;
            }

            lbxSecondaryTable.Items.RemoveAt(index);
            lbxSecondaryTable.Items.Insert(index - 1, item);
            lbxSecondaryTable.SelectedItem = item;
        }

        /// <summary>
        /// The designer wires the Create script button's Click to this handler. On success it sets
        /// DialogResult.OK and closes, handing RefactorResult to the caller.
        /// </summary>
        private void BtnOpenScriptClick(object sender, EventArgs e)
        {
            try
            {
                if (!AddinMessage.Instance.IsBtnActionAllowed(btnOpenScript))
                {
                    return;
                }

                if (CheckconditionAndPrepareScriptEditName(false))
                {
                    // When the summary is included, the preview control's text replaces the raw
                    // script produced by the addin.
                    if (refPreviewSummaryControl.IncludeSummary)
                    {
                        RefactorResult = refPreviewSummaryControl.RefactorResult;
                    }
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                string excp = ex.Message;

                RefactorLogger.Instance.Info(Properties.GuiStrings.splitTableErrorGeneral);
                RefactorLogger.Instance.Exception(ex);

                // A system-variable name keeps the dialog open with an error on the name box.
                // Other exceptions cancel the dialog for the UI caller and are rethrown for any
                // other caller.
                if (excp.Contains("the new name is a system variable name"))
                {
                    edtNewName.Focus();
                    errProvider.SetError(edtNewName, Properties.GuiStrings.splitTableParameterNameInvalidWithSpaces);
                    SetButtonTags(errProvider.GetError(edtNewName));
                    return;
                }
                else if (Helper.CallerId == RefactorCallerId.UI)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    throw;
                }
            }

            Close();
        }

        /// <summary>
        /// Clearing IsCopy first means a returned column counts as unassigned. A copied column is
        /// already in the primary list, so only moved ones are added back, at the end of the list
        /// rather than in their original place.
        /// </summary>
        private void BtnRemoveClick(object sender, EventArgs e)
        {
            if (lbxSecondaryTable.SelectedItem == null)
            {
                return;
            }

            ((ColumnsListObject)lbxSecondaryTable.SelectedItem).IsCopy = false;

            if (lbxPrimaryTable.Items.Contains(lbxSecondaryTable.SelectedItem) == false)
            {
                lbxPrimaryTable.Items.Add(lbxSecondaryTable.SelectedItem);
            }

            lbxPrimaryTable.SelectedItem = lbxSecondaryTable.SelectedItem;
            lbxSecondaryTable.Items.Remove(lbxSecondaryTable.SelectedItem);
            lbxSecondaryTable.SelectedItem = null;
        }

        /// <summary>
        /// The primary list is rebuilt only when something was assigned; the new ColumnsListObject
        /// instances start with IsCopy false.
        /// </summary>
        private void BtnResetAllClick(object sender, EventArgs e)
        {
            if (lbxSecondaryTable.Items.Count > 0)
            {
                lbxPrimaryTable.Items.Clear();

                SqlTable table = m_objectToChange as SqlTable;
                lbxPrimaryTable.Items.AddRange(GetColumns(table));

                lbxSecondaryTable.Items.Clear();
            }

            lbxPrimaryTable.SelectedItem = null;
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }

        /// <summary>
        /// Runs the generated script directly against the node's server and database, closing only
        /// when Helper.ExecuteSqlQuery reports success.
        /// </summary>
        private void BtnSplitNowClick(object sender, EventArgs e)
        {
            try
            {
                if (!AddinMessage.Instance.IsBtnActionAllowed(btnSplitNow))
                {
                    return;
                }

                try
                {
                    if (!CheckconditionAndPrepareScriptEditName(false))
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    string excp = ex.Message;

                    RefactorLogger.Instance.Info(Properties.GuiStrings.splitTableErrorGeneral);
                    RefactorLogger.Instance.Exception(ex);

                    if (excp.Contains("the new name is a system variable name"))
                    {
                        edtNewName.Focus();
                        errProvider.SetError(edtNewName, Properties.GuiStrings.splitTableParameterNameInvalidWithSpaces);
                        SetButtonTags(errProvider.GetError(edtNewName));
                        // DialogResult.None keeps the dialog open so the user can correct the
                        // name.
                        DialogResult = DialogResult.None;
                        return;
                    }
                    if(Helper.CallerId == RefactorCallerId.UI)
                    {
                        DialogResult = DialogResult.Cancel;
                        return;
                    }
                    else
                    {
                        throw;
                    }
                }

                if (Helper.ExecuteSqlQuery(this, s_addin.SqlNode.Server, s_addin.SqlNode.Database, s_addin.SqlNode.UserName,
                    s_addin.SqlNode.Password, RefactorResult, Icon, Properties.GuiStrings.DBERRORS_SCRIPT_EXEC_RESULTS_TITLE, this))
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Info(Properties.GuiStrings.splitTableErrorGeneral);
                RefactorLogger.Instance.Exception(ex);

                if (Helper.CallerId == RefactorCallerId.UI)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Like the other change handlers below, this revalidates the input and resets the preview
        /// control with null so a stale preview is not shown.
        /// </summary>
        private void CmbJoinTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckConditionForErrorProvider();
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }

        private void CmbSchemasSelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckConditionForErrorProvider();
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }

        private void EdtNewNameTextChanged(object sender, EventArgs e)
        {
            this.CheckConditionForErrorProvider();
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }

        private void LbxSecondaryTableSelectedIndexChanged(object sender, EventArgs e)
        {
            this.CheckConditionForErrorProvider();
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }

        private void RbtPrimaryForeignCheckedChanged(object sender, EventArgs e)
        {
            this.CheckConditionForErrorProvider();
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }

        private void RbtSecondaryForeignCheckedChanged(object sender, EventArgs e)
        {
            this.CheckConditionForErrorProvider();
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }

        /// <summary>
        /// Releases the addin's scripter connection whenever the form closes, whatever the dialog
        /// result.
        /// </summary>
        private void SmartRenameFormFormClosed(object sender, FormClosedEventArgs e)
        {
            s_addin.FreeScripterConnection();
        }

        private void SplitTableFormLoad(object sender, EventArgs e)
        {

            // The window icon is shown only when the caller is the UI.
            ShowIcon = (Helper.CallerId == RefactorCallerId.UI);

            // Syncs the button tags with any error already present before the user acts.
            SetButtonTags(this.errProvider.GetError(this.edtNewName));
            this.edtNewName.Focus();
            SetLayout();
        }

        #endregion

        /// <summary>
        /// Builds the script for preview only; the boolean result is ignored because failures are
        /// already shown through the error provider and button tags.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (!AddinMessage.Instance.IsBtnActionAllowed(btnPreview))
            {
                return;
            }

            try
            {
                CheckconditionAndPrepareScriptEditName(true);
            }
            catch (Exception ex)
            {
                string excp = ex.Message;

                RefactorLogger.Instance.Info(Properties.GuiStrings.splitTableErrorGeneral);
                RefactorLogger.Instance.Exception(ex);

                if (excp.Contains("the new name is a system variable name"))
                {
                    edtNewName.Focus();
                    errProvider.SetError(edtNewName, Properties.GuiStrings.splitTableParameterNameInvalidWithSpaces);
                    SetButtonTags(errProvider.GetError(edtNewName));
                }
                else if (Helper.CallerId == RefactorCallerId.UI)
                {
                    DialogResult = DialogResult.Cancel;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Wraps a column for display in the list boxes. ToString supplies the column name that
        /// both lists show and CheckKey compares against primary-key columns.
        /// </summary>
        private class ColumnsListObject
        {
            private readonly SqlColumn m_value;

            internal ColumnsListObject(SqlColumn value)
            {
                m_value = value;
            }

            /// <summary>
            /// True when the column is copied and stays in the primary table; false when it is
            /// moved or unassigned.
            /// </summary>
            internal bool IsCopy
            {
                get;
                set;
            }

            internal SqlColumn Value
            {
                get
                {
                    return m_value;
                }
            }

            public override string ToString()
            {
                return m_value.Name;
            }
        }
    }
}
