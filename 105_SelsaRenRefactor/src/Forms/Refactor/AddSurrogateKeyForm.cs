using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.UI;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.Scripting.Helpers;
using SelsaRen.Common.Util;
using SelsaRen.Refactor.Const;
using SelsaRen.Refactor.Properties;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using System.Linq;

namespace SelsaRen.Refactor.Forms.Refactor
{
    /// <summary>
    /// Implementation of add surrogate key form
    /// </summary>
    internal partial class AddSurrogateKeyForm : MetroForm
    {
        #region Constants...

        /// <summary>
        /// Surogate name sufix
        /// </summary>
        private const string ID_SUFIX = "ID";

        /// <summary>
        /// Maximum tries to generate new column name
        /// </summary>
        private const int MAX_COLUMN_NAME_GENERATION_TRIES = 99;

        #endregion

        #region Private variables...

        /// <summary>
        /// Table columns
        /// </summary>
        private readonly List<SqlColumn> m_sqlColumns;

        /// <summary>
        /// Table
        /// </summary>
        private readonly SqlTable m_sqlTable;

        /// <summary>
        /// Primary keys
        /// </summary>
        private readonly List<SqlIndexedConstraint> m_primaryKeys;

        /// <summary>
        /// Flag if we should insert the default name in the surrogate key name field
        /// </summary>
        private bool m_insertDefaultName = true;

        /// <summary>
        /// Result from the addin's refactoring
        /// </summary>
        private string m_refactorResult;

        /// <summary>
        /// Refactor addin object wrapper
        /// </summary>
        private static AddinWrapper s_addin;

        /// <summary>
        /// Shows gexSelectColumnsForSurogateKey row grayed
        /// </summary>
        private GridEXFormatStyle m_rowStyleDisabled;

        /// <summary>
        /// Shows gexSelectColumnsForSurogateKey row enabled 
        /// </summary>
        private GridEXFormatStyle m_rowStyleNormal;

        /// <summary>
        /// Grayed out column images
        /// </summary>
        private Bitmap m_grayedTableImage;

        /// <summary>
        /// Flag whether initial conditions are fulfilled
        /// </summary>
        private readonly bool m_initialConditionsFulfilled;

        /// <summary>
        /// Gets or sets initial condition status
        /// </summary>
        private RequirementsStatus m_initialConditionStatus;

        #endregion

        #region Constructor & destructor...

        /// <summary>
        /// Initializes new instance of <see cref="AddSurrogateKeyForm"/> 
        /// </summary>
        /// <param name="table">SQL table</param>
        /// <param name="columns">SQL Columns existing in the table</param>
        /// <param name="primaryKeys">Primary key</param>
        /// <param name="addin">Refactor addin object wrapper</param>
        public AddSurrogateKeyForm(SqlTable table, List<SqlColumn> columns, List<SqlIndexedConstraint> primaryKeys,
            AddinWrapper addin)
        {
            m_sqlTable = table;
            m_sqlColumns = columns;
            m_primaryKeys = primaryKeys;
            // The add-in wrapper is static, so each new dialog replaces the one used by all
            // instances.
            s_addin = addin;
            m_refactorResult = string.Empty;

            InitializeComponent();
            Icon = Resources.Icon;

            m_initialConditionsFulfilled = false;

            gexSelectColumnsForSurogateKey.LoadingRow += GexSelectColumnsForSurogateKeyLoadingRow;
            // This clears any result the add-in kept from an earlier refactoring before this
            // dialog starts.
            s_addin.RefactorResult = string.Empty;

            toolTip1.SetToolTip(btnPreview, GuiStrings.GUI_ADD_SURROGATE_GENERATE_TOOLTIP);
        }

        #endregion

        #region Protected...

        /// <summary>
        /// gets help URL of specific topic when used help top navigation or F1 
        /// </summary>
        /// <returns>returns string containing corresponding URL </returns>
        protected override string GetFullHelpUrl()
        {
            return HelpLinks.HELP_ADD_SURROGATE_KEY;
        }

        #endregion

        #region Public properties...

        /// <summary>
        /// Gets or sets if we should insert the default name in the new surrogate key name text box or empty string
        /// </summary>
        public bool InsertDefaultName
        {
            get { return m_insertDefaultName; }
            set { m_insertDefaultName = value; }
        }

        /// <summary>
        /// Gets or sets the result from the addin's refactoring
        /// </summary>
        public string RefactorResult
        {
            get { return m_refactorResult; }
            set { m_refactorResult = value; }
        }

        /// <summary>
        /// Gets whether initial conditions are fulfilled
        /// </summary>
        public bool InitialConditionsFulfilled
        {
            get { return m_initialConditionsFulfilled; }
        }

        /// <summary>
        /// Gets or sets initial condition status
        /// </summary>
        public RequirementsStatus InitialConditionStatus
        {
            get { return m_initialConditionStatus; }
            set { m_initialConditionStatus = value; }
        }

        #endregion

        #region Private functions...

        /// <summary>
        /// Method to set buttons state
        /// </summary>
        /// <param name="tag"></param>
        private void SetButtonTags(string tag)
        {
            // The tag carries the current error text for the action buttons. An empty tag means no
            // error, so the provider is cleared as well.
            btnAddNow.Tag = tag;
            btnPreview.Tag = tag;
            btnOpenScript.Tag = tag;

            if (string.IsNullOrEmpty(tag))
            {
                errProvider.Clear();
            }
        }

        /// <summary>
        /// Implements filling controls with generated script
        /// </summary>
        private void FillScriptAndUI()
        {
            usrRefactorPreview.InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType.AddSurrogateKey,
                s_addin);

        }

        /// <summary>
        /// Checks if a column with same name already exists in table and then generates new column name
        /// </summary>
        /// <param name="columnName">Column name to generate new column name from</param>
        /// <returns>New column name</returns>
        private string GenerateNewColumnName(string columnName)
        {
            // Tries the base name first, then appends 1, 2, … up to 98. For example, if "OrdersID"
            // and "OrdersID1" are taken, the result is "OrdersID2". When every candidate up to 97
            // is taken, the loop ends and returns the base name with 98 appended, and that last
            // name is not checked inside the loop.
            int i;
            string finalColumnName = columnName;

            for (i = 1; i < MAX_COLUMN_NAME_GENERATION_TRIES; i++)
            {
                // ColumnExists sets an error on the name box for every name it finds taken. That
                // error stays set after this method returns, even when a later candidate is free.
                if (!ColumnExists(finalColumnName))
                {
                    break;
                }

                // InvariantCulture keeps the numeric suffix free of culture-specific digit
                // formatting.
                finalColumnName = columnName + i.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return finalColumnName;
        }

        /// <summary>
        /// Generates a change script using the refactoring add-in
        /// </summary>
        private bool GenerateChangeScript()
        {
            // The name is trimmed here and in CheckConditions, so surrounding spaces never reach
            // the add-in.
            string surrogateColumnName = edtSurrogateColumnName.Text.Trim();
            m_refactorResult = string.Empty;
            errProvider.Clear();

            List<SqlColumn> selectedColumns = new List<SqlColumn>();
            // A selected key that is not an SqlIndexedConstraint yields no script, and the method
            // returns false without setting an error.
            SqlIndexedConstraint primaryKey = cmbExistingKey.SelectedItem.DataRow as SqlIndexedConstraint;
            if (primaryKey != null)
            {
                // Columns are collected in the key's column order and matched to table columns by
                // exact, case-sensitive name. A key column with no matching table column is
                // silently left out.
                foreach (SqlIndexColumn sqlIndexColumn in primaryKey.Columns)
                {
                    foreach (SqlColumn sqlColumn in m_sqlTable.Columns)
                    {
                        if (sqlColumn.Name == sqlIndexColumn.Name)
                        {
                            selectedColumns.Add(sqlColumn);
                        }
                    }
                }

                try
                {
                    m_refactorResult =
                            s_addin.ProcessAddSurrogateKey(m_sqlTable, selectedColumns, surrogateColumnName);
                }
                catch (Exception ex)
                {
                    string errorMessage;

                    // Parameter errors reported by the add-in are shown at the name box, and the
                    // preview is cleared. Any other failure is only logged. Both paths return
                    // false, so callers treat them the same way.
                    if (Helper.AreInputParameterIncorrect(ex.Message, out errorMessage))
                    {
                        errProvider.SetError(edtSurrogateColumnName, errorMessage);
                        SetButtonTags(errProvider.GetError(edtSurrogateColumnName));

                        usrRefactorPreview.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
                    }
                    else
                    {
                        RefactorLogger.Instance.Exception(ex);
                    }

                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks that all necessary conditions for script generation are met
        /// </summary>
        /// <param name="sender">Control sender</param>
        /// <returns>True if conditions are met otherwise false</returns>
        private bool CheckConditions(Control sender)
        {
            // A null sender means validate everything, which is how every caller here uses it.
            var wrongConditions = false;

            string surrogateColumnName = edtSurrogateColumnName.Text.Trim();
            // Clearing first means only the errors found in this pass remain visible afterwards.
            errProvider.Clear();

            //test textbox for ''
            if (sender == edtSurrogateColumnName || sender == null)
            {
                if (edtSurrogateColumnName.Text.Trim().Length == 0)
                {
                    errProvider.SetError(edtSurrogateColumnName, GuiStrings.GUI_ADD_SURROGATE_KEY_ERR_EMPTY_COLUMN_NAME);
                    wrongConditions = true;
                }
                else
                {
                    wrongConditions = ColumnExists(surrogateColumnName);
                }
            }

            return !wrongConditions;
        }

        /// <summary>
        /// Checks if a column with a column name already exists in the table, 
        /// if it does, errors are set but form is still editable.
        /// </summary>
        /// <param name="surrogateColumnName">Proposed column name</param>
        /// <returns>Returns true if the column name already exists in the table</returns>
        private bool ColumnExists(string surrogateColumnName)
        {
            foreach (SqlColumn sqlColumn in m_sqlColumns)
            {
                // The comparison ignores case, so "OrdersId" clashes with an existing "ORDERSID".
                if (StringUtility.Compare(sqlColumn.Name, surrogateColumnName, true) == 0)
                {
                    // Besides returning true, this leaves the error on the name box, so callers
                    // can read the message back through errProvider.GetError.
                    string columnName = Helper.GetQualifiedName(s_addin.SqlNode.ObjectName, sqlColumn.Name);
                    errProvider.SetError(edtSurrogateColumnName,
                        StringUtility.Format(GuiStrings.GUI_ADD_SURROGATE_KEY_ERR_COLUMN_NAME_EXISTS, columnName));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets graphic images used in the form
        /// </summary>
        private void CreateImages()
        {
            // The disabled rendering is drawn onto the bitmap kept for gray rows. Dispose releases
            // that bitmap.
            m_grayedTableImage = SqlIcons.Column_16;
            using (var graphics = Graphics.FromImage(m_grayedTableImage))
            {
                ControlPaint.DrawImageDisabled(graphics, SqlIcons.Column_16, 0, 0, Color.White);
                graphics.Flush();
            }
        }

        /// <summary>
        /// Determines whether column is in primary key
        /// </summary>
        /// <param name="key">Key to check</param>
        /// <param name="column">Column to check</param>
        /// <returns>True if column belongs to given key, false otherwise</returns>
        private static bool IsColumnInKey(SqlIndexedConstraint key, IColumn column)
        {
            foreach (IColumn sqlIndexColumn in key.Columns)
            {
                if (column.Name == sqlIndexColumn.Name)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the layout
        /// </summary>
        private void SetLayout()
        {
            picbIcon.Image = SqlIcons.Table_32;

            // Rows not in the selected key are drawn in gray text to show they play no part in the
            // key.
            m_rowStyleDisabled = new GridEXFormatStyle {ForeColor = SystemColors.GrayText};

            // The grid's own row style is kept so key columns can be restored to the normal look.
            m_rowStyleNormal = gexSelectColumnsForSurogateKey.RowFormatStyle;
            gexSelectColumnsForSurogateKey.ColumnAutoResize = false;

            lblExistingKey.Text = GuiStrings.GUI_ADD_SURROGATE_EXISTING_KEY;
            lblSelectColumnsForSurogateKey.Text = GuiStrings.GUI_ADD_SURROGATE_KEY_EXISTING_KEY_COLUMNS;
            lblSurrogateColumnName.Text = GuiStrings.GUI_ADD_SURROGATE_COLUMN_NAME;

            usrRefactorPreview.SetDefaultState();
            usrRefactorPreview.TabSignatureVisible = false;
        }

        /// <summary>
        /// On form load inits and sets controls
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void AddSurrogateKeyFormLoad(object sender, EventArgs e)
        {
            // The form icon is shown only when Helper.CallerId is RefactorCallerId.UI.
            ShowIcon = (Helper.CallerId == RefactorCallerId.UI);

            //there must be at least 1 primary key on table, otherwise form is closed
            if (m_primaryKeys.Count == 0)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }

            //set images
            CreateImages();

            //set layout
            SetLayout();

            //set bindings
            cmbExistingKey.DataSource = bsExistingKey;
            // The combo is bound to the binding source before the source gets its list, so the
            // items appear once the list is assigned.
            bsExistingKey.DataSource = m_primaryKeys;
            cmbExistingKey.DisplayMember = "Name";
            if (cmbExistingKey.Items.Count > 0)
                cmbExistingKey.SelectedItem = cmbExistingKey.Items[0];

            foreach (UIComboBoxItem item in cmbExistingKey.Items)
            {
                // Primary keys get the primary key icon. Every other constraint in the list gets
                // the clustered icon.
                if (item.DataRow is SqlPrimaryKey)
                    item.Image = SqlIcons.Primary_key_16;
                else
                    item.Image = SqlIcons.Primary_key_clustered_16;
            }

            gexSelectColumnsForSurogateKey.DataSource = bsSurrogateColumns;
            bsSurrogateColumns.DataSource = m_sqlColumns;

            lblCurrentNameValue.Text = Helper.GetQualifiedName(m_sqlTable.Owner, m_sqlTable.Name);

            // Assigning Text raises TextChanged, which runs CheckConditions again. That replaces
            // any stale errors left by the candidate search with the result for the final name.
            if (m_insertDefaultName)
            {
                //initial column name
                string columnName = m_sqlTable.Name.Trim() + ID_SUFIX;
                edtSurrogateColumnName.Text = GenerateNewColumnName(columnName.Trim());
            }

            // This reflects the error state for the initial name in the button tags.
            SetButtonTags(errProvider.GetError(edtSurrogateColumnName));
        }

        /// <summary>
        /// Checks and generates change script and executes it.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void BtnAddNowClick(object sender, EventArgs e)
        {
            if (!AddinMessage.Instance.IsBtnActionAllowed(btnAddNow))
                return;

            if (CheckConditions(null) && GenerateChangeScript())
            {
                try
                {
                    FillScriptAndUI();

                    Cursor.Current = Cursors.WaitCursor;

                    // The script runs against the add-in's current session. On success,
                    // DialogResult is set to None before Close.
                    if (Helper.ExecuteSqlQuery(this, s_addin.Session.ServerName, s_addin.Session.DatabaseName,
                        s_addin.Session.Login,
                        s_addin.Session.Password, m_refactorResult, Icon,
                        GuiStrings.DBERRORS_SCRIPT_EXEC_RESULTS_TITLE, this))
                    {
                        Cursor.Current = Cursors.Default;

                        DialogResult = DialogResult.None;
                        Close();
                    }
                }
                catch (Exception ex)
                {
                    Cursor.Current = Cursors.Default;
                    RefactorLogger.Instance.Info(GuiStrings.addSurrogateKeyGeneralError);
                    RefactorLogger.Instance.Exception(ex);

                    // When Helper.CallerId is RefactorCallerId.UI, the failure is only logged. Otherwise it is
                    // rethrown to the caller.
                    if (Helper.CallerId == RefactorCallerId.UI)
                        return;
                    throw;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }

            edtSurrogateColumnName.SelectAll();
            edtSurrogateColumnName.Focus();
        }

        /// <summary>
        /// Loads a row
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void GexSelectColumnsForSurogateKeyLoadingRow(object sender, RowLoadEventArgs e)
        {
            // Rows are styled only while a key is selected. Key columns get the combined column
            // and key icon, and the rest get the grayed icon.
            if (cmbExistingKey.SelectedItem != null)
            {
                SqlColumn column = e.Row.DataRow as SqlColumn;
                if (IsColumnInKey(cmbExistingKey.SelectedItem.DataRow as SqlIndexedConstraint, column))
                {
                    e.Row.RowStyle = m_rowStyleNormal;
                    e.Row.Cells[0].Image = ImageCombiner.Combine(SqlIcons.Column_16, SqlIcons.Primary_key_16);
                }
                else
                {
                    e.Row.RowStyle = m_rowStyleDisabled;
                    e.Row.Cells[0].Image = m_grayedTableImage;
                }
            }
        }

        /// <summary>
        /// Formats row in gridview
        /// </summary>
        /// <param name="sender">Grid object</param>
        /// <param name="e">Event arguments</param>
        private void GexSelectColumnsForSurogateKeyFormattingRow(object sender, RowLoadEventArgs e)
        {
            // This repeats the LoadingRow styling, so rows keep their look when the grid formats
            // them again.
            if (cmbExistingKey.SelectedItem != null)
            {
                SqlColumn column = e.Row.DataRow as SqlColumn;
                if (IsColumnInKey(cmbExistingKey.SelectedItem.DataRow as SqlIndexedConstraint, column))
                {
                    e.Row.RowStyle = m_rowStyleNormal;
                    e.Row.Cells[0].Image = ImageCombiner.Combine(SqlIcons.Column_16, SqlIcons.Primary_key_16);
                }
                else
                {
                    e.Row.RowStyle = m_rowStyleDisabled;
                    e.Row.Cells[0].Image = m_grayedTableImage;
                }
            }

            // The first column is fixed at 16 pixels to fit the icon, because ColumnAutoResize is
            // switched off in SetLayout.
            e.Row.Cells[0].Column.Width = 16;
        }

        /// <summary>
        /// Changes some of the controls based on the chosen primary key
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void CmbExistingKeySelectedIndexChanged(object sender, EventArgs e)
        {
            // Any existing preview belongs to the previous key, so it is cleared before the grid
            // is refetched.
            usrRefactorPreview.InitRefactorPreviewWarningsSequencesDependenciesControl(null);

            SqlIndexedConstraint selectedPk = cmbExistingKey.SelectedItem.DataRow as SqlIndexedConstraint;
            if (selectedPk != null)
            {
                // Reassigning the same list and refetching makes the grid reload its rows, so key
                // membership is styled again.
                bsSurrogateColumns.DataSource = m_sqlColumns;
                gexSelectColumnsForSurogateKey.Refetch();
            }
            else
            {
                gexSelectColumnsForSurogateKey.SelectedItems.Clear();
            }

            CheckConditions(null);

            SetButtonTags(errProvider.GetError(edtSurrogateColumnName));
        }

        /// <summary>
        /// Rechecks conditions if column name has changed
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void EdtSurrogateColumnNameTextChanged(object sender, EventArgs e)
        {
            // Editing the name makes the shown script stale, so the preview is cleared and the
            // name is checked again.
            usrRefactorPreview.InitRefactorPreviewWarningsSequencesDependenciesControl(null);

            CheckConditions(null);

            SetButtonTags(errProvider.GetError(edtSurrogateColumnName));
        }

        /// <summary>
        /// Occurs as the form is closing.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void AddSurrogateKeyFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // The scripter connection is freed whenever the dialog closes, whatever the
            // DialogResult.
            s_addin.FreeScripterConnection();
        }

        /// <summary>
        /// Opens script in new window.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void BtnOpenScriptClick(object sender, EventArgs e)
        {
            try
            {
                if (!AddinMessage.Instance.IsBtnActionAllowed(btnOpenScript))
                    return;

                if (CheckConditions(null) && GenerateChangeScript())
                {
                    FillScriptAndUI();

                    // The caller receives the preview's result only when the summary is included.
                    // Otherwise RefactorResult keeps the raw script from GenerateChangeScript.
                    if (usrRefactorPreview.IncludeSummary)
                        RefactorResult = usrRefactorPreview.RefactorResult;

                    // OK tells the caller that RefactorResult holds a script to open.
                    DialogResult = DialogResult.OK;
                    Close();
                }

                edtSurrogateColumnName.SelectAll();
                edtSurrogateColumnName.Focus();
            }
            catch (Exception ex)
            {
                RefactorLogger.Instance.Info(GuiStrings.addSurrogateKeyGeneralError);
                RefactorLogger.Instance.Exception(ex);

                // When Helper.CallerId is RefactorCallerId.UI, the dialog is marked cancelled and stays open.
                // Otherwise the exception propagates.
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
        /// Checks and generates change script and for preview.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (!AddinMessage.Instance.IsBtnActionAllowed(btnPreview))
                return;

            // Preview leaves the dialog open. On failure, the preview is cleared and focus returns
            // to the name box for correction.
            if (CheckConditions(null) && GenerateChangeScript())
            {
                FillScriptAndUI();

                SetButtonTags(errProvider.GetError(edtSurrogateColumnName));
            }
            else
            {
                usrRefactorPreview.InitRefactorPreviewWarningsSequencesDependenciesControl(null);

                SetButtonTags(errProvider.GetError(edtSurrogateColumnName));

                edtSurrogateColumnName.SelectAll();
                edtSurrogateColumnName.Focus();
            }
        }

        #endregion

    }
}
