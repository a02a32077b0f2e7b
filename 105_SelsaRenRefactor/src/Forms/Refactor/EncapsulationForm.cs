/*
 * Collects a schema and a new object name for turning a piece of SQL script into a stored
 * procedure, scalar function, table-valued function or view, then generates and previews the
 * script for it. The constructor stores the script, selection, connection details and target kind,
 * and creates the shared AddinWrapper that does the actual work. Shown loads the schema list once.
 * The Preview and Create buttons run CheckConditionSchemaName, which validates the input, checks
 * that no object with the name exists, and then calls GenerateChangeScript to fill the parameter
 * grid and script preview. After the dialog closes, the caller reads RefactorResult,
 * ModifiedSource, ModifySourceScript and OpenQueryInNewQe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Refactor.Helpers.Refactor;
using SelsaRen.Refactor.Helpers;
using SelsaRen.Refactor.Properties;
using Janus.Windows.GridEX;
using Session = SelsaRen.Common.Formatting.Helpers.Session;
using VisualStyle = Janus.Windows.GridEX.VisualStyle;

namespace SelsaRen.Refactor.Forms.Refactor
{
    /// <summary>
    /// EncapsulationForm.
    /// </summary>
    internal partial class EncapsulationForm : SelsaRen.Common.Metro.MetroForm
    {
        #region Private fields

        /// <summary>
        /// Set by Preview so that the next edit of the name discards the generated grid and script,
        /// which then no longer match the name.
        /// </summary>
        private bool m_firstTextChangeAfterCodeGeneration = false;
        /// <summary>
        /// Trimmed name and schema as last read by CheckConditionSchemaName; GenerateChangeScript
        /// uses these rather than the controls.
        /// </summary>
        private string m_newName = string.Empty;
        private string m_newSchema = string.Empty;
        /// <summary>
        /// Bound to cmbSchemas in EncapsulationFormShown; empty until the form is first shown.
        /// </summary>
        private List<string> m_schemas = new List<string>();
        private readonly string m_inputScript;
        private readonly string m_inputSelectedScript;
        /// <summary>
        /// Output of ProcessEncapsulate; reset to an empty string before every generation attempt.
        /// </summary>
        private string m_modifiedSource = "";
        /// <summary>
        /// Editor passed to ProcessEncapsulate; stays null when the caller gives no editor.
        /// </summary>
        private readonly ActiproSoftware.SyntaxEditor.SyntaxEditor m_sourceTextBox;
        private readonly EncapsulateType m_encapsulateType = EncapsulateType.StoredProcedure;
        private readonly string m_server;
        private readonly string m_database;
        private readonly string m_username;
        private readonly string m_password;
        private bool m_firstTime = true;
        /// <summary>
        /// The bottom and top points are passed through unchanged to ProcessEncapsulate, the bottom
        /// point twice.
        /// </summary>
        private readonly Point m_bottomPoint;
        private readonly Point m_topPoint;
        /// <summary>
        /// Rows shown in gexParameters; rebuilt from the generated script by ExtractParameters.
        /// </summary>
        private readonly List<Parameter> m_parameters = new List<Parameter>();
        /// <summary>
        /// Static, so every instance shares one wrapper, and each new form replaces it;
        /// RefactorResult reads through it.
        /// </summary>
        private static AddinWrapper s_addin;
        
        /// <summary>
        /// Becomes true only when the Create script button succeeds in BTNOkClick.
        /// </summary>
        private bool m_openQueryInNewQe = false;

        #endregion

        #region Class constructors

        /// <summary>
        /// Initialize a new instance of the EncapsulationForm class with specified parameters.
        /// </summary>
        /// <param name="text">Script.</param>
        /// <param name="sourceTextBox"></param>
        /// <param name="selectedText"></param>
        /// <param name="bottomPoint"></param>
        /// <param name="topPoint"></param>
        /// <param name="server">Server name.</param>
        /// <param name="database">Database name.</param>
        /// <param name="userName">Username used in authentification.</param>
        /// <param name="password">Password used in authentification.</param>
        /// <param name="encType"></param>
        public EncapsulationForm(string text, ActiproSoftware.SyntaxEditor.SyntaxEditor sourceTextBox, 
            string selectedText, Point bottomPoint, Point topPoint, string server, string database, 
            string userName, string password, EncapsulateType encType)
        {
            InitializeComponent();
            // The refactor engine is initialised here, before any schema lookup or script
            // generation uses the shared wrapper.
            MetroMessageBox.TurnOn();
            Icon = Properties.Resources.Icon;
            s_addin = new AddinWrapper();
            m_inputScript = text;
            m_inputSelectedScript = selectedText;
            m_server = server;
            m_database = database;
            m_username = userName;
            m_password = password;
            m_bottomPoint = bottomPoint;
            m_topPoint = topPoint;

            m_encapsulateType = encType;

            s_addin.ForceInitRefactor();
            if (sourceTextBox != null)
            {
                m_sourceTextBox = sourceTextBox;
            }
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Handled System.Eventhandler event.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void EncapsulationFormLoad(object sender, EventArgs e)
        {
            // The form icon is shown only when Helper.CallerId is RefactorCallerId.UI; any other caller gets a form
            // without an icon.
            ShowIcon = Helper.CallerId == RefactorCallerId.UI;
            // The tooltips, icon and header depend only on m_encapsulateType, which is fixed by
            // the time Load runs.
            toolTip2.SetToolTip(btnPreview, Properties.GuiStrings.GUI_ENCAPSULATE_AS_GENERATE_PREVIEW_TOOLTIP);

            SetIconTitleAndToolTip();

            // Clearing the name and passing its current error text to SetButtonTags puts the
            // bottom buttons in the no-valid-name state from the start.
            edtNewName.Text = string.Empty;
            edtNewName.Focus();
            SetButtonTags(errProvider.GetError(edtNewName));
        }

        protected override string GetFullHelpUrl()
        {
            return Properties.HelpLinks.HELP_ENCAPSULATE_AS_VIEW;
        }

        #endregion

        #region Getters

        /// <summary>
        /// Gets Refactor result.
        /// </summary>
        public string RefactorResult
        {
            // Reads the shared wrapper, so this is whatever the last ProcessEncapsulate call left
            // there, possibly rewritten by ChangeModifedText.
            get { return s_addin.RefactorResult; }
        }

        public bool ModifySourceScript
        {
            // The caller reads the checkbox after closing, so it reports the final state, not the
            // state when the script was generated.
            get { return chkModifySourceScript.Checked; }
        }

        public string ModifiedSource
        {
            get { return m_modifiedSource; }
        }

        public bool OpenQueryInNewQe
        {
            get { return m_openQueryInNewQe; }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Set the Tag for all bottom buttons
        /// </summary>
        /// <param name="tag">Button tag value.</param>
        private void SetButtonTags(string tag)
        {
            // Each bottom button's Tag holds the current name error text, so all three carry the
            // same validation state; a null or empty tag also clears every error icon.
            btnEncapsulateNow.Tag = tag;
            btnPreview.Tag = tag;
            btnOpenScript.Tag = tag;

            if (string.IsNullOrEmpty(tag))
            {
                errProvider.Clear();
            }
        }

        private void EdtNewNameTextChanged(object sender, EventArgs e)
        {
            // Only the first edit after a preview clears the grid and script; later edits just
            // revalidate the name.
            if (m_firstTextChangeAfterCodeGeneration)
            {
                m_firstTextChangeAfterCodeGeneration = false;
                ClearGui();
                errProvider.Clear();
            }
            CheckOnlyIsNewNameEmpty();
        }

        private void CheckOnlyIsNewNameEmpty()
        {
            // A name made only of whitespace counts as empty here, because the text is trimmed
            // before comparison.
            if (StringUtility.Compare(edtNewName.Text.Trim(), string.Empty) == 0)
            {
                errProvider.SetError(edtNewName, Properties.GuiStrings.encapsulateAsInvalidNameWarning);
                SetButtonTags(errProvider.GetError(edtNewName));
                edtNewName.Focus();
            }
            else
            {
                SetButtonTags(null);
            }
        }

        /// <summary>
        /// Wired to the Create script button. It validates and generates in preview mode, then
        /// closes with OK and asks the caller to open the result in a new query window.
        /// </summary>
        private void BTNOkClick(object sender, EventArgs e)
        {
            if (!AddinMessage.Instance.IsBtnActionAllowed(btnOpenScript))
            {
                return;
            }
            if (CheckConditionSchemaName(true, true))
            {
                m_openQueryInNewQe = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // On failure the form stays open and the buttons take the error text now set on
                // the name box.
                SetButtonTags(errProvider.GetError(edtNewName));
            }

        }

        private void EncapsulationFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether through OK, Cancel or an error path.
            s_addin.FreeScripterConnection();
        }

        private void EncapsulationFormShown(object sender, EventArgs e)
        {
            // Shown can fire again, for example after the form is re-shown; the schema list is
            // loaded only the first time.
            if (!m_firstTime)
            {
                return;
            }

            // Unlike the existence check in CheckConditionSchemaName, this session carries the
            // username and password.
            Session currentSession = new Session(m_server, m_database, m_username, m_password, null);

            m_schemas = s_addin.GetSchemas(RefactoringType.EncapsulateAsSp, currentSession);
            

            cmbSchemas.DataSource = m_schemas;
            // Preselects dbo when the list contains it; otherwise the combo keeps its own default
            // selection.
            cmbSchemas.SelectedValue = "dbo";

            m_firstTime = false;
            // Called after binding so that the error icon appears at once for the empty name
            // field.
            CheckOnlyIsNewNameEmpty();
        }

        private void SetIconTitleAndToolTip()
        {
            string toolTipText = string.Empty;

            // An encapsulate type with no case here leaves the designer's placeholder header, no
            // icon and an empty tooltip.
            switch (m_encapsulateType)
            {
                case EncapsulateType.StoredProcedure:
                    picbIcon.Image = SqlIcons.Procedure_32;
                    lblCurrentEncapsulationType.Text = GuiStrings.GUI_ENC_HEADER_SP;
                    toolTipText = GuiStrings.GUI_ENC_MOD_TOOLTIP_SP;
                    break;
                case EncapsulateType.ScalarFunction:
                    picbIcon.Image = SqlIcons.Function_32;
                    lblCurrentEncapsulationType.Text = GuiStrings.GUI_ENC_HEADER_SCALAR_F;
                    toolTipText = GuiStrings.GUI_ENC_MOD_TOOLTIP_SCALAR_F;
                    break;
                case EncapsulateType.TableValuedFunction:
                    picbIcon.Image = SqlIcons.Function_32;
                    lblCurrentEncapsulationType.Text = GuiStrings.GUI_ENC_HEADER_TABLE_F;
                    toolTipText = GuiStrings.GUI_ENC_MOD_TOOLTIP_TABLE_F;
                    break;
                case EncapsulateType.View:
                    picbIcon.Image = SqlIcons.View_32;
                    lblCurrentEncapsulationType.Text = GuiStrings.GUI_END_HEADER_VIEW;
                    toolTipText = GuiStrings.GUI_ENC_MOD_TOOLTIP_VIEW;
                    break;
            }

            picInfo.Image = CommonIcons.Tip_16;
            toolTip1.UseFading = true;
            // The resource text holds the four characters backslash, r, backslash, n rather than a
            // real line break; they are turned into Environment.NewLine here.
            toolTipText = toolTipText.Replace("\\r\\n", Environment.NewLine);
            toolTip1.SetToolTip(picInfo, toolTipText);
        }


        /// <summary>
        /// Runs the generated RefactorResult against the stored server and database, and closes
        /// with Yes only if Helper.ExecuteSqlQuery reports success.
        /// </summary>
        private void BtnEncapsulateNowClick(object sender, EventArgs e)
        {
            try
            {
                if (!AddinMessage.Instance.IsBtnActionAllowed(btnEncapsulateNow))
                {
                    return;
                }

                // The two-argument overload generates in non-preview mode before anything is
                // executed.
                if (CheckConditionSchemaName(true))
                {
                    if(Helper.ExecuteSqlQuery(this, m_server, m_database, m_username, m_password,
                            RefactorResult, Icon,
                            GuiStrings.DBERRORS_SCRIPT_EXEC_RESULTS_TITLE, this))
                    {
                        DialogResult = DialogResult.Yes;
                        Close();
                    }
                }
                else
                {
                    SetButtonTags(errProvider.GetError(edtNewName));
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("EncapsulateAs: btnEncapsulateNow - ");
                RefactorLogger.Instance.Exception(exc);
                // When the caller id is RefactorCallerId.UI, an error cancels the dialog. For any other caller it is
                // logged and then rethrown to that caller.
                if (Helper.CallerId == RefactorCallerId.UI)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Changing the schema makes any generated preview stale, so it is discarded and only the
        /// name and schema are revalidated, without generating a script.
        /// </summary>
        private void CmbSchemasSelectedIndexChanged(object sender, EventArgs e)
        {
            errProvider.Clear();
            ClearGui();
            CheckConditionSchemaName(false);
        }

        private void GexParametersFormattingRow(object sender, RowLoadEventArgs e)
        {
            // DataRow is one of the Parameter objects bound in ExtractParameters; null rows are
            // left unformatted.
            Parameter param = ((Parameter)e.Row.DataRow);
            if (param == null)
            {
                return;
            }

            // A fresh style is set on each formatted row, so every row starts from default
            // formatting.
            e.Row.RowStyle = new GridEXFormatStyle();

            // The type comparison ignores case; ExtractParameters always writes "Input", so parsed
            // rows take this branch.
            if (StringUtility.Compare(param.ParameterType, "Input", true) == 0)
            {
                e.Row.Cells[0].Image = SqlIcons.Parameter_pocedure_16;
            }
            else if (StringUtility.Compare(param.ParameterType, "Output", true) == 0)
            {
                e.Row.Cells[0].Image = SqlIcons.Parameter_pocedure_16;
            }
        }

        private void PicInfoMouseEnter(object sender, EventArgs e)
        {
            // The tooltip is active only while the pointer is over the info picture.
            toolTip1.Active = true;
        }

        private void PicInfoMouseLeave(object sender, EventArgs e)
        {
            toolTip1.Active = false;
        }

        private void ClearGui()
        {
            // Empties both the parameter grid and the generated-script control; the wrapper's
            // RefactorResult is not reset here.
            gexParameters.DataSource = null;
            refGeneratedScript.InitGeneratedScriptControl(null);
        }

        /// <summary>
        /// Used where generation, when asked for, must run in non-preview mode.
        /// </summary>
        private bool CheckConditionSchemaName(bool prepareScript)
        {
            return CheckConditionSchemaName(prepareScript, false);
        }
        
        /// <summary>
        /// The checks run in this order: schema selected, name not empty, name at most 128
        /// characters; the first failure sets its error, focuses its control and returns false. For
        /// example, a name of "   " trims to "" and fails the second check. With prepareScript
        /// false it stops after validation.
        /// </summary>
        private bool CheckConditionSchemaName(bool prepareScript, bool isForPreviewOrOpenScript)
        {
            errProvider.Clear();

            m_newName = edtNewName.Text.Trim();
            m_newSchema = string.Empty;
            if (cmbSchemas.SelectedIndex > -1)
            {
                // The displayed text of the selected item is used, trimmed; with no selection the
                // schema stays empty and fails the next check.
                m_newSchema = cmbSchemas.Text.Trim();
            }

            if (m_newSchema == null || m_newSchema.Length == 0)
            {
                errProvider.SetError(cmbSchemas, Properties.GuiStrings.encapsulateAsInvalidSchemaWarning);
                cmbSchemas.Focus();
                return false;
            }

            if(m_newName == null || m_newName.Length == 0)
            {
                errProvider.SetError(edtNewName, Properties.GuiStrings.encapsulateAsInvalidNameWarning);
                edtNewName.Focus();
                return false;
            }

            if (m_newName.Length > 128)
            {
                errProvider.SetError(edtNewName, GuiStrings.ALL_REAFCTORS_OBJECT_NAME_MAX_LENGHT);
                edtNewName.Focus();
                return false;
            }

            errProvider.Clear();

            if(!prepareScript)
            {
                return true;
            }

            // This existence check builds a session without credentials and a node that holds only
            // the schema and name.
            Session currentSession = new Session(m_server, m_database, null, null, null);
            SqlNode node = new SqlNode(m_newName, m_newSchema, string.Empty, string.Empty, string.Empty, string.Empty, currentSession);

            if (!s_addin.DoesObjectExists(RefactoringType.EncapsulateAsSp, node))
            {
                // The name is free, so the result now depends on whether the script generates.
                return GenerateChangeScript(isForPreviewOrOpenScript);
            }

            // The name is taken: the qualified schema.name is put in the error text, and the
            // buttons take that error.
            string encapsulateAsObjectExists = StringUtility.Format(Properties.GuiStrings.encapsulateObjectWithNameExists, Helper.GetQualifiedName(m_newSchema, m_newName));
            errProvider.SetError(edtNewName, encapsulateAsObjectExists);
            edtNewName.Focus();
            
            SetButtonTags(errProvider.GetError(edtNewName));
            return false;
        }

        private bool GenerateChangeScript(bool isForPreview)
        {
            // The WaitingOperation stays in effect until the using block ends, including the
            // return and catch paths.
            using (new WaitingOperation(this))
            {
                try
                {
                    m_modifiedSource = "";
                    if (!isForPreview)
                    {
                        s_addin.ProcessEncapsulate(m_inputScript, m_newSchema,
                            m_newName, m_encapsulateType, m_sourceTextBox,
                            chkModifySourceScript.Checked, true, m_inputSelectedScript,
                            m_bottomPoint, m_bottomPoint, m_topPoint, out m_modifiedSource);
                    }
                    else
                    {
                        s_addin.ProcessEncapsulate(m_inputScript, m_newSchema,
                            m_newName, m_encapsulateType,  m_sourceTextBox,
                            chkModifySourceScript.Checked, true, m_inputSelectedScript,
                            m_bottomPoint, m_bottomPoint, m_topPoint, out m_modifiedSource);
                    }

                    // When the wrapper produced no result, the trimmed input script is used
                    // instead, so the check below then turns on the input.
                    string refactorResult = s_addin.RefactorResult == null ? m_inputScript.Trim() : s_addin.RefactorResult;

                    // Generation counts as a success only if the result is more than line breaks
                    // and the input script is not empty; otherwise the name box shows the
                    // not-applicable message.
                    if (refactorResult != null && refactorResult.Replace("\r\n", string.Empty).Length != 0 && !string.IsNullOrEmpty(m_inputScript))
                    {
                        // With "modify source" unchecked, the "-- Modified source:" header is
                        // relabelled in both the local copy and the wrapper's stored result, so
                        // the preview and RefactorResult agree.
                        if (!chkModifySourceScript.Checked)
                        {
                            refactorResult = ChangeModifedText(refactorResult);
                            s_addin.RefactorResult = ChangeModifedText(s_addin.RefactorResult);
                        }

                        // Parameters are parsed from the possibly relabelled text, while the
                        // preview control shows the wrapper's result.
                        ExtractParameters(refactorResult);
                        refGeneratedScript.InitGeneratedScriptControl(s_addin.RefactorResult);

                        return true;
                    }
                    else
                    {
                        errProvider.SetError(edtNewName, GuiStrings.guiEncapsulationCodeNotApplicable);
                        SetButtonTags(errProvider.GetError(edtNewName));
                        return false;
                    }
                }
                catch (Exception exception)
                {
                    string statusMsg = string.Empty;
                    string inputParameters;
                    // Only parameter errors reported by Helper and the listed known messages reach
                    // the name box. Any other exception leaves statusMsg empty, so SetError clears
                    // the error icon and the failure appears only in the log.
                    if(Helper.AreInputParameterIncorrect(exception.Message, out inputParameters))
                    {
                        statusMsg = inputParameters;
                    }
                    else if (exception.Message.Contains("Errors were found in the script selected")
                        || exception.Message.Contains("Highlighted text is not a part of")
                        || exception.Message.Contains("Selected text contains several blocks with "
                                                      + "GO statements or does not contain any statement.")
                        || exception.Message.Contains("Cannot encapsulate the 'CREATE PROCEDURE' statement.")
                        || exception.Message.Contains("Cannot encapsulate the 'CREATE VIEW' statement.")
                        || exception.Message.Contains("Cannot encapsulate the 'CREATE FUNCTION' statement."))
                    {
                        statusMsg = exception.Message;
                        RefactorLogger.Instance.Info(GuiStrings.encapsulateAsErrorGeneratePreview);
                        RefactorLogger.Instance.Exception(exception);
                    }
                    else
                    {
                       RefactorLogger.Instance.Info(GuiStrings.encapsulateAsErrorGeneratePreview);
                       RefactorLogger.Instance.Exception(exception);
                    }

                    errProvider.SetError(edtNewName, statusMsg);
                    SetButtonTags(errProvider.GetError(edtNewName));

                    // After a failure the preview shows the untouched input under the same header
                    // that a non-modifying result would carry.
                    StringBuilder originalScriptText = new StringBuilder();
                    originalScriptText.AppendLine("-- Unmodified source:");
                    originalScriptText.AppendLine(m_inputScript);
                    refGeneratedScript.InitGeneratedScriptControl(originalScriptText.ToString());
                    return false;
                }
            }
        }

        private string ChangeModifedText(string text)
        {
            // Only that exact header text is replaced; every occurrence is changed and the rest of
            // the text is kept as is.
            return text.Replace("-- Modified source:", "-- Unmodified source:");
        }

        private void ExtractParameters(string proc)
        {
            // Old rows are dropped first, so a parse failure leaves the grid holding only what was
            // collected before the error.
            gexParameters.DataSource = null;
            m_parameters.Clear();
            try
            {
                // Keeps the text up to the first "AS", then from the first "(" within it, which is
                // taken to be the parameter list. If either is missing the Substring call throws,
                // and the catch below logs a warning.
                proc = proc.Substring(0, StringUtility.IndexOf(proc, "AS"));
                proc = proc.Substring(StringUtility.IndexOf(proc, "("));
                if (!string.IsNullOrEmpty(proc))
                {
                    proc = proc.Replace("\t", " ").Replace("\r\n", "");
                    // Example: "(@id int, @name [varchar](50))" gives the matches "id int" and
                    // "name [varchar]"; the "@" is excluded by the lookbehind, and a size in
                    // brackets is not captured.
                    Regex paramsRegEx = new Regex(@"(?<=\@)\S*\s*\[*\w*\]*"); // @name varchar(someNumber)
                    foreach (Match match in paramsRegEx.Matches(proc))
                    {
                        Regex oneOrmoreSpaces = new Regex(@"\s+");
                        // Runs of whitespace collapse to one space, so the name becomes the first
                        // token and the type the second.
                        string[] split = oneOrmoreSpaces.Replace(match.Value, " ").Split(' ');
                        if (split != null || split.GetLength(0) > 0)
                        {
                            Parameter param;
                            if (split.GetLength(0) > 1)
                            {
                                string paramType = split[1];
                                // Strips one trailing "]" and then one leading "[": "[varchar]"
                                // becomes "[varchar" and then "varchar".
                                if (StringUtility.EndsWith(paramType, "]"))
                                {
                                    paramType = paramType.Substring(0, paramType.Length - 1);
                                }
                                if (StringUtility.StartsWith(paramType, "["))
                                {
                                    paramType = paramType.Substring(1, paramType.Length - 1);
                                }
                                param = new Parameter(split[0], "Input", paramType);
                            }
                            else
                            {
                                // A match with no type token gives a parameter with an empty data
                                // type.
                                param = new Parameter(split[0], "Input", string.Empty);
                            }
                            
                            RefactorLogger.Instance.Info(StringUtility.Format("Added encapsulateAs parameter: {0}", param));
                            m_parameters.Add(param);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Warning(StringUtility.Format("Encapsulate: Extract parameters threw an error: {0}", exc.Message));
            }

            // Rebinding and Refetch show the new list, which is empty when nothing was parsed.
            gexParameters.DataSource = m_parameters;
            gexParameters.Refetch();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (!AddinMessage.Instance.IsBtnActionAllowed(btnPreview))
            {
                return;
            }
            // Set before validation, so even a failed preview makes the next name edit clear the
            // grid and script.
            m_firstTextChangeAfterCodeGeneration = true;
            // Preview runs the full check with generation in preview mode, which fills the grid
            // and the script control on success.
            if (CheckConditionSchemaName(true, true))
            {
                SetButtonTags(errProvider.GetError(edtNewName));
            }
            else
            {
                SetButtonTags(errProvider.GetError(edtNewName));
                AddinMessage.Instance.IsBtnActionAllowed(btnPreview); 
            }
        }
        #endregion

        #region Private classes
        /// <summary>
        /// Immutable row type for the parameter grid; ToString supplies the text written to the log
        /// when a parameter is added.
        /// </summary>
        private class Parameter
        {
            private readonly string m_name;
            private readonly string m_parameterType;
            private readonly string m_dataType;

            public string Name
            {
                get { return m_name; }
            }

            public string ParameterType
            {
                get { return m_parameterType; }
            }

            public string DataType
            {
                get { return m_dataType; }
            }

            public Parameter(string name, string paramType, string dataType)
            {
                m_name = name;
                m_parameterType = paramType;
                m_dataType = dataType;
            }

            public override string ToString()
            {
                return StringUtility.Format("Parameter name: {0}, type: {1} and dataType: {2}",
                    Name, ParameterType, DataType);
            }
        }
        #endregion
    }
}
