/*
 * Provides a dialog for editing the parameter list of a stored procedure or function: parameters
 * can be added, removed, reordered, renamed, retyped and given new defaults, and a
 * change-signature script is then generated through the add-in. The constructor loads the object's
 * parameters into two lists. One is a baseline snapshot and the other is the editable list that
 * Load binds to the grid through bsParameterList. Grid cell edits are checked in
 * GexParametersUpdatingCell, and every change to the list clears the preview and refreshes the
 * button state tags. Preview and Create script both re-check validity and change, then call
 * ProcessChangeSignature and fill the preview control. All members share the static s_addin that
 * the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Dcm;
using SelsaRen.Common.Scripting.Helpers;
using SelsaRen.Refactor.Controls.Misc;
using SelsaRen.Refactor.Helpers;
using SelsaRen.Refactor.Misc;
using Janus.Windows.GridEX;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Refactor.Controls.Refactor;
using SelsaRen.Refactor.Properties;
using SelsaRen.Common.Refactoring.Types.Helpers;

namespace SelsaRen.Refactor.Forms.Refactor
{
    internal partial class RemoveParametersForm : MetroForm
    {
        /// <summary>
        /// The object whose signature is edited; it is passed to ProcessChangeSignature and
        /// supplies the class and qualified name for the preview signature.
        /// </summary>
        private readonly SqlObject m_sqlObject;
        /// <summary>
        /// Data type names copied from s_addin.AllDataTypes; it serves as the data source of
        /// bsDataTypes and is left null when the constructor returns early.
        /// </summary>
        private List<string> m_dataTypesName;
        private RequirementsStatus m_initialConditionStatus;
        /// <summary>
        /// Baseline copies made in the constructor; ParametersWasThereAnyChange compares them
        /// position by position against m_currentParameters.
        /// </summary>
        private readonly List<ParameterWraper> m_origParameters;
        /// <summary>
        /// The editable list bound to the grid; add, remove, move and header-clear change it in
        /// place, and its order is the order of the generated signature.
        /// </summary>
        private readonly List<ParameterWraper> m_currentParameters;
        /// <summary>
        /// Per-form cache of extracted default values keyed by object; CLR objects are stored with
        /// a null entry, which means no defaults are applied.
        /// </summary>
        private readonly Dictionary<SqlCommentedObject, IDictionary<string, string>> m_parametersDefaultValues = new Dictionary< SqlCommentedObject, IDictionary<string, string> >();
        private string m_refactorResult;
        /// <summary>
        /// Static, so every new form overwrites the add-in seen by all instances; every method here
        /// reads it rather than taking it as an argument.
        /// </summary>
        private static AddinWrapper s_addin;

        /// <summary>
        /// Creates the form for the given object
        /// </summary>
        /// <param name="addin">addin</param>
        /// <param name="obj">sql object whose parameters are changed</param>
        public RemoveParametersForm(AddinWrapper addin, SqlObject obj)
        {
            // Has to run first, because the rest of the constructor uses bsDataTypes and the
            // grid's column collection.
            InitializeComponent();

            Icon = Resources.Icon;
            s_addin = addin;
            m_currentParameters = new List< ParameterWraper >();
            m_sqlObject = obj;

            m_origParameters = new List< ParameterWraper >();

            // The parameter collection is taken from a SqlCommentedObject first, and otherwise
            // from an ISql2005ModuleObject.
            ColumnsCollection colCol = null;
            SqlCommentedObject scObj = obj as SqlCommentedObject;
            if (scObj != null)
            {
                colCol = scObj.Parameters;
            }
            else
            {
                ISql2005ModuleObject s2005Obj = obj as ISql2005ModuleObject;
                if (s2005Obj != null)
                {
                    colCol = s2005Obj.Parameters;
                }
            }
            // With neither kind of object, both lists stay empty, the data type list is not built
            // and ResetGUIWarningAndResults is not called.
            if (colCol == null)
            {
                return;
            }

            IDictionary<string, string> defaultParameterValues = null;
            if (scObj != null)
            {
                // Default values are looked up only for SqlCommentedObject; the
                // ISql2005ModuleObject path leaves defaultParameterValues null, so each Parameter
                // keeps whatever default its constructor gives it.
                if (!m_parametersDefaultValues.ContainsKey(scObj))
                {
                    // CLR functions and procedures get a null entry, so no extraction is attempted
                    // for them and their parameters keep the constructor's default.
                    bool isClrObject = (scObj is Sql2005CLRFunction) || (scObj is Sql2005CLRProcedure);
                    m_parametersDefaultValues[scObj] = isClrObject ? null : s_addin.ExtractDefaultValuesForObject(scObj);
                }
                defaultParameterValues = m_parametersDefaultValues[scObj];
            }

            foreach (SqlParameter par in colCol)
            {
                SelsaRen.Common.Refactoring.Types.Parameter parSql = new SelsaRen.Common.Refactoring.Types.Parameter(par);
                if (defaultParameterValues != null)
                {
                    // A null default from the extracted map becomes an empty string, which
                    // GenerateSignatureForObject later treats as having no default.
                    parSql.DefaultValue = defaultParameterValues[parSql.Name] ?? string.Empty;
                }
                // Each wrapper goes into the editable list, and a copy made through the copy
                // constructor goes into the baseline list at the same index.
                ParameterWraper pw = new ParameterWraper(parSql, s_addin);
                m_currentParameters.Add(pw);
                m_origParameters.Add(new ParameterWraper(pw));
            }

            // Clears the error provider and preview, then computes the first button state tags
            // from the freshly loaded lists.
            ResetGUIWarningAndResults();

            // Builds the drop-down for grid column index 1 from the add-in's type names, using
            // each name as both value and display text.
            GridEXValueListItemCollection hasDataTypesVL = new GridEXValueListItemCollection();
            m_dataTypesName = new List< string >();
            foreach (string dt in s_addin.AllDataTypes)
            {
                m_dataTypesName.Add(dt);
                hasDataTypesVL.Add(new GridEXValueListItem(dt, dt));
            }
            bsDataTypes.DataSource = m_dataTypesName;
            gexParameters.RootTable.Columns[ 1 ].EditValueList = hasDataTypesVL;
        }

        protected override string GetFullHelpUrl()
        {
            return HelpLinks.HELP_CHANGE_PARAMETERS;
        }

        public bool NullObject
        {
            get { return m_sqlObject == null; }
        }

        /// <summary>
        /// Builds the Parameter list that ProcessChangeSignature receives, in current grid order. A
        /// type containing ':' is cut before its first ':', so "A:B" yields "A". The cut is made on
        /// a cloned wrapper, so the grid row keeps the full "A:B" string that later validation
        /// splits on.
        /// </summary>
        public List<SelsaRen.Common.Refactoring.Types.Parameter> FinalListOfParametersForRefactor
        {
            get
            {
                List< SelsaRen.Common.Refactoring.Types.Parameter > finalList = new List< SelsaRen.Common.Refactoring.Types.Parameter >();
                foreach (ParameterWraper pw in m_currentParameters)
                {
                    // check if there is a : in new parameter data type - then it is a UDDT
                    if (pw.ParameterType.Contains(":")) // then strip it from : in dt name
                    {
                        // clone it
                        ParameterWraper npw = new ParameterWraper(pw);
                        npw.ParameterType = pw.ParameterType.Substring(0, StringUtility.IndexOf(pw.ParameterType, ":"));

                        finalList.Add(npw.ParParameter);
                    }
                    else
                    {
                        finalList.Add(pw.ParParameter);
                    }
                }   

                return finalList;
            }
        }

        public int ParameterCount
        {
            get
            {
                // Counts the editable list, so added and removed rows are already reflected.
                return m_currentParameters != null ? m_currentParameters.Count : 0;
            }
        }

        public string RefactorResult
        {
            get { return m_refactorResult;  }
            set { m_refactorResult = value; }
        }

        public RequirementsStatus InitialConditionStatus
        {
            get { return m_initialConditionStatus; }
            set { m_initialConditionStatus = value; }
        }

        /// <summary>
        /// True when the combined validation text for all parameters is null or empty.
        /// </summary>
        private bool ParametersAreAllValid
        {
            get { return string.IsNullOrEmpty(ParametersAreAllValidGetWarning()); }
        }

        /// <summary>
        /// Reports a change when the counts differ, which covers adds and removes. Otherwise it
        /// compares element by element with Equals, so a pure reorder also counts: [a,b] against
        /// [b,a] differs at index 0.
        /// </summary>
        private bool ParametersWasThereAnyChange
        {
            get
            {
                if (m_origParameters != null && m_currentParameters != null)
                {
                    if (m_origParameters.Count != m_currentParameters.Count)
                    {
                        return true;
                    }

                    for (int i = 0; i < m_origParameters.Count; i++)
                    {
                        if (!m_currentParameters[i].Equals(m_origParameters[i]))
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return false;
            }
        }

        private string ParametersAreAllValidGetWarning()
        {
            return ParametersValidateNameTypeAnDefaultValue();
        }

        /// <summary>
        /// Copies the add-in's result only when it is non-empty, so an earlier RefactorResult
        /// survives an empty one.
        /// </summary>
        private void FillEditForGeneratedScript()
        {
            if (!string.IsNullOrEmpty(s_addin.RefactorResult))
            {
                RefactorResult = s_addin.RefactorResult;
            }
        }

        /// <summary>
        /// Stores the add-in result and then initializes the preview control with the
        /// change-parameters type and the signature built from the current list.
        /// </summary>
        private void FillScriptAndUI( bool updateUI)
        {
            FillEditForGeneratedScript();

            refPreviewWarnings.InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType.ChangeParameters, s_addin,
                                                                           GenerateSignatureForObject());
        }

        /// <summary>
        /// Sets the object name label, the tooltip, and a title and icon chosen by the node type
        /// string. The parameter label caption set at the start is replaced by the one assigned at
        /// the end.
        /// </summary>
        private void SetLayout()
        {
            lblObjectNameValue.Text = Helper.GetQualifiedName(s_addin.SqlNode.SchemaName,s_addin.SqlNode.ObjectName);
            lblParameters.Text = GuiStrings.removeParameterGridParameterCaption;
            toolTip1.SetToolTip(btnPreview, GuiStrings.GUI_CHANGE_PARAMETERS_GENERATE_PREVIEW_TOOLTIP);

            Text = "Change parameters";

            // "Aggregate" shares the function title and icon; any other type gets the generic
            // title with the procedure icon.
            switch (s_addin.SqlNode.Type)
            {
                case "Procedure":
                    {
                        Text = "Change stored procedure parameters";
                        pbIcon.Image = SqlIcons.Procedure_32;
                    }
                    break;
                case "Function":
                case "Aggregate":
                    {
                        Text = "Change function parameters";
                        pbIcon.Image = SqlIcons.Function_32;
                    }
                    break;
                default:
                    {
                        Text = "Change parameters";
                        pbIcon.Image = SqlIcons.Procedure_32;
                    }
                    break;
            }

            lblParameters.Text = GuiStrings.GUI_CHANGE_PARAMETER_LBL_PARAMETERS;
        }

        /// <summary>
        /// Chooses a direct cast by node type, compared case-insensitively. A direct cast to the
        /// wrong class throws, so the null checks after it only see a null when the object itself
        /// is null. Types other than procedure, function or aggregate return null.
        /// </summary>
        private ColumnsCollection GetParameterForSqlObject()
        {
            ColumnsCollection cc = null;
            if (m_sqlObject == null)
            {
                return cc;
            }

            if (StringUtility.Compare(s_addin.SqlNode.Type, "Procedure", true) == 0)
            {
                SqlProcedure sp = (SqlProcedure)m_sqlObject;
                if (sp == null)
                {
                    return cc;
                }

                if (sp.Parameters != null)
                {
                    cc = sp.Parameters as ColumnsCollection;
                }
            }
            else if (StringUtility.Compare(s_addin.SqlNode.Type, "Function", true) == 0 ||
                     StringUtility.Compare(s_addin.SqlNode.Type, "Aggregate", true) == 0)
            {
                SqlFunction sf = (SqlFunction)m_sqlObject;
                if (sf == null)
                {
                    return cc;
                }

                if (sf.Parameters != null)
                {
                    cc = sf.Parameters as ColumnsCollection;
                }
            }

            return cc;
        }

        /// <summary>
        /// Asks the add-in to build the script from FinalListOfParametersForRefactor and stores its
        /// result. It returns true on success and false for the two handled error kinds. On any
        /// exception the preview and errors are reset first.
        /// </summary>
        private bool GenerateChangeParameterScript()
        {
            try
            {
                s_addin.ProcessChangeSignature(m_sqlObject, FinalListOfParametersForRefactor);
                m_refactorResult = s_addin.RefactorResult;
                
                return true;
            }
            catch (Exception exc)
            {
                ResetGUIWarningAndResults();
                SetButtonState();

                string msg = exc.Message;
                string inName;

                // Input-parameter errors recognised by Helper are shown as a warning, and the
                // parameter label's error icon gets the name that Helper returned.
                if (Helper.AreInputParameterIncorrect( exc.Message, out inName))
                {
                    AddinMessage.Instance.Warning(msg, MessageBoxButtons.OK);
                    errPro.SetError(lblParameters, inName);
                    return false;
                }
                else if (msg.Contains("because the new name is a system variable name, or doesn't start from the '@' sign or contains restricted symbol like") || msg.Contains("name already exists."))
                {
                    string[] tokens = {"because the new name is", "or doesn't start from the", "or contains restricted symbol like"};
                    msg = Helper.SplitErrorMessage(msg, tokens);

                    RefactorLogger.Instance.Info("Change parameter - issue in GenerateChangeParameterScript");
                    RefactorLogger.Instance.Exception(exc);
                    AddinMessage.Instance.Warning(msg, MessageBoxButtons.OK);
                    errPro.SetError(lblParameters, msg);

                    return false;
                }
                else
                {
                    RefactorLogger.Instance.Info("Change parameter - issue in GenerateChangeParameterScript");
                    RefactorLogger.Instance.Exception(exc);
                    // Any other exception is logged and rethrown, so the caller's catch block
                    // decides what happens next.
                    throw ;
                }
            }
        }

        /// <summary>
        /// Builds the preview signature text from the current list. For a(int, default 1) and
        /// b(varchar(10)) it produces "CREATE &lt;CLASS&gt; &lt;qualified name&gt;", then "    a
        /// int = 1,", then "    b varchar(10),". The last comma is dropped, then "AS" follows on
        /// its own line. For a "A:B" type only "A" is written. With no parameters the output is
        /// just the CREATE line followed by "AS".
        /// </summary>
        private string GenerateSignatureForObject()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("CREATE {0} {1}",
                StringUtility.ToUpper(m_sqlObject.ObjectClassName),
                m_sqlObject.QualifiedName);
            bool hasParams = false;
            foreach (ParameterWraper pw in m_currentParameters)
            {
                hasParams = true;
                sb.AppendLine();
                if (!string.IsNullOrEmpty(pw.ParParameter.DefaultValue))
                {
                    sb.AppendFormat("    {0} {1} = {2},",
                        pw.Name, 
                        pw.ParameterType.Contains(":") ? pw.ParameterType.Substring(0, StringUtility.IndexOf(pw.ParameterType, ":")) : pw.ParameterType,
                        pw.DefaultValue);
                }
                else
                {
                    sb.AppendFormat("    {0} {1},",
                        pw.Name,
                        pw.ParameterType.Contains(":") ? pw.ParameterType.Substring(0, StringUtility.IndexOf(pw.ParameterType, ":")) : pw.ParameterType);

                }
            }
            if (hasParams)
            {
                // Each parameter line ends with a comma, so removing the final character strips
                // only the comma after the last parameter; the empty list skips this step.
                sb.Remove(sb.Length - 1, 1);
            }
            sb.AppendLine();
            sb.AppendLine("AS");

            return sb.ToString();
        }

        /// <summary>
        /// Writes the same state text to the Tag of all three action buttons; SetButtonState puts
        /// either a reason or an empty string there.
        /// </summary>
        private void SetButtonTags( string tag )
        {
            btnChangeNow.Tag = tag;
            btnPreview.Tag = tag;
            btnOpenScript.Tag = tag;
        }

        /// <summary>
        /// Validity is tested before change, so an invalid list reports "invalid" even when nothing
        /// changed. An empty tag means the list is both valid and changed. Each call re-runs full
        /// validation of every parameter.
        /// </summary>
        private void SetButtonState()
        {
            if (!ParametersAreAllValid)
            {
                SetButtonTags("The parameters are invalid");
                return;
            }

            if (!ParametersWasThereAnyChange)
            {
                SetButtonTags("The parameters are not changed");
                return;
            }

            SetButtonTags( string.Empty);
        }

        /// <summary>
        /// Clears the error icons, empties the preview control by passing a null add-in, and
        /// recomputes the button tags; every edit path calls this so a stale preview never stays
        /// shown.
        /// </summary>
        private void ResetGUIWarningAndResults()
        {
            errPro.Clear();
            refPreviewWarnings.InitRefactorPreviewWarningsSequencesDependenciesControl((AddinWrapper)null);
            
            SetButtonState();
        }

        /// <summary>
        /// Appends one line per parameter, which is empty for parameters without problems.
        /// Helper.PrepareStringBuilderForResult is called once to test whether any text was
        /// gathered, and the correction footer is added only in that case.
        /// </summary>
        private string ParametersValidateNameTypeAnDefaultValue()
        {
            StringBuilder sb = new StringBuilder();
            foreach (ParameterWraper pw in m_currentParameters)
            {
                sb.AppendLine( ValidateParameter(pw, false));
            }

            if (!string.IsNullOrEmpty(Helper.PrepareStringBuilderForResult(sb)))
            {
                sb.AppendLine("Please correct listed errors and try again.");
            }

            return Helper.PrepareStringBuilderForResult(sb);
        }

        /// <summary>
        /// Returns an empty string for a parameter whose type, default and name are all unchanged,
        /// so untouched parameters are never validated. For a changed one, the name, type and
        /// default are each passed through ParameterValidation, and any corrected value that
        /// differs from the stored one marks that part invalid.
        /// </summary>
        private string ValidateParameter(ParameterWraper pw, bool updateUI)
        {
            string parCheckResult = string.Empty;

            if (!pw.ParParameter.IsTypeChanged && !pw.ParParameter.IsDefaultValueChanged && !pw.ParParameter.IsRenamed)
            {
                return parCheckResult;
            }

            string correctedName = string.Empty;
            string correctedDataType = string.Empty;
            string correctedDefValue = string.Empty;
            string checkedDefaultValue;

            try
            {
                // Scans every pair in the whole list case-insensitively, not just pw, adding one
                // message per duplicate pair; this runs for each changed parameter.
                for (int index1 = 0; index1 < m_currentParameters.Count - 1; index1++)
                {
                    for (int index2 = index1 + 1; index2 < m_currentParameters.Count; index2++)
                    {
                        if (StringUtility.Compare(m_currentParameters[index1].Name, m_currentParameters[index2].Name, true) == 0)
                        {
                            parCheckResult += StringUtility.Format(GuiStrings.CHANGE_PARAMETER_ALREADY_EXISTS, m_currentParameters[index1].Name);
                        }
                    }
                }

                // If ValidateName throws, correctedName stays empty and the comparison below flags
                // the name as invalid.
                correctedName = ParameterValidation.Instance.ValidateName(pw.Name);
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Validate parameter - parameter name is wrong!");
                RefactorLogger.Instance.Exception(exc);
            }

            try
            {
                // A throwing ValidateDataType likewise leaves an empty string, which is then
                // reported as an invalid data type.
                correctedDataType = ParameterValidation.Instance.ValidateDataType(pw.ParameterType);
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Validate parameter - parameter data type is wrong!");
                RefactorLogger.Instance.Exception(exc);
            }

            checkedDefaultValue = null;
            try
            {
                checkedDefaultValue = pw.DefaultValue;
                // For uniqueidentifier a default of "newid" in any case is validated as "newid()",
                // and the comparison below is made against that rewritten text.
                if ((StringUtility.Compare("uniqueidentifier", pw.ParameterType, true) == 0) &&
                    (StringUtility.Compare(checkedDefaultValue, "newid", true) == 0))
                {
                    checkedDefaultValue = "newid()";
                }

                // The base type after ':' is used for DataTypeInfo, so "A:B" is validated as type
                // B.
                if (!string.IsNullOrEmpty(pw.DefaultValue))
                {
                    correctedDefValue = ParameterValidation.Instance.ValidateDefaultValue(
                        checkedDefaultValue, 
                        new DataTypeInfo(pw.ParameterType.Contains( ":") ? pw.ParameterType.Substring(StringUtility.IndexOf(pw.ParameterType, ":") + 1) : pw.ParameterType),
                        s_addin.GetSqlConnection());
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Validate parameter - parameter default value is wrong!");
                RefactorLogger.Instance.Exception(exc);
            }

            // The comparisons are exact string equality, so any rewrite made by the validator,
            // including a change of case, counts as invalid.
            if (correctedName != pw.Name ||
                correctedDataType != pw.ParameterType ||
                correctedDefValue != checkedDefaultValue)
            {
                parCheckResult = StringUtility.Format("Parameter '{0}' has invalid: ", pw.Name);
                if (correctedName != pw.Name)
                {
                    parCheckResult += "name, ";
                }

                if (correctedDataType != pw.ParameterType)
                {
                    parCheckResult += "data type, ";
                }

                if (correctedDefValue != checkedDefaultValue)
                {
                    parCheckResult += "default value, ";
                }

                // Removes the trailing ", " and ends the sentence: "…has invalid: name, data type,
                // " becomes "…has invalid: name, data type.".
                parCheckResult = parCheckResult.Substring(0, parCheckResult.Length - 2) + ".";
            }

            if (updateUI)
            {
                UpdateGuiForParameterCheck( parCheckResult);
            }

            return parCheckResult;
        }

        /// <summary>
        /// Refreshes the button tags, and for a non-empty result clears the preview and puts the
        /// message on the parameters label.
        /// </summary>
        private void UpdateGuiForParameterCheck( string parCheckResult)
        {
            SetButtonState();

            if (string.IsNullOrEmpty(parCheckResult))
            {
                return;
            }

            ResetGUIWarningAndResults();

            errPro.SetError(lblParameters, parCheckResult);
        }

        #region " GUI events "
        /// <summary>
        /// ShowIcon is turned on only when the caller is the UI. The editable list is bound here
        /// rather than in the constructor. Cell-level update mode makes UpdatingCell and
        /// CellUpdated fire per cell, and those handlers are attached only at this point.
        /// </summary>
        private void RemoveParametersFormLoad(object sender, EventArgs e)
        {
            ShowIcon = Helper.CallerId == RefactorCallerId.UI;

            bsParameterList.DataSource = m_currentParameters;
            RefactorLogger.Instance.Info(StringUtility.Format("bsParameterList.DataSource.GetType() = {0}", bsParameterList.DataSource.GetType().ToString()));
            gexParameters.DataSource = bsParameterList;

            SetButtonState();
            SetLayout();

            gexParameters.UpdateMode = UpdateMode.CellUpdate;

            gexParameters.CellUpdated += GexParametersCellUpdated;
            gexParameters.UpdatingCell += GexParametersUpdatingCell;
            gexParameters.CurrentCellChanged += GexParametersCurrentCellChanged;
        }

        private void BtnCancelClick( object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles both the hidden Open button and the visible "Create script..." button. The allow
        /// check always uses btnOpenScript's state, whichever button was clicked. In order it
        /// checks the gate, requires a valid changed list, generates the script, fills the preview,
        /// and closes with OK. A false result from generation leaves the form open for correction.
        /// </summary>
        private void BtnOpenScriptClick(object sender, EventArgs e)
        {
            try
            {
                if (!AddinMessage.Instance.IsBtnActionAllowed(btnOpenScript))
                {
                    return;
                }

                if (!ParametersWasThereAnyChange || !ParametersAreAllValid)
                {
                    return;
                }

                if (!GenerateChangeParameterScript())
                {
                    return;
                }

                refPreviewWarnings.InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType.ChangeParameters, s_addin, GenerateSignatureForObject());

                // With the summary option ticked, the preview control's result replaces the script
                // text stored by GenerateChangeParameterScript.
                if (refPreviewWarnings.IncludeSummary)
                {
                    RefactorResult = refPreviewWarnings.RefactorResult;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info(GuiStrings.removeParameterErrorGeneral, exc.Message);
                RefactorLogger.Instance.Exception(exc);
                // When called from the UI the error only sets a Cancel result; for any other
                // caller the exception is rethrown.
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

        private void RemoveParametersFormFormClosed( object sender, FormClosedEventArgs e)
        {
            // Releases the add-in's scripter connection and detaches the two cell handlers that
            // Load attached.
            s_addin.FreeScripterConnection();

            gexParameters.CellUpdated -= GexParametersCellUpdated;
            gexParameters.UpdatingCell -= GexParametersUpdatingCell;
        }

        private void BtnChangeNowClick( object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Escape closes the form when the grid lacks focus or has no current row or column.
        /// Leaving Handled false lets the grid process the key as well.
        /// </summary>
        private void GexParametersKeyDown(object sender, KeyEventArgs e)
        {
            if( e.KeyCode == Keys.Escape )
            {
                GridEXRow row = gexParameters.GetRow();
                int col = gexParameters.Col;

                if (! gexParameters.Focused || row == null || col == -1)
                {
                    Close();
                }

                e.Handled = false;
            }
        }

        /// <summary>
        /// Moves the current parameter one place up. EndEdit commits a pending cell edit before the
        /// list is read. The binding is detached while the list is changed. The finally block
        /// always rebinds, selects index, clears the preview and refreshes the tags, early returns
        /// included. For [a,b,c] with b current: index 0, the list becomes [b,a,c], and position 0
        /// follows b. The top row gives index -1 and is left in place.
        /// </summary>
        private void BtnMoveUpClick(object sender, EventArgs e)
        {
            int index = -1;
            try
            {
                bsParameterList.EndEdit();

                if (bsParameterList.Current == null)
                {
                    return;
                }

                ParameterWraper pw = (ParameterWraper)bsParameterList.Current;
                if (pw == null)
                {
                    return;
                }

                bsParameterList.DataSource = null;
                index = m_currentParameters.IndexOf(pw) - 1;
                if (index < 0)
                {
                    return;
                }
                m_currentParameters.Remove(pw);
                m_currentParameters.Insert(index, pw);
            }
            finally
            {
                bsParameterList.DataSource = m_currentParameters;
                bsParameterList.Position = index;

                refPreviewWarnings.InitRefactorPreviewWarningsSequencesDependenciesControl((AddinWrapper)null);
                SetButtonState();
            }
        }

        /// <summary>
        /// Moves the current parameter one place down, using the same detach-rebind pattern as
        /// BtnMoveUpClick. For [a,b,c] with b current: index 2, removing b leaves [a,c], and
        /// inserting at 2 appends it, giving [a,c,b]. For the last row, index equals Count and
        /// nothing moves.
        /// </summary>
        private void BtnMoveDownClick(object sender, EventArgs e)
        {
            int index = -1;
            try
            {
                bsParameterList.EndEdit();

                if (bsParameterList.Current == null)
                {
                    return;
                }

                ParameterWraper pw = (ParameterWraper)bsParameterList.Current;
                if (pw == null)
                {
                    return;
                }

                bsParameterList.DataSource = null;
                index = m_currentParameters.IndexOf(pw) + 1;
                if (index >= m_currentParameters.Count)
                {
                    return;
                }
                m_currentParameters.Remove(pw);
                m_currentParameters.Insert(index, pw);
            }
            finally
            {
                bsParameterList.DataSource = m_currentParameters;
                bsParameterList.Position = index;

                refPreviewWarnings.InitRefactorPreviewWarningsSequencesDependenciesControl((AddinWrapper)null);
                SetButtonState();
            }
        }

        private void BtnAddClick(object sender, EventArgs e)
        {
            try
            {
                if (bsParameterList == null)
                {
                    return;
                }

                // A new parameter gets the first free name from Helper, type nvarchar(30) and
                // default "NULL".
                AddedParameter parSql = new AddedParameter(Helper.ReturnFirstFreeParameterName(m_currentParameters)) {ParameterType = "nvarchar(30)", DefaultValue = "NULL"};

                if (parSql != null)
                {
                    m_currentParameters.Add(new ParameterWraper( parSql, s_addin));
                }
            }
            finally
            {
                refPreviewWarnings.InitRefactorPreviewWarningsSequencesDependenciesControl((AddinWrapper)null);
                // ResetBindings is needed because the list was changed in place, without
                // detaching; the new last row then becomes current.
                bsParameterList.ResetBindings(false);
                bsParameterList.Position = bsParameterList.Count - 1;
                SetButtonState();
            }
        }

        /// <summary>
        /// Any committed cell change clears the error icons and preview so the old script is never
        /// shown for edited parameters.
        /// </summary>
        private void GexParametersCellUpdated(object sender, ColumnActionEventArgs e)
        {
            ResetGUIWarningAndResults();
            SetButtonState();
        }

        /// <summary>
        /// Checks and corrects a grid edit before it is committed; setting Cancel rejects it. Rows
        /// that are not wrappers pass unchecked, and an edit whose text is identical, compared
        /// case-sensitively, is accepted without checks.
        /// </summary>
        private void GexParametersUpdatingCell(object sender, UpdatingCellEventArgs e)
        {
            ParameterWraper pw = gexParameters.GetRow().DataRow as ParameterWraper;
            if (pw == null)
            {
                e.Cancel = false;
                return;
            }

            String oldValue = e.InitialValue != null ? e.InitialValue.ToString() : null;
            String newValue = e.Value != null ? e.Value.ToString() : null;

            if (StringUtility.Compare(oldValue, newValue, false) == 0)
            {
                return;
            }

            if (e.Column.Key == "DefaultValue")
                {
                    StringUtility.Format("Parameter {0}, dataType = {1}, old defaultValue = {2}, new defaultValue = {3}", pw.Name, pw.ParameterType, oldValue, newValue);

                    // Only the base type after ':' is used, so a default on a "A:B" parameter is
                    // checked against B.
                    string DataType = pw.ParameterType;
                    if (DataType.Contains(":"))
                    {
                        DataType = DataType.Substring(StringUtility.IndexOf(DataType, ":") + 1);
                    }

                    DataTypeInfo dti = new DataTypeInfo( DataType );
                    string correctedDefault = null;

                    try
                    {
                        if ((StringUtility.Compare("uniqueidentifier", DataType, true) == 0) &&
                            (StringUtility.Compare(newValue, "newid", true) == 0))
                        {
                            newValue = "newid()";
                        }

                        //Adjustment for decimals
                        if (dti.SystemTypeId == NativeTypeId.Numeric || dti.SystemTypeId == NativeTypeId.Decimal)
                        {
                            // For numeric and decimal, the number between ',' and ')' in the type
                            // name is the allowed count of decimals, and extra digits are cut from
                            // the end of the value. For decimal(10,2), "3.14159" has 5 decimals,
                            // chopper is 3, and the value becomes "3.14". For decimal(5,0), "7.25"
                            // gives chopper 2+1, which also drops the point, leaving "7".
                            int commaIndex = dti.Name.IndexOf(',');
                            int parenthesisIndex = dti.Name.IndexOf(')');
                            int precision;

                            if (int.TryParse(dti.Name.Substring(commaIndex + 1, parenthesisIndex - commaIndex - 1), out precision))
                            {
                                string[] valueDecimalSplit = newValue.Split('.');
                                if (valueDecimalSplit.Length > 1)
                                {
                                    //if there are more decimals than the type allows
                                    if (valueDecimalSplit[1].Length > precision)
                                    {
                                        //chop off the excess
                                        int chopper = valueDecimalSplit[1].Length - precision;
                                        //in case decimals are 0, adjust chopper to remove the period as well.
                                        if (precision == 0)
                                            chopper++;
                                        newValue = newValue.Remove( newValue.Length - chopper);
                                    }
                                }
                            }
                        }
                        correctedDefault = ParameterValidation.Instance.ValidateDefaultValue(newValue, dti, s_addin.GetSqlConnection());
                        RefactorLogger.Instance.Info(StringUtility.Format("new value: {0}", newValue));
                        RefactorLogger.Instance.Info(StringUtility.Format("Corrected value: {0}", correctedDefault));
                        RefactorLogger.Instance.Info(StringUtility.Format("DataType info: {0}", dti.FullName));

                        // A corrected value that Helper does not accept as identical shows a
                        // warning and sets Cancel, but the code below still writes the corrected
                        // value into the cell and the wrapper.
                        if( Helper.AreDefaultValueAndCorrectedIdentical(newValue, correctedDefault, dti) == false)
                        {
                            string msg = StringUtility.Format(GuiStrings.CHANGE_SIGNATURE_ERROR_VALIDATING_DEFAULT, pw.Name);
                            RefactorLogger.Instance.Warning(StringUtility.Format("Msg: {0}, newValue: {1}, correctedValue: {2}, dataTypeInfo: {3}.", msg, newValue, correctedDefault, dti.FullName));
                            AddinMessage.Instance.Warning( msg, MessageBoxButtons.OK);
                            e.Cancel = true;
                        }

                        // A corrected uniqueidentifier default of "newid()" or "newid" is stored
                        // as "newid"; the final assignment then writes that same value.
                        if ((StringUtility.Compare("uniqueidentifier", DataType, true) == 0) &&
                            (StringUtility.Compare(correctedDefault, "newid()", true) == 0 ||
                             StringUtility.Compare(correctedDefault, "newid", true) == 0))
                        {
                            newValue = pw.DefaultValue = correctedDefault = "newid";
                            e.Value = "newid";
                        }

                        e.Value = pw.DefaultValue = correctedDefault;

                    }
                    catch( Exception exc)
                    {
                        // A validation exception restores the old cell value and rejects the edit.
                        string msg = StringUtility.Format(GuiStrings.CHANGE_SIGNATURE_ERROR_VALIDATING_DEFAULT, pw.Name);
                        RefactorLogger.Instance.Warning(StringUtility.Format("Msg: {0}, newValue: {1}, correctedValue: {2}, dataTypeInfo: {3}.", msg, newValue, correctedDefault, dti.FullName));
                        RefactorLogger.Instance.Exception(exc);
                        AddinMessage.Instance.Warning(msg, MessageBoxButtons.OK);
                        e.Value = oldValue;
                        e.Cancel = true;
                    }
                    return;
                }

                if (e.Column.Key == "Name")
                {
                    // A name without '@' gets one added, so "id" becomes "@id".
                    if (newValue != null 
                        && !newValue.StartsWith("@", StringComparison.Ordinal))
                    {
                        newValue = newValue.Insert(0, "@");
                        e.Value = newValue;
                    }

                    string logMessage = StringUtility.Format("Parameter oldName = {0}, newName = {1}, dataType = {2}, defaultValue = {3}", oldValue, newValue, pw.ParameterType, pw.DefaultValue);

                    // A change of case only, such as "@Id" to "@ID", is reverted to the old text
                    // and returns early, so case-only renames are not applied.
                    if (StringUtility.Compare(newValue, oldValue, true) == 0)
                    {
                        if (StringUtility.Compare(newValue, oldValue, false) != 0)
                        {
                            e.Value = oldValue;
                        }
                        return;
                    }

                    // The old name differs from the new one ignoring case, so pw itself cannot
                    // match here. A clash restores the old value and sets Cancel, but the name
                    // validation below still runs.
                    foreach (ParameterWraper pw2 in m_currentParameters)
                    {
                        if (StringUtility.Compare(pw2.Name, newValue, true) == 0)
                        {
                            RefactorLogger.Instance.Warning(StringUtility.Format(GuiStrings.CHANGE_PARAMETER_ALREADY_EXISTS, newValue));
                            AddinMessage.Instance.Warning(StringUtility.Format(GuiStrings.CHANGE_PARAMETER_ALREADY_EXISTS, newValue), MessageBoxButtons.OK);
                            e.Value = oldValue;
                            e.Cancel = true;
                        }
                    }

                    try
                    {
                        // When ValidateName rewrites the name beyond case, the corrected name goes
                        // into both the cell and the wrapper and the edit is cancelled with a
                        // warning.
                        string correctedValue = ParameterValidation.Instance.ValidateName(newValue);
                        if (StringUtility.Compare(correctedValue, newValue, true) != 0)
                        {
                            e.Value = pw.Name = correctedValue;
                            RefactorLogger.Instance.Warning(StringUtility.Format("ChangeParameter - parameter name is wrong - {0}.", logMessage));
                            AddinMessage.Instance.Warning(GuiStrings.CHANGE_SIGNATURE_INVALID_PARAMETER_NAME, MessageBoxButtons.OK);
                            e.Cancel = true;
                        }
                    }
                    catch (Exception exc)
                    {
                        RefactorLogger.Instance.Warning(StringUtility.Format("ChangeParameter - parameter name is wrong - {0}, msg {1}.", logMessage, exc.Message));
                        AddinMessage.Instance.Warning(GuiStrings.CHANGE_SIGNATURE_INVALID_PARAMETER_NAME, MessageBoxButtons.OK);
                        e.Value = oldValue;
                        e.Cancel = true;
                        return;
                    }
                }
                else if (e.Column.Key == "ParameterType")
                {
                    string logMessage = StringUtility.Format("Parameter Name = {0}, oldDataType = {1}, newDataType = {2}, defaultValue = {3}", pw.Name, oldValue, newValue, pw.DefaultValue);

                    try
                    {
                        string correctedValue = ParameterValidation.Instance.ValidateDataType(newValue);
                        // A type containing ':' is accepted only if it matches one of the add-in's
                        // user-defined types, compared case-insensitively; otherwise the old type
                        // is restored.
                        if (newValue.Contains(":"))
                        {
                            bool udd = false;
                            foreach (string uddt in s_addin.UserDefinedDataTypes)
                            {
                                if (StringUtility.Compare(uddt, newValue, true) == 0)
                                {
                                    udd = true;
                                    break;
                                }
                            }
                            if (!udd)
                            {
                                e.Value = pw.ParameterType = oldValue;
                                RefactorLogger.Instance.Warning(StringUtility.Format("ChangeParameter - parameter type is wrong for UDT - {0}.", logMessage));
                                AddinMessage.Instance.Warning(GuiStrings.CHANGE_SIGNATURE_INVALID_DATA_TYPE, MessageBoxButtons.OK);
                                e.Cancel = true;
                            }

                            // now update for default value
                            try
                            {
                                // The existing default is re-validated against the base type after
                                // ':' of the accepted type, or of the old type when the new one
                                // was rejected. The result is written into cell index 2, and a
                                // failed check clears the wrapper's default. The early return then
                                // skips the non-user-type checks.
                                string DataType = udd ? correctedValue : oldValue;

                                if (DataType.Contains(":"))
                                {
                                    DataType = DataType.Substring(StringUtility.IndexOf(DataType, ":") + 1);
                                }
                                string defDefaultValue = ParameterValidation.Instance.ValidateDefaultValue(pw.DefaultValue, new DataTypeInfo(DataType), s_addin.GetSqlConnection());

                                gexParameters.GetRow().Cells[2].Value = defDefaultValue;
                            }
                            catch
                            {
                                pw.DefaultValue = string.Empty;
                            }
                            return;
                        }

                        // For other types, a corrected name from ValidateDataType that differs
                        // beyond case replaces the entry, with a warning and Cancel.
                        if (StringUtility.Compare(correctedValue, newValue, true) != 0)
                        {
                            e.Value = pw.ParameterType = correctedValue;
                            RefactorLogger.Instance.Warning(StringUtility.Format("ChangeParameter - parameter type is wrong - {0}.", logMessage));
                            AddinMessage.Instance.Warning(GuiStrings.CHANGE_SIGNATURE_INVALID_DATA_TYPE, MessageBoxButtons.OK);
                            e.Cancel = true;
                        }

                        // now update for default value
                        try
                        {
                            // The default is then re-checked against the corrected type and
                            // written into cell index 2. If that check throws, the wrapper's
                            // default is cleared.
                            string defDefaultValue = ParameterValidation.Instance.ValidateDefaultValue(pw.DefaultValue, new DataTypeInfo(correctedValue), s_addin.GetSqlConnection());

                            gexParameters.GetRow().Cells[2].Value = defDefaultValue;
                        }
                        catch
                        {
                            pw.DefaultValue = string.Empty;
                        }

                    }
                    catch (Exception exc)
                    {
                        // If ValidateDataType or anything else in this branch throws, the old type
                        // is restored and the edit is rejected.
                        RefactorLogger.Instance.Warning(StringUtility.Format("ChangeParameter - parameter type is wrong - {0}, msg {1}.",logMessage, exc.Message));
                        AddinMessage.Instance.Warning(GuiStrings.CHANGE_SIGNATURE_INVALID_DATA_TYPE, MessageBoxButtons.OK);
                        e.Value = oldValue;
                        e.Cancel = true;
                        return;
                    }
                }
        }

        private void GexParametersCurrentCellChanged( object sender, EventArgs e)
        {
            SetButtonState();
        }

        /// <summary>
        /// Shows an empty or "NULL" default in cell index 2 in gray and in upper case, so "null"
        /// displays as "NULL"; any other value keeps the normal style, and non-record rows are
        /// skipped.
        /// </summary>
        private void GexParametersFormattingRow(object sender, RowLoadEventArgs e)
        {
            if (e.Row.RowType != RowType.Record)
            {
                return;
            }

            string val = e.Row.Cells[2].Text;
            if (! string.IsNullOrEmpty(val) && StringUtility.Compare( val, "NULL", true) != 0)
            {
                return;
            }

            GridEXFormatStyle style = new GridEXFormatStyle();
            style.ForeColor = Color.Gray;
            e.Row.Cells[2].FormatStyle = style;
            e.Row.Cells[2].Text = StringUtility.ToUpper( val );
        }

        /// <summary>
        /// A click on any column button removes the current parameter. After removal the index is
        /// clamped to the new last row. Removing c from [a,b,c] selects b, and removing a selects b
        /// at index 0. When the last remaining row is removed, the index becomes -1 and no position
        /// is set.
        /// </summary>
        private void GexParametersColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            int index = -1;
            try
            {
                bsParameterList.EndEdit();

                if (bsParameterList.Current == null)
                {
                    return;
                }

                ParameterWraper pw = (ParameterWraper)bsParameterList.Current;
                if (pw == null)
                {
                    return;
                }

                index = m_currentParameters.IndexOf(pw);

                bsParameterList.DataSource = null;
                m_currentParameters.Remove(pw);
            }
            finally
            {
                if (index >= m_currentParameters.Count)
                {
                    index = m_currentParameters.Count - 1;
                }
                bsParameterList.DataSource = m_currentParameters;
                if (index < m_currentParameters.Count)
                {
                    bsParameterList.Position = index;
                }

                ResetGUIWarningAndResults();
                SetButtonState();
            }
        }

        /// <summary>
        /// Only a click on the "Remove" column header acts, and it empties the whole list by
        /// rebinding around a Clear.
        /// </summary>
        private void GexParametersColumnHeaderClick(object sender, ColumnActionEventArgs e)
        {
            if (e.Column.Key != "Remove")
            {
                return;
            }

            bsParameterList.DataSource = null;
            m_currentParameters.Clear();
            bsParameterList.DataSource = m_currentParameters;
        }

        /// <summary>
        /// Applies the same removal and reselection as GexParametersColumnButtonClick to the
        /// current row.
        /// </summary>
        private void BtnRemoveClick(object sender, EventArgs e)
        {
            int index = -1;
            try
            {
                bsParameterList.EndEdit();

                if (bsParameterList.Current == null)
                {
                    return;
                }

                ParameterWraper pw = (ParameterWraper)bsParameterList.Current;
                if (pw == null)
                {
                    return;
                }

                index = m_currentParameters.IndexOf(pw);

                bsParameterList.DataSource = null;
                m_currentParameters.Remove(pw);
            }
            finally
            {
                if (index >= m_currentParameters.Count)
                {
                    index = m_currentParameters.Count - 1;
                }
                bsParameterList.DataSource = m_currentParameters;
                if (index < m_currentParameters.Count)
                {
                    bsParameterList.Position = index;
                }

                ResetGUIWarningAndResults();
                SetButtonState();
            }
        }

        /// <summary>
        /// Applies the same gate, change and validity checks as BtnOpenScriptClick but only fills
        /// the preview and keeps the form open. When nothing changed or the list is invalid it does
        /// nothing, and exceptions are only logged.
        /// </summary>
        private void BrnPreviewClick(object sender, EventArgs e)
        {
            try
            {
                if (!AddinMessage.Instance.IsBtnActionAllowed(btnPreview))
                {
                    return;
                }

                if (ParametersWasThereAnyChange && ParametersAreAllValid)
                {
                    if (!GenerateChangeParameterScript())
                    {
                        return;
                    }

                    refPreviewWarnings.InitRefactorPreviewWarningsSequencesDependenciesControl(RefactoringType.ChangeParameters, s_addin, GenerateSignatureForObject());
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info(GuiStrings.removeParameterErrorGeneral, exc.Message);
                RefactorLogger.Instance.Exception(exc);
            }
        }
        #endregion
    }
}
