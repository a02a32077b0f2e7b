/*
 * Shows a dialog for renaming a database object, a column or a parameter, and asks the shared
 * add-in wrapper to build the rename script. The constructor picks the target kind from its
 * arguments and from the add-in's current node. Load then sets the captions and icon for that
 * kind. Every name or schema edit re-validates the input and resets the preview. Both Preview and
 * "Create script..." go through CheckconditionAndPrepareScriptEditName, which calls
 * GenerateChangeScript and refreshes the preview; the create path also copies the result and
 * closes with OK. Errors are shown in errorTip1 and written into the three buttons' Tag
 * properties, and the add-in's scripter connection is freed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.TextEditController;
using Extract = SelsaRen.Common.Refactoring.Types.Extract;
using Image = System.Drawing.Image;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.SQL;
using DevExpress.XtraTreeList.Nodes;
using SelsaRen.Refactor.Managers;
using SelsaRen.Common.UI;
using SelsaRen.Common.MergeDiff;
using SelsaRen.Refactor.Controls;
using SelsaRen.Refactor.Controls.Refactor;
using SqlDependancy = SelsaRen.Common.Refactoring.Types.SqlDependancy;
using SelsaRen.Activation;
using Connection = SelsaRen.Common.Scripting.Connection;
using ExecutionMode = SelsaRen.Common.Refactoring.Types.ExecutionMode;

// ReSharper disable once CheckNamespace
namespace SelsaRen.Refactor.Forms.Refactor
{
    using Parameter = SelsaRen.Common.Refactoring.Types.Parameter;
    /// <summary>   
    /// Form for smart renaming objects. 
    /// </summary>   
    public class SafeRenameFormDX : DevExpress.XtraEditors.XtraForm
    {
        #region Fields
        /// <summary>
        /// Static, so each new form replaces it for every instance. The methods read the node being
        /// renamed from its SqlNode, not from the constructor arguments.
        /// </summary>
        private static AddinWrapper s_addin;
        /// <summary>
        /// Non-null only when a column argument was given and the add-in resolved the column. It
        /// selects the column branch in SetLayout and GenerateChangeScript.
        /// </summary>
        private readonly SqlColumn m_columnToChange;
        /// <summary>
        /// Assigned only in the parameter branch of the constructor, so it stays false for objects
        /// and columns. Name comparisons use it as their ignore-case flag.
        /// </summary>
        private readonly bool m_ignoreCase;
        /// <summary>
        /// Non-null only for object renames. It is the only case where the schema combo is filled
        /// and kept visible.
        /// </summary>
        private readonly SqlObject m_objectToChange;
        /// <summary>
        /// Resolved from the add-in's current node, not taken from the constructor argument, which
        /// only acts as a flag.
        /// </summary>
        private readonly SqlParameter m_parameterToChange;
        /// <summary>
        /// Owner of the column or parameter being renamed, and null for object renames. SetLayout
        /// uses it for the icon choice and the "in"/"on" caption.
        /// </summary>
        private readonly SqlObject m_parentObject;
        /// <summary>
        /// Name most recently handed to script generation. It starts as the node's current name and
        /// is reset to empty when generation reports an expected failure.
        /// </summary>
        private string m_objectNewName;
        /// <summary>
        /// Schema handed to ProcessSmartObjectRename. It starts as the node's schema and is cleared
        /// together with m_objectNewName on failure.
        /// </summary>
        private string m_objectNewSchema;
        /// <summary>
        /// Filled only for object renames; each entry becomes an item in cmbSchemas.
        /// </summary>
        private List<string> m_schemas;
        #endregion Fields

        #region Designer fields
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblDataTable;
        private DevExpress.XtraLayout.LayoutControl SafeRenameFormDX1layoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.TextEdit edtNewName;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSchemas;
        private DevExpress.XtraEditors.LabelControl lblCurrentNameValue;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOpenScript;
        private DevExpress.XtraEditors.SimpleButton btnPreview;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.Utils.ToolTipController toolTip1;
        private RefactorPreviewWarningsSequencesDependenciesControl refPreviewSummaryControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.SimpleButton btnRenameNow;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private InfoTip errorTip1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LabelControl lblParentObjectValue;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        #endregion Designer fields

        #region Properties
        /// <summary>
        /// The constructor sets this to ObjectNotFound or NonSupportedObjectType when the parameter
        /// or column cannot be resolved. In that case it returns early, before the name box is
        /// filled.
        /// </summary>
        public RequirementsStatus InitialConditionStatus { get; set; }
        /// <summary>
        /// True when none of the three targets resolved, for example after the constructor returned
        /// early because a column or parameter lookup came back null.
        /// </summary>
        public bool NullObjects => m_objectToChange == null && m_columnToChange == null
                                                            && m_parameterToChange == null;

        /// <summary>
        /// Cleared at the start of GenerateChangeScript and filled from the add-in after a
        /// successful rename call. The create path overwrites it with the preview control's result
        /// when that control's IncludeSummary is on.
        /// </summary>
        public string RefactorResult { get; set; }
        #endregion

        #region Constructor
        /// <summary>   
        /// Initializes a new instance of the SmartRenameForm class.
        ///
        /// SmartRenameForm constructor. 
        /// </summary>
        public SafeRenameFormDX(AddinWrapper addin, SqlObject obj, SqlColumn column, SqlParameter parameter,
                                Icon icon = null)
        {
            // The designer controls must exist before the schema combo, the name box and the
            // preview control are touched below.
            InitializeComponent();

            if (icon != null)
            {
                Icon = icon;
            }
            else
            {
                Icon = Resources.Refactor;
            }

            // Stored before any lookup, because every branch below goes through s_addin.
            s_addin = addin;

            // The assignment inside the test both fills the readonly field and decides whether
            // this is an object rename.
            if ((m_objectToChange = obj) != null)
            {
                // The combo ends up selecting the node's current schema. So an untouched dialog
                // compares equal to the original schema in the validation checks.
                m_schemas = s_addin.GetSchemas(s_addin.Session, RefactoringType.SmartObjectRename);
                foreach (var value in m_schemas)
                {
                    cmbSchemas.Properties.Items.Add(value);
                }
                cmbSchemas.SelectedItem = s_addin.SqlNode.SchemaName;

                m_objectNewSchema = s_addin.SqlNode.SchemaName;
                m_parentObject = null;
            }
            // The parameter and column branches hide the schema combo, because only the name can
            // change for these targets.
            if (parameter != null)
            {
                cmbSchemas.Visible = false;

                m_parameterToChange = s_addin.ExtractSqlParameterByName(RefactoringType.SmartParameterRename,
                                                                        s_addin.SqlNode, false);

                // Returning here skips filling the name box and selecting the preview page,
                // leaving only the status set.
                if (m_parameterToChange == null)
                {
                    InitialConditionStatus = RequirementsStatus.ObjectNotFound;

                    return;
                }

                m_parentObject = (SqlObject)m_parameterToChange.Parent;
                // Case sensitivity is queried only here, so only parameter comparisons can ignore
                // case.
                m_ignoreCase = s_addin.IsDatabaseCaseInsensitive(RefactoringType.SmartParameterRename, s_addin.Session);
            }
            if (column != null)
            {
                cmbSchemas.Visible = false;

                m_columnToChange = s_addin.ExtractSqlColumnByName(RefactoringType.SmartColumnRename, s_addin.SqlNode,
                                                                  false);

                // An unresolved column is reported as an unsupported type, not as not found.
                if (m_columnToChange == null)
                {
                    InitialConditionStatus = RequirementsStatus.NonSupportedObjectType;

                    return;
                }

                m_parentObject = (SqlObject)m_columnToChange.Parent;
            }

            // The box and m_objectNewName both start at the current name. Until the user edits it,
            // the column/parameter shortcut in CheckconditionAndPrepareScriptEditName sees no
            // change.
            edtNewName.Text = addin.SqlNode.ObjectName;
            m_objectNewName = addin.SqlNode.ObjectName;
            refPreviewSummaryControl.SetSelectedPage(1);
        }
        #endregion Constructor

        #region CreateFormBorderPainter
        /// <summary>   
        /// Forms border painter
        /// </summary>
        /// <returns></returns>
        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            // Replaces the skin's default border painter with one built from this form and its
            // LookAndFeel.
            return new FormPainterIconHelper(this, LookAndFeel);
        }
        #endregion CreateFormBorderPainter

        /// <summary>
        /// Opens the help page through the shell's default handler when the caption help button is
        /// clicked.
        /// </summary>
        private void SafeRenameFormDX1_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            var value = "https://help.example/how-to-rename-database-objects-safely-part-1/";
            Process.Start(value);
        }

        #region ProcessCmdKey
        /// <summary>   
        /// Processes the command key.
        ///
        /// Processes the command key. 
        /// </summary>
        /// <param name="msg">    The msg.</param>
        /// <param name="keyData">The key data.</param>
        /// <returns> The result of the operation.</returns>   
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape cancels and closes from any focused control. Returning true stops the key
            // from being processed further.
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion ProcessCmdKey

        #region SetLayout
        /// <summary>   
        /// Sets the layout.
        ///
        /// Return-type:    void 
        /// </summary>   
        private void SetLayout()
        {
            toolTip1.SetToolTip(btnPreview, GuiStrings.GUI_SMART_RENAME_GENERATE_PREVIEW_TOOLTIP);
            edtNewName.SelectAll();
            lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.Table);
            // The label, parent caption and title are reset to defaults first. An object class
            // outside the four cases below keeps the plain "Safe rename" title and the table icon.
            lblCurrentNameValue.Text = string.Empty;
            layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lblParentObjectValue.Text = string.Empty;

            Text = "Safe rename";
            if (m_objectToChange != null)
            {
                // Each supported class sets its own icon, a label qualified as owner and name, and
                // a title suffix. Only Table also resizes the icon label and its layout item to
                // 32x32.
                switch (m_objectToChange.ObjectClass)
                {
                    case SqlObjClass.Function:
                        lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.UserDefinedFunction);
                        lblCurrentNameValue.Text = Helper.GetQualifiedName(m_objectToChange.Owner, m_objectToChange.Name);
                        Text = "Safe rename (function)";
                        break;
                    case SqlObjClass.Procedure:
                        lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.StoredProcedure);
                        lblCurrentNameValue.Text = Helper.GetQualifiedName(m_objectToChange.Owner, m_objectToChange.Name);
                        Text = "Safe rename (procedure)";
                        break;
                    case SqlObjClass.Table:
                        lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.Table);
                        lblCurrentNameValue.Text = Helper.GetQualifiedName(m_objectToChange.Owner, m_objectToChange.Name);
                        lblDataTable.Size = layoutControlItem1.Size = new Size(32, 32);
                        Text = "Safe rename (table)";
                        break;
                    case SqlObjClass.View:
                        lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.ViewIcon);
                        lblCurrentNameValue.Text = Helper.GetQualifiedName(m_objectToChange.Owner, m_objectToChange.Name);
                        Text = "Safe rename (view)";
                        break;
                }
            }

            // Both the Table and View parents get the same column icon and a 23x32 size. For any
            // other parent class the table icon set above remains.
            if (m_columnToChange != null)
            {
                if (StringUtility.Compare(m_parentObject.ObjectClassName, "Table", true) == 0)
                {
                    lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.Column);
                    lblDataTable.Size = layoutControlItem1.Size = new Size(23, 32);
                }
                else if (StringUtility.Compare(m_parentObject.ObjectClassName, "View", true) == 0)
                {
                    lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.Column);
                    lblDataTable.Size = layoutControlItem1.Size = new Size(23, 32);
                }
                // The current-name label is qualified with the literal "dbo", not with the
                // parent's owner. The parent row is shown while the schema row and its spacer are
                // hidden.
                lblCurrentNameValue.Text = Helper.GetQualifiedName("dbo", m_columnToChange.Name);
                layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                // Produces text such as "in <qualified parent name> table", lower-casing the
                // parent's class name.
                lblParentObjectValue.Text = StringUtility.Format("in {0} {1}",
                                                                 Helper.GetQualifiedName(m_parentObject.Owner,
                                                                                         m_parentObject.Name),
                                                                 StringUtility.ToLower(m_parentObject.ObjectClassName));

                Text = "Safe rename (column)";
            }

            if (m_parameterToChange != null)
            {
                // Procedure parents get a bullet icon, while Function and Aggregate parents get
                // the parameter icon. The caption uses "on" instead of the column branch's "in".
                if (StringUtility.Compare(m_parentObject.ObjectClassName, "Procedure", true) == 0)
                {
                    lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.BulletWithArrow);
                }
                else if (StringUtility.Compare(m_parentObject.ObjectClassName, "Function", true) == 0
                         || StringUtility.Compare(m_parentObject.ObjectClassName, "Aggregate", true) == 0)
                {
                    lblDataTable.Appearance.Image = IconsExtensions.Large(Icons.Parameter);
                }
                lblCurrentNameValue.Text = Helper.GetQualifiedName("dbo", m_parameterToChange.Name);
                layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                emptySpaceItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lblParentObjectValue.Text = StringUtility.Format("on {0} {1}",
                                                                 Helper.GetQualifiedName(m_parentObject.Owner,
                                                                                         m_parentObject.Name),
                                                                 StringUtility.ToLower(m_parentObject.ObjectClassName));

                Text = "Safe rename (parameter)";
            }
        }
        #endregion SetLayout

        #region btnOpenScript_Click
        /// <summary>   
        /// Event queue for all listeners interested in Click events.
        ///
        /// Handles click events of the OpenScript button
        /// </summary>
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Event information.</param>
        private void btnOpenScript_Click(object sender, EventArgs e)
        {
            try
            {
                // The gate is checked against btnOpenScript even when the click comes from
                // btnRenameNow, which the designer wires to this same handler.
                if (AddinMessage.IsBtnActionAllowed(btnOpenScript) == false)
                {
                    return;
                }

                // Refactor now
                if (CheckconditionAndPrepareScriptEditName(false))
                {
                    // With the summary checkbox on, the preview control's result replaces the one
                    // GenerateChangeScript stored from the add-in.
                    if (refPreviewSummaryControl.IncludeSummary == true)
                    {
                        RefactorResult = refPreviewSummaryControl.RefactorResult;
                    }
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    // A false result means the error tip is already showing, so the dialog stays
                    // open for another attempt.
                    return;
                }
            }
            catch (Exception ex)
            {
                var description = ex.Message;
                RefactorLogger.Instance.Info(GuiStrings.smartRenameErrorGeneral, ex);
                RefactorLogger.Instance.Exception(ex);
                // The exception is recognised only by its message text. In this case the dialog
                // stays open with the invalid-name tip, and buttons are tagged with it.
                if (description.Contains("the new name is a system variable name"))
                {
                    edtNewName.Focus();
                    errorTip1.SetTooltip(null, GuiStrings.smartRenameParameterNameInvalidWithSpaces);
                    errorTip1.Visibility = true;
                    SetButtonTags(GuiStrings.smartRenameParameterNameInvalidWithSpaces);
                    return;
                }
                else
                {
                    // With CallerId RefactorCallerId.UI unexpected errors just cancel the dialog. Otherwise they
                    // propagate to the caller.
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

            // Reached after a successful run (OK) or after the UI caller's cancel path; a rethrow
            // skips it.
            Close();
        }
        #endregion btnOpenScript_Click

        #region btnPreview_Click
        /// <summary>   
        /// Event queue for all listeners interested in Click events.
        ///
        /// Handles click events of the Preview button
        /// </summary>
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Event information.</param>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            // The gate sits outside the try, so any exception it throws is not handled by the
            // catch below.
            if (AddinMessage.IsBtnActionAllowed(btnPreview) == false)
            {
                return;
            }

            try
            {
                // The result is ignored, because every failure path has already updated errorTip1
                // or rethrown.
                CheckconditionAndPrepareScriptEditName(true);
            }
            catch (Exception ex)
            {
                var description = ex.Message;
                RefactorLogger.Instance.Info(GuiStrings.smartRenameErrorGeneral, ex.Message);
                RefactorLogger.Instance.Exception(ex);
                if (description.Contains("the new name is a system variable name"))
                {
                    edtNewName.Focus();
                    errorTip1.SetTooltip(null, GuiStrings.smartRenameParameterNameInvalidWithSpaces);
                    errorTip1.Visibility = true;
                    SetButtonTags(GuiStrings.smartRenameParameterNameInvalidWithSpaces);
                }
                else if (description.Contains("already exists"))
                {
                    edtNewName.Focus();
                    errorTip1.SetTooltip(null, description);
                    errorTip1.Visibility = true;
                    SetButtonTags(description);
                }
                else
                {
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
        }
        #endregion btnPreview_Click

        #region btnPreviewClick
        /// <summary>
        /// Same error handling as btnPreview_Click but without the button-action gate.
        /// </summary>
        private void btnPreviewClick(object sender, EventArgs e)
        {
            try
            {
                CheckconditionAndPrepareScriptEditName(true);
            }
            catch (Exception ex)
            {
                var description = ex.Message;
                RefactorLogger.Instance.Info(GuiStrings.smartRenameErrorGeneral, ex.Message);
                RefactorLogger.Instance.Exception(ex);
                if (description.Contains("the new name is a system variable name"))
                {
                    edtNewName.Focus();
                    errorTip1.SetTooltip(null, GuiStrings.smartRenameParameterNameInvalidWithSpaces);
                    errorTip1.Visibility = true;
                    SetButtonTags(GuiStrings.smartRenameParameterNameInvalidWithSpaces);
                }
                else if (description.Contains("already exists"))
                {
                    edtNewName.Focus();
                    errorTip1.SetTooltip(null, description);
                    errorTip1.Visibility = true;
                    SetButtonTags(description);
                }
                else
                {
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
        }
        #endregion

        #region CheckconditionAndPrepareScriptEditName
        /// <summary>   
        /// Checkconditions the and prepare script edit name.
        ///
        /// CheckconditionAndPrepareScriptEditName 
        /// </summary>
        /// <param name="updateUI">If True then update user interface</param>
        /// <returns> True if Script was generated for renaming otherwise return False</returns>   
        private bool CheckconditionAndPrepareScriptEditName(bool updateUI)
        {
            // A null, empty or whitespace-only name stops here, before telemetry, with the tip
            // shown. Unlike the validator, it leaves the button tags unchanged.
            if (edtNewName.Text == null || edtNewName.Text.Trim().Length == 0)
            {
                errorTip1.SetTooltip(null, GuiStrings.smartRenameEmptyName);
                errorTip1.Visibility = true;
                edtNewName.Focus();
                return false;
            }

            // Records the node type once for each attempt that passes the empty-name check.
            var tracking = new Dictionary<string, string>();
            tracking.Add("ObjectType", s_addin.SqlNode.Type);
            Telemetry.Instance.FeatureClick("Refactors", "Safe rename", tracking);

            // Trimmed copies are used only for comparison; the untrimmed text is what gets stored
            // below.
            var newName = edtNewName.Text.Trim();
            var newSchemaName = cmbSchemas.Text.Trim();
            // For columns and parameters, a name equal to the one last sent to generation skips
            // regeneration and only reloads the preview. Example: previewing "@Id2" twice
            // generates once, then the second click just refreshes.
            if (StringUtility.Compare(s_addin.SqlNode.Type, "Column", true) == 0
                || StringUtility.Compare(s_addin.SqlNode.Type, "Parameter", true) == 0
                || StringUtility.Compare(s_addin.SqlNode.Type, "Param") == 0)
            {
                if (StringUtility.Compare(newName, m_objectNewName, m_ignoreCase) == 0)
                {
                    FillScriptAndUI(updateUI);
                    return true;
                }
            }

            // A name and schema that match the node exactly, case included, return true with no
            // script generated. btnOpenScript_Click then still sets OK and closes.
            if (StringUtility.Compare(newName, s_addin.SqlNode.ObjectName, false) == 0
                && StringUtility.Compare(newSchemaName, s_addin.SqlNode.SchemaName, false) == 0)
            {
                return true;
            }

            // GenerateChangeScript reads these fields, so they must be set before it runs.
            m_objectNewName = edtNewName.Text;
            m_objectNewSchema = cmbSchemas.Text;
            try
            {
                var result = GenerateChangeScript();

                // False means GenerateChangeScript already showed the error. Clearing the fields
                // stops the column/parameter shortcut above from treating the same text as done.
                // For example, retrying a rejected "X" regenerates instead of just refreshing.
                if (result == false)
                {
                    m_objectNewName = string.Empty;
                    m_objectNewSchema = string.Empty;
                    return false;
                }

                FillScriptAndUI(updateUI);
            }
            catch (Exception ex)
            {
                // Logs the failure, then rethrows so the click handler can pick between an inline
                // tip, cancel, or propagation.
                RefactorLogger.Instance.Info(GuiStrings.smartRenameErrorGeneral, ex.Message);
                RefactorLogger.Instance.Exception(ex);
                throw;
            }

            return true;
        }
        #endregion CheckconditionAndPrepareScriptEditName

        #region CheckConditionForErrorProvider
        /// <summary>   
        /// Checks the condition for error provider.
        ///
        /// Return-type:    void 
        /// </summary>   
        private void CheckConditionForErrorProvider()
        {
            var newName = edtNewName.Text.Trim();
            var newSchemaName = cmbSchemas.Text.Trim();

            // Object renames must change the name or the schema. For objects m_ignoreCase is
            // false, so "orders" counts as a change from "Orders". Leaving dbo and Orders
            // untouched shows the error with "[dbo].[Orders]".
            if (StringUtility.Compare(newName, s_addin.SqlNode.ObjectName, m_ignoreCase) == 0
                && StringUtility.Compare(newSchemaName, s_addin.SqlNode.SchemaName, m_ignoreCase) == 0
                && (StringUtility.Compare(s_addin.SqlNode.Type, "Column") != 0
                    && StringUtility.Compare(s_addin.SqlNode.Type, "Parameter") != 0
                    && StringUtility.Compare(s_addin.SqlNode.Type, "Param") != 0))
            {
                edtNewName.Focus();
                errorTip1.SetTooltip(null,
                                     StringUtility.Format(GuiStrings.smartRenameErrorNameOrSchemaShouldBeChanged,
                                                          StringUtility.Format("[{0}].[{1}]", newSchemaName,
                                                                               newName)));
                errorTip1.Visibility = true;
                SetButtonTags(
                    StringUtility.Format(GuiStrings.smartRenameErrorNameOrSchemaShouldBeChanged,
                                         StringUtility.Format("[{0}].[{1}]", newSchemaName, newName)));
                return;
            }

            // Columns and parameters only need a changed name, since their schema combo is hidden.
            if (StringUtility.Compare(newName, s_addin.SqlNode.ObjectName, m_ignoreCase) == 0
                && (StringUtility.Compare(s_addin.SqlNode.Type, "Column") == 0
                    || StringUtility.Compare(s_addin.SqlNode.Type, "Parameter") == 0
                    || StringUtility.Compare(s_addin.SqlNode.Type, "Param") == 0))
            {
                edtNewName.Focus();
                errorTip1.SetTooltip(null,
                                     StringUtility.Format(GuiStrings.smartRenameErrorNameShouldBeChanged,
                                                          StringUtility.Format("[{0}]", newName)));
                errorTip1.Visibility = true;
                SetButtonTags(StringUtility.Format(GuiStrings.smartRenameErrorNameShouldBeChanged,
                                                   StringUtility.Format("[{0}]", newName)));
                return;
            }

            // Checked after the unchanged-name rules, so an empty box is reported only when it
            // differs from the current name.
            if (newName.Trim().Length == 0)
            {
                edtNewName.Focus();
                errorTip1.SetTooltip(null, GuiStrings.smartRenameEmptyName);
                errorTip1.Visibility = true;
                SetButtonTags(GuiStrings.smartRenameEmptyName);
                return;
            }

            // Every check passed, so the tip is hidden and the button tags are cleared.
            errorTip1.SetTooltip(null, null);
            errorTip1.Visibility = false;
            SetButtonTags(null);
        }
        #endregion CheckConditionForErrorProvider

        #region cmbSchemas_SelectedIndexChanged
        /// <summary>   
        /// Event queue for all listeners interested in SelectedIndexChanged events.
        ///
        /// Handles the current schema combo selected index change
        /// </summary>
        /// <param name="sender"> The sender.</param>
        /// <param name="e">      Event information.</param>   
        private void cmbSchemas_SelectedIndexChanged(object sender, EventArgs e)
        {
            CheckConditionForErrorProvider();
            // Resets the preview with null so a script built for the earlier schema is not left on
            // screen.
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }
        #endregion cmbSchemas_SelectedIndexChanged

        #region edtNewName_Leave
        /// <summary>   
        /// Leave event for new name text
        ///
        /// Return-type:    void 
        /// </summary>
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Event information.</param>   
        private void edtNewName_Leave(object sender, EventArgs e)
        {
            // Continues only when the node type compares equal to "Parameter". Every other type,
            // including "Param", returns here untouched.
            if (StringUtility.Compare(s_addin.SqlNode.Type, "Parameter") != 0
                || StringUtility.Compare(s_addin.SqlNode.Type, "Param") == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(edtNewName.Text))
            {
                return;
            }
            // Names of one character or less after trimming are left alone.
            if (edtNewName.Text.Trim().Length <= 1)
            {
                return;
            }
            // Example: "Id2" becomes "@Id2", and " Id" becomes "@ Id" because the prefix goes
            // before the untrimmed text. Setting Text runs the TextChanged validation again.
            if (edtNewName.Text.Trim()[0] != '@')
            {
                edtNewName.Text = "@" + edtNewName.Text;
            }
        }
        #endregion edtNewName_Leave

        #region edtNewName_TextChanged
        /// <summary>   
        /// Event queue for all listeners interested in TextChanged events.
        ///
        /// Handles changes of the new name text
        /// </summary>
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Event information.</param>   
        private void edtNewName_TextChanged(object sender, EventArgs e)
        {
            // Every keystroke re-validates and resets the preview, so the previous script
            // disappears as soon as the name changes.
            CheckConditionForErrorProvider();
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
        }
        #endregion edtNewName_TextChanged

        #region FillScriptAndUI
        /// <summary>   
        /// Fill the script and UI
        ///
        /// Return-type:    void 
        /// </summary>   
        // ReSharper disable once SuggestBaseTypeForParameter
        private void FillScriptAndUI(bool updateUI)
        {
            // Loads the preview from the add-in state left by the latest rename call, with the
            // object-rename type for all three targets.
            refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType.SmartObjectRename, s_addin);
        }
        #endregion FillScriptAndUI

        #region GenerateChangeScript
        /// <summary>
        /// Calls the add-in rename for whichever target field is set, and returns true when that
        /// call succeeds. It returns false after showing an expected error, for example a duplicate
        /// name or an input the helper recognises. Any other exception is rethrown to the caller.
        /// </summary>
        private bool GenerateChangeScript()
        {
            try
            {
                // Cleared first so a failed run does not leave a result from an earlier preview.
                RefactorResult = null;

                if (m_objectToChange != null)
                {
                    try
                    {
                      s_addin.ProcessSmartObjectRename(m_objectToChange, m_objectNewSchema, m_objectNewName);
                      RefactorResult = s_addin.RefactorResult;
                    }      
                    catch (System.Exception ex)
                    {
                        // Input-parameter errors are not logged here; they fall through to the
                        // rethrow below and are turned into a tip by the outer catch.
                        if (!Helper.AreInputParameterIncorrect(ex.Message))
                        {
                            RefactorLogger.Instance.Info(StringUtility.Format("Error SmartRenaming {0} {1} into [{2}].[{3}];",
                                                                   s_addin.SqlNode.Type,
                                                                   m_objectToChange.QualifiedName,
                                                                   m_objectNewSchema, m_objectNewName));
                            RefactorLogger.Instance.Exception(ex);
                        }

                        edtNewName.Focus();

                        if (ex.Message.Contains("Object with name") && ex.Message.Contains("already exists"))
                        {
                            edtNewName.Focus();
                            // Example: schema "Sales" and name "Orders" give "[Sales].[Orders]".
                            // With an empty schema the result is just "[Orders]".
                            var qualifiedName = string.IsNullOrEmpty(m_objectNewSchema)
                                                    ? StringUtility.Format("[{0}]", m_objectNewName)
                                                    : StringUtility.Format("[{0}].[{1}]", m_objectNewSchema,
                                                                           m_objectNewName);
                            errorTip1.SetTooltip(null,
                                                 StringUtility.Format(
                                                     GuiStrings.smartRenameSchemaNameAlreadyExists,
                                                     qualifiedName));
                            errorTip1.Visibility = true;
                            edtNewName.Focus();
                            SetButtonTags(StringUtility.Format(GuiStrings.smartRenameSchemaNameAlreadyExists,
                                                               qualifiedName));
                            return false;
                        }

                        // Rethrown so the outer catch can still turn an input-parameter error into
                        // a tip.
                        throw;
                    }
                }

                // Prepare SQL for the column object
                if (m_columnToChange != null)
                {
                    try
                    {
                        s_addin.ProcessSmartColumnRename(m_columnToChange, m_objectNewName);
                        RefactorResult = s_addin.RefactorResult;
                    }
                    catch (Exception ex)
                    {
                        // Input-parameter errors are logged only as a warning, using the
                        // file-table text.
                        if (Helper.AreInputParameterIncorrect(ex.Message))
                        {
                            RefactorLogger.Instance.Warning(GuiStrings.smartRenameCannotRenameColumnFileTable);
                        }
                        else
                        {
                            RefactorLogger.Instance.Info(StringUtility.Format("Error SmartRenaming column {0} into {1};",
                                                                   m_columnToChange.QualifiedName,
                                                                   m_objectNewName));
                            RefactorLogger.Instance.Exception(ex);
                        }
                        edtNewName.Focus();
                        // The waiting tag and the preview reset happen before the specific cases,
                        // so the duplicate-column return below keeps this tag, not its own
                        // message.
                        SetButtonTags("Please wait for scripts for generate.");
                        refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
                        if (ex.Message.Contains("Column with name") && ex.Message.Contains("already exists"))
                        {
                            var message = StringUtility.Format(
                                GuiStrings.smartRenameColumnParameterAlreadyExists, "Column");
                            errorTip1.SetTooltip(null, message);
                            errorTip1.Visibility = true;
                            return false;
                        }
                        // File tables get a modal warning instead of the inline tip.
                        if (ex.Message.Contains("file table cannot be renamed"))
                        {
                            MetroMessage.Warning(this, GuiStrings.smartRenameCannotRenameColumnFileTable,
                                                 MessageBoxButtons.OK);
                            return false;
                        }
                        throw;
                    }
                }

                // Prepare SQL for the parameter object
                if (m_parameterToChange != null)
                {
                    // Copies every parameter of the parent when the parent is a
                    // SqlCommentedObject; otherwise the list stays empty.
                    var parList = new List<Parameter>();
                    if (m_parameterToChange.Parent is SqlCommentedObject commentedObject)
                    {
                        foreach (SqlParameter parameter in commentedObject.Parameters)
                        {
                            parList.Add(new Parameter(parameter));
                        }
                    }

                    var newName = m_objectNewName;
                    // Adds the "@" prefix when it is missing: "Id2" becomes "@Id2". A name that
                    // already starts with "@" after trimming is kept as entered, untrimmed.
                    if (!string.IsNullOrEmpty(m_objectNewName) && m_objectNewName.Trim()[0] != '@')
                    {
                        newName = "@" + newName.Trim();
                    }

                    // Renames only the first parameter whose original name matches the node,
                    // ignoring case. The rest are passed unchanged, so the add-in receives the
                    // full parameter list.
                    foreach (var par in parList)
                    {
                        if (StringUtility.Compare(par.OriginalName, s_addin.SqlNode.ObjectName, true) == 0)
                        {
                            par.Rename(newName);
                            break;
                        }
                    }

                    try
                    {
                        foreach (var par in parList)
                        {
                            RefactorLogger.Instance.Info("parList - " + par.Name);
                        }
                        // The whole parameter list goes to the add-in together with the parent
                        // cast to SqlObject.
                        s_addin.ProcessSmartParameterRename((SqlObject)m_parameterToChange.Parent, parList);
                        RefactorResult = s_addin.RefactorResult;
                    }
                    catch (Exception ex)
                    {
                        if (Helper.AreInputParameterIncorrect(ex.Message))
                        {
                            RefactorLogger.Instance.Warning(ex.Message);
                        }
                        else
                        {
                            RefactorLogger.Instance.Info(StringUtility.Format("Error SmartRenaming parameter {0} into {1};",
                                                                   m_parameterToChange.QualifiedName, newName));
                            RefactorLogger.Instance.Exception(ex);
                        }

                        edtNewName.Focus();
                        // A duplicate parameter name becomes a tip, and the buttons are tagged
                        // with the same message.
                        if (ex.Message.Contains("A parameter with the")
                            && ex.Message.Contains("name already exists"))
                        {
                            var message = StringUtility.Format(
                                GuiStrings.smartRenameColumnParameterAlreadyExists, "Parameter");
                            edtNewName.Focus();
                            errorTip1.SetTooltip(null, message);
                            errorTip1.Visibility = true;
                            SetButtonTags(message);
                            return false;
                        }
                        throw;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                string message;
                // Only errors the helper recognises as incorrect input become a tip, with its
                // message, and a preview reset. Any other error is rethrown unchanged.
                if (!Helper.AreInputParameterIncorrect(ex.Message, out message))
                {
                    throw;
                }
                errorTip1.SetTooltip(null, message);
                errorTip1.Visibility = true;
                edtNewName.Focus();
                SetButtonTags(message);
                refPreviewSummaryControl.InitRefactorPreviewWarningsSequencesDependenciesControl(null);
                return false;
            }
        }
        #endregion GenerateChangeScript

        #region SetButtonTags
        /// <summary>   
        /// Sets a button tags.
        ///
        /// Sets a button tags 
        /// </summary>
        /// <param name="tag">The tag.</param>   
        private void SetButtonTags(string tag)
        {
            // The same tag goes on all three buttons. A null or empty tag also hides the tip,
            // while a non-empty one leaves the tip for callers to show.
            btnRenameNow.Tag = tag;
            btnPreview.Tag = tag;
            btnOpenScript.Tag = tag;
            if (string.IsNullOrEmpty(tag))
            {
                errorTip1.SetTooltip(null, null);
                errorTip1.Visibility = false;
            }
        }
        #endregion

        #region SmartRenameFormLoad
        /// <summary>   
        /// Event queue for all listeners interested in Load events.
        ///
        /// Handles the Load event of the SmartRenameForm control
        /// </summary>
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Event information.</param>   
        private void SmartRenameFormLoad(object sender, EventArgs e)
        {
            // The icon shows only when CallerId is RefactorCallerId.UI, the same condition the click handlers use to
            // cancel instead of rethrowing.
            ShowIcon = Helper.CallerId == RefactorCallerId.UI;

            // The prompt tag is set before SetLayout, so the buttons carry a message until the
            // first validation clears it.
            SetButtonTags("Please set new name for an object");
            edtNewName.Focus();
            SetLayout();
        }
        #endregion SmartRenameFormLoad

        #region SmartRenameFormFormClosed
        /// <summary>   
        /// Event queue for all listeners interested in FormClosed events.
        ///
        /// Handles the SmartRenameForm FormClosed event.
        /// </summary>
        /// <param name="sender"> Source of the event.</param>
        /// <param name="e">      Form closed event information.</param>   
        private void SmartRenameFormFormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, whether the result was OK, Cancel or Escape.
            s_addin.FreeScripterConnection();
        }
        #endregion SmartRenameFormFormClosed

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the components created with it, such as
            // toolTip1 and barManager1.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides layout, this wires both btnRenameNow and btnOpenScript to btnOpenScript_Click.
        /// btnOpenScript starts hidden and disabled, and btnCancel closes through its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblDataTable = new DevExpress.XtraEditors.LabelControl();
            SafeRenameFormDX1layoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            lblParentObjectValue = new DevExpress.XtraEditors.LabelControl();
            errorTip1 = new InfoTip();
            btnRenameNow = new DevExpress.XtraEditors.SimpleButton();
            refPreviewSummaryControl = new RefactorPreviewWarningsSequencesDependenciesControl();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnOpenScript = new DevExpress.XtraEditors.SimpleButton();
            btnPreview = new DevExpress.XtraEditors.SimpleButton();
            edtNewName = new DevExpress.XtraEditors.TextEdit();
            cmbSchemas = new DevExpress.XtraEditors.ComboBoxEdit();
            lblCurrentNameValue = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            toolTip1 = new DevExpress.Utils.ToolTipController(components);
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((ISupportInitialize)SafeRenameFormDX1layoutControl1ConvertedLayout).BeginInit();
            SafeRenameFormDX1layoutControl1ConvertedLayout.SuspendLayout();
            ((ISupportInitialize)edtNewName.Properties).BeginInit();
            ((ISupportInitialize)cmbSchemas.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem6).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)layoutControlItem10).BeginInit();
            ((ISupportInitialize)layoutControlItem11).BeginInit();
            ((ISupportInitialize)layoutControlItem7).BeginInit();
            ((ISupportInitialize)emptySpaceItem5).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem6).BeginInit();
            ((ISupportInitialize)barManager1).BeginInit();
            SuspendLayout();
            // 
            // lblDataTable
            // 
            lblDataTable.Appearance.Image = Resources.Table_32x;
            lblDataTable.Appearance.Options.UseImage = true;
            lblDataTable.Location = new Point(3, 5);
            lblDataTable.Margin = new System.Windows.Forms.Padding(0);
            lblDataTable.Name = "lblDataTable";
            lblDataTable.Size = new Size(32, 30);
            lblDataTable.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            lblDataTable.TabIndex = 0;
            // 
            // SafeRenameFormDX1layoutControl1ConvertedLayout
            // 
            SafeRenameFormDX1layoutControl1ConvertedLayout.AllowCustomization = false;
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(lblParentObjectValue);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(errorTip1);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(btnRenameNow);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(refPreviewSummaryControl);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(btnCancel);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(btnOpenScript);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(btnPreview);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(edtNewName);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(cmbSchemas);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(lblCurrentNameValue);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Controls.Add(lblDataTable);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Dock = DockStyle.Fill;
            SafeRenameFormDX1layoutControl1ConvertedLayout.Location = new Point(5, 2);
            SafeRenameFormDX1layoutControl1ConvertedLayout.Name = "SafeRenameFormDX1layoutControl1ConvertedLayout";
            SafeRenameFormDX1layoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            SafeRenameFormDX1layoutControl1ConvertedLayout.Root = layoutControlGroup1;
            SafeRenameFormDX1layoutControl1ConvertedLayout.Size = new Size(494, 450);
            SafeRenameFormDX1layoutControl1ConvertedLayout.TabIndex = 1;
            // 
            // lblParentObjectValue
            // 
            lblParentObjectValue.Appearance.ForeColor = SystemColors.WindowFrame;
            lblParentObjectValue.Appearance.Options.UseForeColor = true;
            lblParentObjectValue.Location = new Point(5, 45);
            lblParentObjectValue.Name = "lblParentObjectValue";
            lblParentObjectValue.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            lblParentObjectValue.Size = new Size(484, 13);
            lblParentObjectValue.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            lblParentObjectValue.TabIndex = 15;
            lblParentObjectValue.Text = "parentObjectValue";
            // 
            // errorTip1
            // 
            errorTip1.Location = new Point(299, 92);
            errorTip1.Name = "errorTip1";
            errorTip1.Padding = new System.Windows.Forms.Padding(5, 2, 0, 0);
            errorTip1.Size = new Size(61, 20);
            errorTip1.TabIndex = 14;
            errorTip1.Visibility = true;
            errorTip1.WarningIcon = true;
            // 
            // btnRenameNow
            // 
            btnRenameNow.Location = new Point(325, 423);
            btnRenameNow.MaximumSize = new Size(82, 22);
            btnRenameNow.MinimumSize = new Size(82, 22);
            btnRenameNow.Name = "btnRenameNow";
            btnRenameNow.ShowFocusRectangle = DefaultBoolean.False;
            btnRenameNow.Size = new Size(82, 22);
            btnRenameNow.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            btnRenameNow.TabIndex = 13;
            btnRenameNow.Text = "Create script...";
            btnRenameNow.Click += new EventHandler(btnOpenScript_Click);
            // 
            // refPreviewSummaryControl
            // 
            refPreviewSummaryControl.IncludeSummary = true;
            refPreviewSummaryControl.Location = new Point(3, 120);
            refPreviewSummaryControl.Margin = new System.Windows.Forms.Padding(0);
            refPreviewSummaryControl.Name = "refPreviewSummaryControl";
            refPreviewSummaryControl.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            refPreviewSummaryControl.ShowCheckBoxIncludeSummary = true;
            refPreviewSummaryControl.Size = new Size(488, 301);
            refPreviewSummaryControl.TabDependenciesVisible = true;
            refPreviewSummaryControl.TabIndex = 12;
            refPreviewSummaryControl.TabScriptVisible = true;
            refPreviewSummaryControl.TabSequenceVisible = true;
            refPreviewSummaryControl.TabSignatureVisible = false;
            refPreviewSummaryControl.TabWarningVisible = true;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(417, 423);
            btnCancel.MaximumSize = new Size(76, 22);
            btnCancel.MinimumSize = new Size(76, 22);
            btnCancel.Name = "btnCancel";
            btnCancel.ShowFocusRectangle = DefaultBoolean.False;
            btnCancel.Size = new Size(76, 22);
            btnCancel.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            btnCancel.TabIndex = 11;
            btnCancel.Text = "Cancel";
            // 
            // btnOpenScript
            // 
            btnOpenScript.Enabled = false;
            btnOpenScript.Location = new Point(82, 423);
            btnOpenScript.Name = "btnOpenScript";
            btnOpenScript.Size = new Size(64, 22);
            btnOpenScript.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            btnOpenScript.TabIndex = 9;
            btnOpenScript.Text = "Open script";
            btnOpenScript.Visible = false;
            btnOpenScript.Click += new EventHandler(btnOpenScript_Click);
            // 
            // btnPreview
            // 
            btnPreview.Location = new Point(5, 423);
            btnPreview.MaximumSize = new Size(76, 22);
            btnPreview.MinimumSize = new Size(76, 22);
            btnPreview.Name = "btnPreview";
            btnPreview.ShowFocusRectangle = DefaultBoolean.False;
            btnPreview.Size = new Size(76, 22);
            btnPreview.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            btnPreview.TabIndex = 8;
            btnPreview.Text = "Preview script";
            btnPreview.Click += new EventHandler(btnPreview_Click);
            // 
            // edtNewName
            // 
            edtNewName.Location = new Point(73, 92);
            edtNewName.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            edtNewName.Name = "edtNewName";
            edtNewName.Size = new Size(222, 20);
            edtNewName.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            edtNewName.TabIndex = 7;
            edtNewName.TextChanged += new EventHandler(edtNewName_TextChanged);
            edtNewName.Leave += new EventHandler(edtNewName_Leave);
            // 
            // cmbSchemas
            // 
            cmbSchemas.Location = new Point(73, 68);
            cmbSchemas.Name = "cmbSchemas";
            cmbSchemas.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cmbSchemas.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo)
            });
            cmbSchemas.Size = new Size(222, 20);
            cmbSchemas.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            cmbSchemas.TabIndex = 6;
            cmbSchemas.SelectedIndexChanged += new EventHandler(cmbSchemas_SelectedIndexChanged);
            // 
            // lblCurrentNameValue
            // 
            lblCurrentNameValue.Appearance.Font = new Font("Tahoma", 11F);
            lblCurrentNameValue.Appearance.Options.UseFont = true;
            lblCurrentNameValue.Location = new Point(39, 5);
            lblCurrentNameValue.MinimumSize = new Size(145, 0);
            lblCurrentNameValue.Name = "lblCurrentNameValue";
            lblCurrentNameValue.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            lblCurrentNameValue.Size = new Size(145, 24);
            lblCurrentNameValue.StyleController = SafeRenameFormDX1layoutControl1ConvertedLayout;
            lblCurrentNameValue.TabIndex = 4;
            lblCurrentNameValue.Text = "CurrentNameValue";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                layoutControlItem1,
                layoutControlItem4,
                layoutControlItem5,
                emptySpaceItem1,
                emptySpaceItem3,
                emptySpaceItem4,
                layoutControlItem2,
                layoutControlItem6,
                layoutControlItem9,
                layoutControlItem10,
                layoutControlItem11,
                layoutControlItem7,
                emptySpaceItem5,
                layoutControlItem8,
                emptySpaceItem2,
                layoutControlItem3,
                emptySpaceItem6
            });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            layoutControlGroup1.Size = new Size(494, 450);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lblDataTable;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "labelControl1item";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 2);
            layoutControlItem1.Size = new Size(34, 34);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = cmbSchemas;
            layoutControlItem4.Location = new Point(0, 63);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(294, 24);
            layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(1, 0, 0, 0);
            layoutControlItem4.Text = "New schema:";
            layoutControlItem4.TextSize = new Size(64, 13);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = edtNewName;
            layoutControlItem5.Location = new Point(0, 87);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new Size(294, 24);
            layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(1, 0, 0, 0);
            layoutControlItem5.Text = "New name:";
            layoutControlItem5.TextSize = new Size(64, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(183, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(305, 34);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(294, 63);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(194, 24);
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new Point(359, 87);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new Size(129, 24);
            emptySpaceItem4.TextSize = new Size(0, 0);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.AppearanceItemCaption.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            layoutControlItem2.AppearanceItemCaption.Options.UseFont = true;
            layoutControlItem2.Control = lblCurrentNameValue;
            layoutControlItem2.Location = new Point(34, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(149, 34);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = btnPreview;
            layoutControlItem6.Location = new Point(0, 418);
            layoutControlItem6.MaxSize = new Size(80, 26);
            layoutControlItem6.MinSize = new Size(51, 26);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new Size(77, 26);
            layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = btnCancel;
            layoutControlItem9.Location = new Point(412, 418);
            layoutControlItem9.MaxSize = new Size(80, 26);
            layoutControlItem9.MinSize = new Size(45, 26);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new Size(76, 26);
            layoutControlItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = refPreviewSummaryControl;
            layoutControlItem10.Location = new Point(0, 117);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlItem10.Size = new Size(488, 301);
            layoutControlItem10.TextSize = new Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            layoutControlItem11.Control = btnRenameNow;
            layoutControlItem11.Location = new Point(320, 418);
            layoutControlItem11.MaxSize = new Size(92, 26);
            layoutControlItem11.MinSize = new Size(92, 26);
            layoutControlItem11.Name = "layoutControlItem11";
            layoutControlItem11.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 8, 2, 2);
            layoutControlItem11.Size = new Size(92, 26);
            layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem11.TextSize = new Size(0, 0);
            layoutControlItem11.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.AppearanceItemCaption.BackColor = Color.Yellow;
            layoutControlItem7.AppearanceItemCaption.ForeColor = Color.Yellow;
            layoutControlItem7.AppearanceItemCaption.Options.UseBackColor = true;
            layoutControlItem7.AppearanceItemCaption.Options.UseForeColor = true;
            layoutControlItem7.ContentVisible = false;
            layoutControlItem7.Control = btnOpenScript;
            layoutControlItem7.Location = new Point(77, 418);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.OptionsPrint.AppearanceItemCaption.BackColor = Color.Yellow;
            layoutControlItem7.OptionsPrint.AppearanceItemCaption.ForeColor = Color.Yellow;
            layoutControlItem7.OptionsPrint.AppearanceItemCaption.Options.UseBackColor = true;
            layoutControlItem7.OptionsPrint.AppearanceItemCaption.Options.UseForeColor = true;
            layoutControlItem7.Size = new Size(68, 26);
            layoutControlItem7.TextSize = new Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.AppearanceItemCaption.BackColor = Color.Black;
            emptySpaceItem5.AppearanceItemCaption.BackColor2 = Color.Transparent;
            emptySpaceItem5.AppearanceItemCaption.BorderColor = Color.Transparent;
            emptySpaceItem5.AppearanceItemCaption.ForeColor = Color.Transparent;
            emptySpaceItem5.AppearanceItemCaption.Options.UseBackColor = true;
            emptySpaceItem5.AppearanceItemCaption.Options.UseBorderColor = true;
            emptySpaceItem5.AppearanceItemCaption.Options.UseForeColor = true;
            emptySpaceItem5.Location = new Point(145, 418);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.OptionsPrint.AppearanceItemCaption.BackColor = Color.Black;
            emptySpaceItem5.OptionsPrint.AppearanceItemCaption.BackColor2 = Color.Black;
            emptySpaceItem5.OptionsPrint.AppearanceItemCaption.ForeColor = Color.Black;
            emptySpaceItem5.OptionsPrint.AppearanceItemCaption.Options.UseBackColor = true;
            emptySpaceItem5.OptionsPrint.AppearanceItemCaption.Options.UseBorderColor = true;
            emptySpaceItem5.OptionsPrint.AppearanceItemCaption.Options.UseForeColor = true;
            emptySpaceItem5.Size = new Size(175, 26);
            emptySpaceItem5.TextSize = new Size(0, 0);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = errorTip1;
            layoutControlItem8.Location = new Point(294, 87);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new Size(65, 24);
            layoutControlItem8.TextSize = new Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(0, 111);
            emptySpaceItem2.MaxSize = new Size(0, 6);
            emptySpaceItem2.MinSize = new Size(104, 6);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(488, 6);
            emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = lblParentObjectValue;
            layoutControlItem3.Location = new Point(0, 34);
            layoutControlItem3.MaxSize = new Size(0, 23);
            layoutControlItem3.MinSize = new Size(94, 23);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 8, 2);
            layoutControlItem3.Size = new Size(488, 23);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new Point(0, 57);
            emptySpaceItem6.MaxSize = new Size(0, 6);
            emptySpaceItem6.MinSize = new Size(104, 6);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new Size(488, 6);
            emptySpaceItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem6.TextSize = new Size(0, 0);
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new Size(449, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 455);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new Size(449, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 0);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new Size(0, 455);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(449, 0);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new Size(0, 455);
            // 
            // SafeRenameFormDX
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(504, 457);
            Controls.Add(SafeRenameFormDX1layoutControl1ConvertedLayout);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            HelpButton = true;
            InactiveGlowColor = Color.Transparent;
            LookAndFeel.SkinMaskColor = Color.Transparent;
            LookAndFeel.SkinMaskColor2 = Color.Transparent;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(520, 496);
            Name = "SafeRenameFormDX";
            Padding = new System.Windows.Forms.Padding(5, 2, 5, 5);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Safe rename ";
            HelpButtonClicked += new CancelEventHandler(SafeRenameFormDX1_HelpButtonClicked);
            FormClosed += new FormClosedEventHandler(SmartRenameFormFormClosed);
            Load += new EventHandler(SmartRenameFormLoad);
            ((ISupportInitialize)SafeRenameFormDX1layoutControl1ConvertedLayout).EndInit();
            SafeRenameFormDX1layoutControl1ConvertedLayout.ResumeLayout(false);
            ((ISupportInitialize)edtNewName.Properties).EndInit();
            ((ISupportInitialize)cmbSchemas.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem4).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem6).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)layoutControlItem10).EndInit();
            ((ISupportInitialize)layoutControlItem11).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)emptySpaceItem5).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem6).EndInit();
            ((ISupportInitialize)barManager1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion Windows Form Designer generated code

        #region Nested type: SummaryWrapper
        /// <summary>
        /// Pairs a Summary with a numeric id and group id. It exposes both as strings and sorts by
        /// the numeric id.
        /// </summary>
        public class SummaryWrapper : IComparable<SummaryWrapper>
        {
            /// <summary>
            /// The -1 defaults are always replaced, because the only constructor assigns both
            /// fields.
            /// </summary>
            private readonly int m_groupId = -1;
            private readonly int m_id = -1;

            #region Constructor
            /// <summary>   
            /// Initializes a new instance of the
            /// SummaryWrapper class.
            /// </summary>
            public SummaryWrapper(Summary summary, int id, int groupId)
            {
                m_id = id;
                Summary = summary;
                m_groupId = groupId;
            }
            #endregion Constructor
            #region Properties
            public string Caption
            {
                // Caption and Category read straight through to the wrapped Summary.
                get { return Summary.Caption; }
            }
            public string Category
            {
                get { return Summary.Category; }
            }
            public string GroupId
            {
                // Invariant culture keeps the text independent of the user's locale, so 12 always
                // becomes "12".
                get { return m_groupId.ToString(CultureInfo.InvariantCulture); }
            }
            public string Id
            {
                get { return m_id.ToString(CultureInfo.InvariantCulture); }
            }
            public Summary Summary { get; }

            #endregion Properties

            #region CompareTo
            /// <summary>
            /// Compares the numeric ids, so 2 sorts before 10, even though the string Id "10" would
            /// come first ordinally.
            /// </summary>
            public int CompareTo(SummaryWrapper other)
            {
                return m_id.CompareTo(other.m_id);
            }
            #endregion CompareTo
        }
        #endregion
    }
}
