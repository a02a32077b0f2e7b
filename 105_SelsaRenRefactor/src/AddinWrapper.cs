/*
 * Connects the host UI to the refactoring engine. Static entry points check a selected database
 * node or editor selection, show a message for each unsupported case, and open the matching dialog
 * with a fresh instance of this class. Each instance owns one scripter (m_scripting), which loads
 * a database's object metadata, and one engine (m_engine) built over it. InitRefactor reloads the
 * scripter only when the session's server or database differs from the cached pair, and it drops
 * the engine after every reload. Lookups assign SqlNode before loading because the connection is
 * read from SqlNode.Session. The Process methods copy the engine's result, warnings, dependencies
 * and summaries into the Refactor* properties.
 */
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Obfuscation;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor.Forms;
using SelsaRen.Refactor.Forms.FormatObjects;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Forms.Refactor;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Warning = SelsaRen.Common.Refactoring.Types.Warning;
using Location = SelsaRen.Common.Refactoring.Types.Location;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// Contains methods and properties used to work on the SelsaRen Refactor engine.
    /// </summary>
    public partial class AddinWrapper : IDisposable
    {
        #region Fields
        /// <summary>
        /// Schema that encapsulation uses when the caller passes none.
        /// </summary>
        private const string DBO_NAMESPACE = "dbo";
        /// <summary>
        /// Server and database the scripter was last reloaded for. NeedReInitScripting compares
        /// them with the current session to decide whether a reload is needed. Both are written
        /// only after a successful Reload.
        /// </summary>
        private string m_currentScripterDatabase;
        private string m_currentScripterServer;
        /// <summary>
        /// Engine built over m_scripting. It is set back to null whenever the scripter reloads, so
        /// a new one is created against the fresh metadata. It stays null when the scripter reports
        /// IsSQL2K.
        /// </summary>
        private Refactoring m_engine;
        /// <summary>
        /// Object classes the scripter loads for each refactoring type. The constructor fills this
        /// table once.
        /// </summary>
        private Dictionary<RefactoringType, IEnumerable<SqlObjClass>> m_refactorLoadOptions;
        /// <summary>
        /// Most recent refactoring type given to InitRefactor, RunRefactoring or GetSchemas.
        /// RunRefactoring branches on it, and InitScripter writes it to the load log.
        /// </summary>
        private RefactoringType m_refactorUsed;
        /// <summary>
        /// Metadata loader for one server and database. NeedReInitScripting creates it on first
        /// use, and ForceInitRefactor discards it.
        /// </summary>
        private Scripting m_scripting;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Written by the encapsulation branch of RunRefactoring. It holds the rewritten source
        /// when the user chose to modify it, and null otherwise.
        /// </summary>
        public string ModifiedSourceString { get; set; } = "";
        /// <summary>
        /// Text output of the last refactoring. Each Process method overwrites it, and most of them
        /// also return it.
        /// </summary>
        public string RefactorResult { get; set; } = string.Empty;
        /// <summary>
        /// The editor selection that the current refactoring started from. RunRefactoring and
        /// ProcessEncapsulate store it.
        /// </summary>
        public string SelectedTextFromQe { get; set; } = "";

        /// <summary>
        /// Returns a list of all SQL and user-defined data types.
        /// </summary>
        public List<string> AllDataTypes
        {
            // Builds a new list on each read: system types first, then user-defined entries in
            // owner.name:native form. Both parts read m_scripting, so the scripter must already be
            // loaded.
            get
            {
                var dataTypes = new List<string>();
                dataTypes.AddRange(SqlDataTypes);
                dataTypes.AddRange(UserDefinedDataTypes);
                return dataTypes;
            }
        }

        /// <summary>
        /// Flag to determine user checked 'Open script in new query' checkbox or not.
        /// </summary>
        public bool OpenScriptInNewQueryIsSelected { get; private set; }
        /// <summary>
        /// Starts as a node with empty names and an empty session. Methods that assign
        /// SqlNode.Session, such as GetSchemas, therefore have an object to write to before any
        /// lookup has replaced SqlNode.
        /// </summary>
        public SelsaRen.Common.Formatting.Helpers.SqlNode SqlNode { get; private set; } = new SelsaRen.Common.Formatting.Helpers.SqlNode(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new SelsaRen.Common.Formatting.Helpers.Session(string.Empty, string.Empty, string.Empty, string.Empty), null);

        /// <summary>
        /// Container for messages when running a refactoring.
        /// </summary>
        public ReadOnlyCollection<Warning> RefactorMessages { get; private set; }

        /// <summary>
        /// Container for modified objects when running a refactoring.
        /// </summary>
        public ReadOnlyCollection<ISqlObject> RefactorModifiedObjects { get; private set; }

        /// <summary>
        /// Container for result of find-unused-variables refactoring.
        /// </summary>
        public static ReadOnlyCollection<SelsaRen.Common.Formatting.SyntaxHighlighting.SyntaxError> RefactorResultForFindUnused { get; private set; }

        /// <summary>
        /// Summaries copied from the engine after each Process call. InitRefactor resets
        /// OutputOptions to None, so ProcessAddSurrogateKey requests summaries explicitly.
        /// </summary>
        public ReadOnlyCollection<Summary> RefactorSummaries { get; private set; }
        /// <summary>
        /// Follows whichever node the last lookup or RunRefactoring assigned to SqlNode.
        /// </summary>
        public SelsaRen.Common.Formatting.Helpers.Session Session => SqlNode.Session;

        /// <summary>
        /// Returns a system data types.
        /// </summary>
        public List<string> SqlDataTypes
        {
            // Reads the type names for the version reported by the loaded scripter, so
            // InitRefactor must have run first.
            get
            {
                var l = new List<string>();
                l.Sort();
                l.AddRange(Helper.GetDataTypes(m_scripting.Description.ServerVersion));
                return l;
            }
        }

        /// <summary>
        /// Returns an SQL server version used in current connection.
        /// </summary>
        public int SqlServerVersion
        {
            // Returns -1 when no scripter exists, for example right after ForceInitRefactor.
            // Otherwise it returns the version number the scripter reports, the same value
            // GetSchemas branches on.
            get
            {
                if (m_scripting == null)
                {
                    return -1;
                }

                return m_scripting.Description.ServerVersion;
            }
        }

        /// <summary>
        /// Keeps only entries of type SqlDataType and sorts the result as plain strings. For
        /// example, owner dbo, name Phone and native type varchar with precision 20 give
        /// dbo.Phone:varchar(20).
        /// </summary>
        public List<string> UserDefinedDataTypes
        {
            get
            {
                var l = new List<string>();
                foreach (var obj in m_scripting.DataTypes)
                {
                    if (obj is SqlDataType dataType)
                    {
                        l.Add(StringUtility.Format("{0}.{1}:{2}", dataType.Owner, dataType.Name, PrepareNativeDataTypeName(dataType)));
                    }
                }
                l.Sort();
                return l;
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Only fills the load-option table. Nothing connects until a lookup or Process method
        /// calls InitRefactor.
        /// </summary>
        public AddinWrapper()
        {
            this.InitialLoadOptions();
        }
        #endregion Constructors

        #region Methods

        #region Public
        /// <summary>
        /// Disposes only the engine. The scripter connection is released through
        /// FreeScripterConnection instead.
        /// </summary>
        public void Dispose()
        {
            if (m_engine != null)
            {
                m_engine.Dispose();
            }

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Any failure of the about dialog is logged and rethrown to the host.
        /// </summary>
        public static void About(IWin32Window mainWindow)
        {
            try
            {
                SelsaRen.Common.UI.Classes.ActivationUI.ShowAbout(mainWindow,
                                                                 SelsaRen.Activation.ActivationManager.Instance(null),
                                                                 SelsaRen.Activation.ActivationManager.Instance(null).NumberOfLicenses);
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
        }

        /// <summary>
        /// When the product is already activated, shows an info message and stops. Otherwise runs
        /// the activation dialog and records its outcome in a telemetry sensor.
        /// </summary>
        public static void Activate(IWin32Window mainWindow)
        {
            if (SelsaRen.Activation.ActivationManager.Instance(null).State == SelsaRen.Activation.ActivationState.Activated)
            {
                SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(mainWindow, GuiStrings.ALREADY_ACTIVATED);
                return;
            }

            var sensor = new FeatureSensor("Integrator.MainMenu", "Activation");
            bool status = SelsaRen.Common.UI.Classes.ActivationUI.ShowActivation(mainWindow, SelsaRen.Activation.ActivationManager.Instance(null), false);

            // Status is Success when the activation dialog returned true and Fail otherwise.
            sensor.AddData(new Dictionary<string, string> { { "Status", status ? "Success" : "Fail" } });
            sensor.Dispose();
        }

        /// <summary>
        /// Runs a ladder of checks on the node and its table. Each failed check shows its own
        /// message and returns null. Only OK in the dialog returns its RefactorResult; any other
        /// dialog result falls through to the empty string at the end.
        /// </summary>
        public static string AddSurrogateKey(SqlNode node, IWin32Window owner)
        {
            try
            {
                RefactorLogger.Instance.Info("Refactor AddSurrogateKey is called.");
                Cursor.Current = Cursors.WaitCursor;
                if (node == null)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                // A new wrapper per call, so no scripter or engine state carries over from an
                // earlier refactoring.
                AddinWrapper addinWrapper = new AddinWrapper();
                addinWrapper.ForceInitRefactor();
                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database)
                                                      || string.IsNullOrEmpty(node.ObjectName))
                {
                    SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    var showSystemObjectError = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                addinWrapper.ForceInitRefactor();
                addinWrapper.RefactorResult = string.Empty;
                // This lookup also assigns node to addinWrapper.SqlNode and loads metadata for the
                // node's database. Load exceptions are logged inside the lookup and arrive here as
                // a null result.
                SqlObject tableObject = addinWrapper.ExtractSqlObjectByName(RefactoringType.AddSurrogateKey, node);

                if (tableObject == null)
                {
                    // When no object is found and the session uses ActiveDirectoryInteractive
                    // authentication, the not-supported message is shown instead of not-found.
                    if (node.Session.Authentication ==
                        Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_NOT_SUPPORTED_MFA);
                        return null;
                    }
                    SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, string.Format(GuiStrings.OBJECT_NOT_FOUND, node.ObjectName));
                    return null;
                }

                if (SqlHelper.Is2000Object(tableObject))
                {
                    var warningFor2000Object = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                // The pattern match yields the SqlTable that the natural-column scan and the
                // dialog need; any other object class is rejected.
                if (!(tableObject is SqlTable selectedTable))
                {
                    SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK);
                    return null;
                }

                // Only Sql2012Table carries IsFileTable, so other table classes skip this check.
                Sql2012Table table = tableObject as Sql2012Table;
                if (table != null && table.IsFileTable)
                {
                    var fileTablesError = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                // Looks the table up again by name. Null here means this second lookup did not
                // yield a table.
                List<SqlColumn> colsList = addinWrapper.ExtractSqlColumnsByName(RefactoringType.AddSurrogateKey, node);
                if (colsList == null)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK);
                    return null;
                }

                // Natural columns come back grouped, and the loop only needs their total. For
                // example, groups [a, b] and [c] give count 3.
                IList<IList<IColumn>> list = addinWrapper.GetNaturalColumnList(RefactoringType.AddSurrogateKey, selectedTable);

                int count = 0;

                foreach (IList<IColumn> item in list)
                {
                    count += item.Count;
                }

                // Null means the table has neither a primary key nor a unique constraint. A table
                // with keys but no natural columns gets the no-natural-columns warning. A table
                // without keys gets the no-primary-key warning whatever the count.
                List<SqlIndexedConstraint> keyList = CreateKeyList(selectedTable);
                if (keyList != null && count == 0)
                {
                    var naturalColumnsWarning = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, string.Format(GuiStrings.GUI_ADD_SURROGATE_KEY_NO_NATURAL_COLUMNS, node.ObjectName),
                            MessageBoxButtons.OK);
                    return null;
                }

                if (keyList == null)
                {
                    var primaryKeyWarning = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, string.Format(GuiStrings.GUI_ADD_SURROGATE_KEY_NO_PK, node.ObjectName),
                            MessageBoxButtons.OK);
                    return null;
                }

                using (SelsaRen.Refactor.Forms.Refactor.AddSurrogateKeyForm objAddSurrogateKey = new SelsaRen.Refactor.Forms.Refactor.AddSurrogateKeyForm(selectedTable, colsList, keyList, addinWrapper))
                {
                    // The normal cursor shows while the modal dialog is open. The wait cursor
                    // comes back only after OK, and finally restores the default on every path.
                    Cursor.Current = Cursors.Default;
                    if (objAddSurrogateKey.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return objAddSurrogateKey.RefactorResult;
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Error during Add surrogate key Refactor;");
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return string.Empty;
        }

        /// <summary>
        /// Checks the node and the selected procedure or function, then opens the parameter dialog.
        /// Unlike the table entry points, it returns null both for a failed check and for a dialog
        /// closed without OK.
        /// </summary>
        public static string ChangeParameters(SqlNode node, IWin32Window owner)
        {
            RefactorLogger.Instance.Info("Refactor RemoveParameter is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (node == null)
                {
                    var noNodeInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper addinWrapper = new AddinWrapper();
                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database)
                                                      || string.IsNullOrEmpty(node.ObjectName))
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    var systemObjectInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                // The wrapper is reset only after the cheap node checks above have passed.
                addinWrapper.ForceInitRefactor();
                addinWrapper.RefactorResult = string.Empty;
                // Assigns node to addinWrapper.SqlNode, which the CLR check below depends on
                // because it reads the connection and object name from SqlNode. For
                // ChangeParameters this lookup also fills ParameterValidation with the database
                // description and user-defined types.
                SqlObject selectedObject = addinWrapper.ExtractSqlObjectByName(RefactoringType.ChangeParameters, node);
                if (selectedObject == null)
                {
                    if (node.Session.Authentication ==
                        Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_NOT_SUPPORTED_MFA);
                        return null;
                    }
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS);
                    return null;
                }

                // At most one of these casts succeeds. Both being null means the object is neither
                // a procedure nor a function.
                SqlProcedure procedure = selectedObject as SqlProcedure;
                SqlFunction function = selectedObject as SqlFunction;

                if (procedure == null && function == null)
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS);
                    return null;
                }

                // Procedure and function versions are tested separately; a match on either ends
                // the flow with the same message.
                if (SqlHelper.Is2000Procedure(selectedObject))
                {
                    var warningFor2000Object = SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                if (SqlHelper.Is2000Function(selectedObject))
                {
                    var warningFor2000Object = SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                // Asks the server for the object's type code over the current session's connection
                // string. Each code handled below ends the flow with its own message. Any other
                // value continues to the dialog.
                var clrFunctionType = Helper.IsClrFunctionOfType(addinWrapper.GetSqlConnection(), addinWrapper.SqlNode.ObjectName);
                switch (clrFunctionType)
                {
                    case "AF":
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_AGGREGATE_CANNOT_MODIFY);
                        return null;
                    case "FS":
                    case "FT":
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CLR_FUNC_CANNOT_MODIFY);
                        return null;
                    case "PC":
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CLR_PROC_CANNOT_MODIFY);
                        return null;
                }

                // The dialog receives the wrapper, which by now holds a scripter and engine loaded
                // for the node's database.
                using (SelsaRen.Refactor.Forms.Refactor.RemoveParametersForm removeParametersForm = new SelsaRen.Refactor.Forms.Refactor.RemoveParametersForm(addinWrapper, selectedObject))
                {
                    if (removeParametersForm.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return removeParametersForm.RefactorResult;
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Error during Remove Parameter Refactor;");
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return null;
        }

        public static void CheckForUpdates(IWin32Window parentForm, bool isStartup)
        {
            CheckForUpdatesInternal(parentForm, isStartup);
        }

        public static void ManageUpdates(IWin32Window parentForm)
        {
            ManageUpdatesInternal(parentForm);
        }

        public static void ContactUs()
        {
            OpenBrowser(HelpLinks.CONTACT_US_URL);
        }

        /// <summary>
        /// Converts the text through the given language settings. The begin and end log entries
        /// bracket the call even when it throws, and errors are rethrown after logging.
        /// </summary>
        public static string CopySqlCodeAs(string text, LanguageSettings lang)
        {
            RefactorLogger.Instance.Info("Copy-SQL-Code-As Begin");
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                return lang.CopySql(text);
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("RefactorManager.cs, Exception in CopySqlCodeAs().");
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
            finally
            {
                RefactorLogger.Instance.Info("Copy-SQL-Code-As End");
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The four Encapsulate entry points differ only in the refactoring type passed to
        /// RefactorSql. The returned wrapper exposes RefactorResult, ModifiedSourceString and
        /// OpenScriptInNewQueryIsSelected from the encapsulation dialog.
        /// </summary>
        public static AddinWrapper EncapsulateCodeAsScalarInlineFunction(SelsaRen.Common.Formatting.Helpers.Session session, string text, string selectedText,
            Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            return RefactorSql(RefactoringType.EncapsulateAsScalarInlineFunction, session, text, selectedText, endPoint,
                bottomPoint, topPoint, owner);
        }

        public static AddinWrapper EncapsulateCodeAsStoredProcedure(SelsaRen.Common.Formatting.Helpers.Session session, string text, string selectedText,
            Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            return RefactorSql(RefactoringType.EncapsulateAsSp, session, text, selectedText, endPoint,
                bottomPoint, topPoint, owner);
        }

        public static AddinWrapper EncapsulateCodeAsTableInlineFunction(SelsaRen.Common.Formatting.Helpers.Session session, string text, string selectedText,
            Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            return RefactorSql(RefactoringType.EncapsulateAsTableInlineFunction, session, text, selectedText, endPoint,
                bottomPoint, topPoint, owner);
        }

        public static AddinWrapper EncapsulateCodeAsView(SelsaRen.Common.Formatting.Helpers.Session session, string text, string selectedText,
            Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            return RefactorSql(RefactoringType.EncapsulateAsView, session, text, selectedText, endPoint,
                bottomPoint, topPoint, owner);
        }

        /// <summary>
        /// Formats the given objects using metadata from the current scripter. SqlNode.Session must
        /// already point at the target database, as ExtractSqlCommentedObjects sets it, because
        /// InitRefactor loads from it. Engine warnings, dependencies and summaries are copied so
        /// the caller can show them afterwards.
        /// </summary>
        public string FormatObjects(List<ISqlCommentedObject> objectsList, FormattingOptions formattingOptions)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Forces one collection before the engine run and another in finally.
                GC.Collect();

                InitRefactor(RefactoringType.FormatObjects);
                MetadataHelper metadataHelper = new MetadataHelper(m_scripting);
                RefactorResult = m_engine.FormatObjects(metadataHelper, objectsList, formattingOptions);
                RefactorMessages = m_engine.Warnings;
                RefactorModifiedObjects = m_engine.Dependencies;
                RefactorSummaries = m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return RefactorResult;
        }

        /// <summary>
        /// Formats a script with a profile and reports through optional callbacks. Returns null for
        /// empty input, a null profile, a formatter exception or any syntax error. Any other
        /// exception raised inside the try is logged and also turned into null. Otherwise returns
        /// the formatted text.
        /// </summary>
        public static string FormatSql(FormattingOptions profile, string input, IWin32Window owner, Action<int> tabSize = null,
            int activeLine = 1, Action<Point> goToLine = null, Action<IList<SelsaRen.Common.Formatting.SyntaxHighlighting.SyntaxError>> highlight = null)
        {
            Cursor.Current = Cursors.WaitCursor;
            RefactorLogger.Instance.Info("Formatting SQL is called;");
            try
            {
                if (string.IsNullOrEmpty(input))
                {
                    RefactorLogger.Instance.Warning("Formatting SQL stopped: no input string");
                    return null;
                }

                if (profile == null)
                {
                    RefactorLogger.Instance.Warning("Formatting SQL stopped: profile is null");
                    return null;
                }

                string formattedOutput;
                IList<SelsaRen.Common.Formatting.SyntaxHighlighting.SyntaxError> errorList = null;
                try
                {
                    // Syntax problems come back through errorList rather than as an exception. A
                    // thrown exception is handled here with a warning and leaves formattedOutput
                    // null.
                    formattedOutput = FormattingRules.FormatSql(input, profile, out errorList);
                }
                catch (Exception ex)
                {
                    formattedOutput = null;
                    var scriptCannotBeFormattedWarning = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.SCRIPT_CANNOT_BE_FORMATTED,
                            MessageBoxButtons.OK);
                    RefactorLogger.Instance.Exception(ex);
                }

                // The tab-size callback fires only for space indentation and passes the profile's
                // spaces per tab, for example 4. Tab indentation skips the callback.
                if (tabSize != null)
                {
                    if (profile.GeneralIndentType == SelsaRen.Common.Formatting.Formatting.Enums.IndentType.Spaces)
                    {
                        tabSize(profile.GeneralSpaceCountInTab);
                    }
                }

                // Any syntax error discards the formatted text. Errors go to the highlight
                // callback if one was given, then to a modal list that can jump to lines through
                // goToLine, and null is returned.
                if (errorList != null && errorList.Count > 0)
                {
                    if (highlight != null)
                    {
                        highlight(errorList);
                    }

                    new SqlErrorsForm(errorList, activeLine)
                    {
                        GoToLine = goToLine
                    }.ShowDialog();
                    return null;
                }

                return formattedOutput;
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Requires a node with a session, a server and a non-system database before opening the
        /// object formatting dialog. Returns the dialog's FormattingString only on OK, otherwise
        /// null.
        /// </summary>
        public static string FormatSqlObjects(SqlNode node, IList<FormattingOptions> formattingOptionsList, IWin32Window owner)
        {
            RefactorLogger.Instance.Info("Refactor FormatSqlObjects is called.");
            try
            {
                if (node == null || node.Session == null)
                {
                    var noNodeInfo = SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database))
                {
                    var selectDatabaseInfo = SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, GuiStrings.SELECT_USER_DATABASE);
                    return null;
                }

                if (SqlHelper.IsSystemDatabase(node.Database))
                {
                    var systemObjectInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, string.Format(GuiStrings.USER_SELECTED_SYSTEM_DATABASE, node.Database));
                    return null;
                }

                using (SelsaRen.Refactor.Forms.FormatObjects.FormatObjectsFormDX formatObjectsForm = new SelsaRen.Refactor.Forms.FormatObjects.FormatObjectsFormDX(node.Session, formattingOptionsList))
                {
                    formatObjectsForm.ShowDialog(owner);
                    // Reads the form's DialogResult property after ShowDialog; it holds the value
                    // the dialog closed with.
                    if (formatObjectsForm.DialogResult == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return formatObjectsForm.FormattingString;
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Error during FormatSqlObjects Refactor;");
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return null;
        }

        public static void FormatSqlScripts(IWin32Window owner)
        {
            new SelsaRen.Refactor.Forms.BatchFormattingForm().ShowDialog(owner);
        }

        /// <summary>
        /// Returns connection string.
        /// </summary>
        /// <returns>Connection string.</returns>
        public string GetSqlConnection()
        {
            // Null when no node or session is set. ChangeParameters calls this only after a lookup
            // has assigned SqlNode, so the string belongs to the selected node's session.
            if (SqlNode == null || SqlNode.Session == null)
            {
                return null;
            }

            return SqlNode.Session.CurrentSession.ConnectionString;
        }

        public static void Help()
        {
            OpenBrowser(HelpLinks.HELP_ONLINE_LOCATION);
        }

        public static string ObfuscateSql(string input, ObfuscationOptions options, IWin32Window owner)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                return Obfuscator.Obfuscate(input, options);
            }
            catch (Exception ex)
            {
                SelsaRen.Common.UI.Forms.MetroMessage
                .Warning(owner, "SQL script can't be obfuscated. Please ensure that you have entered a valid SQL script.", MessageBoxButtons.OK);

                RefactorLogger.Instance.Exception(ex);
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public static void ProductPage()
        {
            OpenBrowser(HelpLinks.PRODUCT_PAGE_URL);
        }

        /// <summary>
        /// When RunRefactoring returns early, the result is the original selection, because
        /// RunRefactoring sets RefactorResult to it first.
        /// </summary>
        public static string QualifyObjectNames(SelsaRen.Common.Formatting.Helpers.Session session, string text, string selectedText,
           Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            return RefactorSql(RefactoringType.QualifyName, session, text, selectedText, endPoint, bottomPoint, topPoint,
                owner).RefactorResult;
        }

        /// <summary>
        /// Requires a user table that has both primary and foreign keys, with at least one foreign
        /// key pointing to another table, then opens the link dialog. Failed checks return null; a
        /// dialog closed without OK returns an empty string.
        /// </summary>
        public static string ReplaceOneToManyRelationship(SqlNode node, IWin32Window owner)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                RefactorLogger.Instance.Info("Refactor ReplaceOneToManyRelationship is called.");
                if (node == null)
                {
                    var noNodeInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper addinWrapper = new AddinWrapper();
                addinWrapper.ForceInitRefactor();

                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database) ||
                    string.IsNullOrEmpty(node.ObjectName))
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                    .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    var systemObjectInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                addinWrapper.ForceInitRefactor();
                addinWrapper.RefactorResult = string.Empty;
                SqlObject selectedObject =
                    addinWrapper.ExtractSqlObjectByName(RefactoringType.AddSurrogateKey, node);
                if (selectedObject == null)
                {
                    if (node.Session.Authentication ==
                        Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_NOT_SUPPORTED_MFA);
                        return null;
                    }
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY);
                    return null;
                }

                if (SqlHelper.Is2000Object(selectedObject))
                {
                    var warningFor2000Object = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                SqlTable selectedTable = selectedObject as SqlTable;
                if (selectedTable == null)
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY);
                    return null;
                }

                Sql2012Table table = selectedTable as Sql2012Table;
                if (table != null && table.IsFileTable)
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED);
                    return null;
                }

                // The combined case is tested first, so a table lacking both kinds of key gets the
                // one message that covers both.
                if (selectedTable.ForeignKeys.Count == 0 && selectedTable.PrimaryKeys.Count == 0)
                {
                    var misingPkFkInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_PK_FK);
                    return null;
                }

                if (selectedTable.ForeignKeys.Count == 0)
                {
                    var missingFkInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_FK);
                    return null;
                }

                if (selectedTable.PrimaryKeys.Count == 0)
                {
                    var missingPkInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_PK);
                    return null;
                }

                // Stays true only if every foreign key references a table with the same name as
                // the selected one, compared without schema. A table whose only key points to
                // itself stops here, while one more key to another table lets it through.
                bool selfOnly = true;

                foreach (SqlForeignKey fk in selectedTable.ForeignKeys)
                {
                    if (StringUtility.Compare(fk.RefTable.Name, selectedTable.Name) != 0)
                    {
                        selfOnly = false;
                    }
                }
                if (selfOnly)
                {
                    var onlyFkSelf = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_ONLY_SF);
                    return null;
                }

                using (CopyOneToManyLinksFormDX objOneToMany = new CopyOneToManyLinksFormDX(selectedTable, addinWrapper))
                {
                    if (objOneToMany.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return objOneToMany.RefactorResult;
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Error during ReplaceOneToManyRelationship refactoring;");
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return string.Empty;
        }

        /// <summary>
        /// Records a telemetry click, then looks up a parameter, column or object depending on
        /// node.Type and opens the rename dialog. The lookups pass checkExist, so a missing target
        /// throws an Object not found exception. The catch turns that into a refresh warning and an
        /// empty-string result.
        /// </summary>
        public static string SafeRename(SqlNode node, IWin32Window owner, Icon icon = null)
        {
            try
            {
                // node?.Type keeps the telemetry call from failing before the null check below.
                Telemetry.Instance
                                 .FeatureClick("Additional features", "Safe rename", new Dictionary<string, string>() { { "Type", node?.Type } });
                RefactorLogger.Instance.Info("Refactor SmartRename is called.");
                if (node == null)
                {
                    var noNodeInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper addinWrapper = new AddinWrapper();
                SqlObject sqlObject = null;
                SqlColumn sqlColumn = null;
                SqlParameter sqlParameter = null;
                addinWrapper.ForceInitRefactor();
                addinWrapper.RefactorResult = string.Empty;

                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database)
                   || string.IsNullOrEmpty(node.ObjectName))
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    var systemObjectInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                // Writes back to the caller's node, so a view column goes through the column
                // lookup and keeps the type Column afterwards.
                if (node.Type == "ViewColumn")
                {
                    node.Type = "Column";
                }

                if (node.Type == "Param")
                {
                    sqlParameter = addinWrapper.ExtractSqlParameterByName(RefactoringType.SmartParameterRename, node, true);
                }
                else if (node.Type == "Column")
                {
                    sqlColumn = addinWrapper.ExtractSqlColumnByName(RefactoringType.SmartColumnRename, node, true);
                }
                else
                {
                    sqlObject = addinWrapper.ExtractSqlObjectByName(RefactoringType.SmartObjectRename, node, true);
                }


                if (sqlObject == null && sqlColumn == null && sqlParameter == null)
                {
                    if (node.Session.Authentication ==
                        Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_NOT_SUPPORTED_MFA);
                        return null;
                    }
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                    return null;
                }

                // The version and file-table checks apply only to object renames; column and
                // parameter targets skip them.
                if (sqlObject != null)
                {
                    if (SqlHelper.Is2000Object(sqlObject) || SqlHelper.Is2000Procedure(sqlObject)
                        || SqlHelper.Is2000Function(sqlObject) || SqlHelper.Is2000View(sqlObject))
                    {
                        var warningFor2000Object = SelsaRen.Common.UI.Forms.MetroMessage
                            .Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED,
                                MessageBoxButtons.OK);
                        return null;
                    }

                    Sql2012Table table = sqlObject as Sql2012Table;
                    if (table != null && table.IsFileTable)
                    {
                        var systemObjectInfo = SelsaRen.Common.UI.Forms.MetroMessage
.Warning(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED,
MessageBoxButtons.OK);
                        return null;
                    }
                }

                using (var objSafeReset = new SelsaRen.Refactor.Forms.Refactor.SafeRenameFormDX(addinWrapper, sqlObject, sqlColumn, sqlParameter, icon))
                {
                    // The form works out support and validity in its constructor, so both checks
                    // run before the dialog is shown.
                    if (objSafeReset.InitialConditionStatus == RequirementsStatus.NonSupportedObjectType)
                    {
                        var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                        return null;
                    }

                    if (objSafeReset.NullObjects)
                    {
                        var smahemaObjectValidityError = SelsaRen.Common.UI.Forms.MetroMessage
.Warning(owner, GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR,
MessageBoxButtons.OK);
                        return null;
                    }

                    if (objSafeReset.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return objSafeReset.RefactorResult;
                    }
                }
            }
            catch (Exception exc)
            {
                // Matches the message the Extract methods throw when checkExist is set. Every
                // other exception is logged and rethrown.
                if (exc.Message.Contains("Object not found"))
                {
                    var objectNotFoundWarning = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.OBJECT_NOT_FOUND_REFRESH,
                            MessageBoxButtons.OK);
                }
                else
                {
                    RefactorLogger.Instance.Info("Error during safe rename Refactor;");
                    RefactorLogger.Instance.Exception(exc);
                    throw;
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return string.Empty;
        }

        /// <summary>
        /// Saves the application options only when the dialog returns OK, under a wait cursor.
        /// </summary>
        public static DialogResult ShowLanguageOptions()
        {
            DialogResult dialogResult = LanguageOptions.Instance.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    ApplicationOptions.Instance.Save();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            return dialogResult;
        }

        /// <summary>
        /// Seeds the options form with the active editor code as its example, then shows it. On
        /// Cancel the stored options are reloaded and the form's collection is reset to them,
        /// discarding edits made in the dialog. On any other result the edits stay in memory.
        /// </summary>
        public static DialogResult ShowOptions(string activeCode)
        {
            FormattingOptionsSecond.Instance.SetUserExampleSource(activeCode);
            FormattingOptionsSecond.Instance.Init();
            DialogResult dr = FormattingOptionsSecond.Instance.ShowDialog();
            if (dr == DialogResult.Cancel)
            {
                ApplicationOptions.Instance.Load();
                FormattingOptionsSecond.Instance.Collection = ApplicationOptions.Instance.Public.FormatColl;
            }

            return dr;
        }

        /// <summary>
        /// Uses the same check ladder as the other table refactorings, but requires ObjectClass
        /// Table and reports a missing object with its schema and name. Failed checks return null;
        /// a dialog closed without OK returns an empty string.
        /// </summary>
        public static string SplitTable(SqlNode node, IWin32Window owner)
        {
            RefactorLogger.Instance.Info("Refactor Split table is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (node == null)
                {
                    var noNodeInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper addinWrapper = new AddinWrapper();
                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database)
                                                      || string.IsNullOrEmpty(node.ObjectName))
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SPLIT_TABLE);
                    return null;
                }

                addinWrapper.ForceInitRefactor();
                addinWrapper.RefactorResult = string.Empty;

                if (node.IsSystemObject)
                {
                    var systemObjectInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                SqlObject selectedObject = addinWrapper.ExtractSqlObjectByName(RefactoringType.SplitTable, node);
                if (selectedObject == null)
                {
                    if (node.Session.Authentication ==
                        Microsoft.Data.SqlClient.SqlAuthenticationMethod.ActiveDirectoryInteractive)
                    {
                        SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_NOT_SUPPORTED_MFA);
                        return null;
                    }
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, string.Format(GuiStrings.OBJECT_NOT_FOUND1, node.SchemaName, node.ObjectName),
                            MessageBoxButtons.OK);
                    return null;
                }

                // Tests ObjectClass rather than casting, so only objects reported as Table reach
                // the version and file-table checks.
                if (selectedObject.ObjectClass != SqlObjClass.Table)
                {
                    var missingInformationInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SPLIT_TABLE);
                    return null;
                }

                if (SqlHelper.Is2000Object(selectedObject))
                {
                    var warningFor2000Object = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                Sql2012Table table = selectedObject as Sql2012Table;
                if (table != null && table.IsFileTable)
                {
                    var systemObjectInfo = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return null;
                }

                using (SelsaRen.Refactor.Forms.Refactor.SplitTableForm objSplitTable = new SelsaRen.Refactor.Forms.Refactor.SplitTableForm(addinWrapper, selectedObject))
                {
                    // When the form reports NullObjects, the schema validity warning is shown
                    // instead of the dialog.
                    if (objSplitTable.NullObjects)
                    {
                        var smahemaObjectValidityError = SelsaRen.Common.UI.Forms.MetroMessage
                            .Warning(owner, GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR,
                                MessageBoxButtons.OK);
                        return null;
                    }

                    if (objSplitTable.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return objSplitTable.RefactorResult;
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Error during Split table Refactor;");
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return string.Empty;
        }

        public static void SupportCenter()
        {
            OpenBrowser(HelpLinks.SUPPORT_CENTER_URL);
        }

        /// <summary>
        /// The result travels through the static RefactorResultForFindUnused rather than the
        /// returned wrapper. If the run returned before searching, the value left by an earlier run
        /// is returned.
        /// </summary>
        public static ReadOnlyCollection<SelsaRen.Common.Formatting.SyntaxHighlighting.SyntaxError> UnusedVariables(SelsaRen.Common.Formatting.Helpers.Session session, string text,
            string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            RefactorSql(RefactoringType.FindUnusedVariablesAndParameters, session, text, selectedText, endPoint,
                bottomPoint,
                topPoint, owner);
            return RefactorResultForFindUnused;
        }

        /// <summary>
        /// Returns the wrapper's RefactorResult, which is the selection itself when RunRefactoring
        /// returned early.
        /// </summary>
        public static string WildcardExpansion(SelsaRen.Common.Formatting.Helpers.Session session, string text, string selectedText,
            Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            return RefactorSql(RefactoringType.ExpandWildcards, session, text, selectedText, endPoint, bottomPoint,
                topPoint, owner).RefactorResult;
        }

        public static void ShowRenewalForm(IWin32Window parentForm)
        {
            SelsaRen.Common.UI.Forms.RenewalNotificationForm.ShowRenewalNotificationIfNeeded(parentForm, SelsaRen.Activation.ActivationManager.Instance(null), ApplicationOptions.Instance);
        }

        /// <summary>
        /// Returns boolean value value if selected SQLObject exists.
        /// </summary>
        /// <param name="Refactor">Refactor for which objects collection will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching sql object e.g. get object by sqlObject.schema.name or sqlObject.name or only name.</param>
        /// <returns>If sql object has been found or not.</returns>
        internal bool DoesObjectExists(RefactoringType refactor, SqlNode node)
        {
            // Counts objects whose name and schema both match the node. Any exception while
            // loading is swallowed after resetting the cursor, so the answer reflects only matches
            // counted before the failure, and is false if the load itself failed.
            int counter = 0;
            this.SqlNode = node;
            try
            {
                this.InitRefactor(refactor);

                SqlObjectsCollection objectsCollection = (SqlObjectsCollection)this.m_scripting.Objects;
                foreach (SqlObject obj in objectsCollection)
                {
                    if (StringUtility.Compare(obj.Name, this.SqlNode.ObjectName, true) == 0
                        && StringUtility.Compare(obj.Owner, this.SqlNode.SchemaName, true) == 0)
                    {
                        counter++;
                    }
                }
            }
            catch
            {
                Cursor.Current = Cursors.Default;
            }
            finally
            {
                GC.Collect();
            }

            if (counter > 0)
            {
                return true;
            }

            return false;
        }

        internal SqlObjectsCollection ExtractAllSqlSchemas(RefactoringType refactor, SelsaRen.Common.Formatting.Helpers.Session session)
        {
            // Builds a new session from only the server, database, login and password of the given
            // one; no other session setting is copied. Any exception yields null.
            this.SqlNode.Session = new SelsaRen.Common.Formatting.Helpers.Session(session.ServerName, session.DatabaseName, session.Login, session.Password);
            try
            {
                this.InitRefactor(refactor);

                return (SqlObjectsCollection)this.m_scripting.Schemas;
            }
            catch
            {
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns the first database description whose name matches, or null when none matches or
        /// the scripter has no database list. Requires a loaded scripter; exceptions are logged and
        /// rethrown.
        /// </summary>
        internal DbDescription ExtractDatabaseDescription(string databaseName)
        {
            DbDescription element = null;

            try
            {
                if (m_scripting.Databases != null)
                {
                    foreach (DbDescription de in m_scripting.Databases)
                    {
                        if (StringUtility.Compare(databaseName, de.Name, false) == 0)
                        {
                            element = de;
                            break;
                        }
                    }
                }

                return element;
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
        }

        /// <summary>
        /// Asks the engine for parameter default values. Any exception, including one from a null
        /// engine, yields null.
        /// </summary>
        internal IDictionary<string, string> ExtractDefaultValuesForObject(SqlCommentedObject sqlCommentedObject)
        {
            try
            {
                return m_engine.LoadParametersDefaultValues(sqlCommentedObject);
            }
            catch
            {
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
        }

        /// <summary>
        /// Returns a collection of SQL objects with its comments.
        /// </summary>
        internal List<ISqlCommentedObject> ExtractSqlCommentedObjects(SelsaRen.Common.Formatting.Helpers.Session season)
        {
            // Points the current node at the given session before loading, so the load uses that
            // server and database. The foreach casts each loaded object to ISqlCommentedObject, so
            // an object of another type would throw InvalidCastException. Exceptions propagate
            // after finally restores the cursor.
            this.SqlNode.Session = season;

            List<ISqlCommentedObject> outputList;
            try
            {
                this.InitRefactor(RefactoringType.FormatObjects);

                SqlObjectsCollection collection = (SqlObjectsCollection)this.m_scripting.Objects;
                outputList = new List<ISqlCommentedObject>();
                foreach (ISqlCommentedObject obj in collection)
                {
                    outputList.Add(obj);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return outputList;
        }

        /// <summary>
        /// Returns a SQLObject that matches passed node.
        /// </summary>
        /// <param name="refactor">Refactor for which object will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching sql object e.g. get object by sqlObject.schema.name.</param>
        /// <param name="checkExist">If object will be searched if exists or not.</param>
        /// <returns>Matched sql object.</returns>
        internal SqlObject ExtractSqlObjectByName(RefactoringType refactor, SqlNode node, bool checkExist = false)
        {
            // Name and schema are matched with string.Equals, an ordinal case-sensitive
            // comparison, and the first match wins. Load errors are logged and swallowed, so they
            // look like a missing object. With checkExist a miss then throws Exception("Object not
            // found"), the message SafeRename checks for.
            SqlObject matchedObject = null;
            this.SqlNode = node;
            try
            {
                this.InitRefactor(refactor);

                foreach (SqlObject obj in (SqlObjectsCollection)this.m_scripting.Objects)
                {
                    if (string.Equals(obj.Name, this.SqlNode.ObjectName) && string.Equals(obj.Owner, this.SqlNode.SchemaName))
                    {
                        matchedObject = obj;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
                Cursor.Current = Cursors.Default;
            }
            finally
            {
                GC.Collect();
            }
            if (matchedObject == null && checkExist)
            {
                throw new Exception("Object not found");
            }

            // Only for ChangeParameters, this primes the ParameterValidation singleton with the
            // database description and user-defined types. It runs even when no object matched.
            if (refactor == RefactoringType.ChangeParameters)
            {
                ParameterValidation.Instance.DatabaseDescription = this.ExtractDatabaseDescription(this.SqlNode.Database);
                List<SqlDataType> dataTypeList = new List<SqlDataType>();
                foreach (SqlObject obj in this.m_scripting.DataTypes)
                {
                    if (obj is SqlDataType dataType)
                    {
                        dataTypeList.Add(dataType);
                    }
                }

                ParameterValidation.Instance.UserDefinedDataTypes = dataTypeList;
            }
            return matchedObject;
        }

        /// <summary>
        /// Returns a SqlParameter that matches passed node.
        /// </summary>
        /// <param name="refactor">Refactor for which parameter will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching sql object e.g. get object by sqlObject.schema.name.parameter.</param>
        /// <param name="checkExist">If object will be searched if exists or not.</param>
        /// <returns>Matched sql parameter.</returns>
        internal SqlParameter ExtractSqlParameterByName(RefactoringType refactor, SqlNode node, bool checkExist = false)
        {
            // Finds the parent by ParentName and ParentSchemaName, reads parameters only when its
            // ObjectClassName is Procedure, Function or Aggregate, and then matches the parameter
            // by name. Errors propagate to the caller. With checkExist a miss throws the Object
            // not found exception.
            SqlParameter matchedParameter = null;
            this.SqlNode = node;
            try
            {
                this.InitRefactor(refactor);

                foreach (SqlObject obj in (SqlObjectsCollection)this.m_scripting.Objects)
                {
                    if (StringUtility.Compare(obj.Name, node.ParentName, true) == 0 &&
                        StringUtility.Compare(obj.Owner, node.ParentSchemaName, true) == 0)
                    {
                        ColumnsCollection parameters = null;
                        if (obj.ObjectClassName == "Procedure")
                        {
                            parameters = ((SqlProcedure)obj).Parameters;
                        }
                        else if (obj.ObjectClassName == "Function" || obj.ObjectClassName == "Aggregate")
                        {
                            parameters = ((SqlFunction)obj).Parameters;
                        }

                        if (parameters != null)
                        {
                            foreach (SqlParameter sqlParameter in parameters)
                            {
                                if (StringUtility.Compare(sqlParameter.Name, node.ObjectName, true) == 0)
                                {
                                    matchedParameter = sqlParameter;
                                    // break leaves only the parameter loop; the outer scan over
                                    // objects continues.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
            if (matchedParameter == null && checkExist)
            {
                throw new Exception("Object not found");
            }
            return matchedParameter;
        }

        /// <summary>
        /// Returns the columns of the table that matches passed node.
        /// </summary>
        /// <param name="refactor">Refactor for which the table will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching the table by schema and name.</param>
        /// <returns>The table's columns, or null when no table matched.</returns>
        internal List<SqlColumn> ExtractSqlColumnsByName(RefactoringType refactor, SqlNode node)
        {
            // Copies the table's columns into a new list in collection order. Returns null when
            // the lookup finds no object, or an object that is not a table.
            SqlTable table = this.ExtractSqlObjectByName(refactor, node) as SqlTable;
            if (table == null)
            {
                return null;
            }

            List<SqlColumn> columns = new List<SqlColumn>();
            foreach (SqlColumn col in table.Columns)
            {
                columns.Add(col);
            }
            return columns;
        }

        /// <summary>
        /// Returns a SqlColumn that matches passed node.
        /// </summary>
        /// <param name="refactor">Refactor for which column will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching the column e.g. by table.schema.name.column.</param>
        /// <param name="checkExist">If object will be searched if exists or not.</param>
        /// <returns>Matched sql column.</returns>
        internal SqlColumn ExtractSqlColumnByName(RefactoringType refactor, SqlNode node, bool checkExist = false)
        {
            // Searches only SqlTable objects, matched by ParentName and ParentSchemaName, then
            // matches the column by name. With checkExist a miss throws the Object not found
            // exception.
            SqlColumn matchedColumn = null;
            this.SqlNode = node;
            try
            {
                this.InitRefactor(refactor);

                foreach (SqlObject obj in (SqlObjectsCollection)this.m_scripting.Objects)
                {
                    SqlTable table = obj as SqlTable;
                    if (table != null &&
                        StringUtility.Compare(obj.Name, node.ParentName, true) == 0 &&
                        StringUtility.Compare(obj.Owner, node.ParentSchemaName, true) == 0)
                    {
                        foreach (SqlColumn col in table.Columns)
                        {
                            if (StringUtility.Compare(col.Name, node.ObjectName, true) == 0)
                            {
                                matchedColumn = col;
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
            if (matchedColumn == null && checkExist)
            {
                throw new Exception("Object not found");
            }
            return matchedColumn;
        }

        /// <summary>
        /// Drops the scripter and engine, so the next InitRefactor creates a new Scripting and
        /// reloads whatever names were cached. Messages and result are cleared, while modified
        /// objects and summaries keep their previous values.
        /// </summary>
        internal void ForceInitRefactor()
        {
            this.RefactorMessages = null;
            this.RefactorResult = string.Empty;
            this.m_scripting = null;
            this.m_engine = null;
        }

        /// <summary>
        /// Free SelsaRen Script connection.
        /// </summary>
        internal void FreeScripterConnection()
        {
            // Failures while freeing are logged and swallowed. The scripter reference is kept, so
            // a later InitScripter reuses it and calls Free again before its next Init.
            try
            {
                if (m_scripting != null)
                {
                    m_scripting.Free();
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Exception during connection disposing in FreeScripterConnection");
                RefactorLogger.Instance.Exception(exc);
            }
        }

        /// <summary>
        /// Checks if selected SQLObject exists and if there more found how many.
        /// </summary>
        /// <param name="Refactor">Refactor for which objects collection will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching sql object e.g. get object by sqlObject.schema.name or sqlObject.name or only name.</param>
        /// <returns>Number of matched sql objects</returns>
        internal int GetCountOfSqlObjectByName(RefactoringType refactor, SqlNode node)
        {
            // Counts only for node types Table, View, Procedure, Function and Aggregate; any other
            // type gives 0. A match needs name, schema and object class all equal to the node's.
            // Exceptions are swallowed, leaving the count reached so far.
            int counter = 0;
            this.SqlNode = node;
            try
            {
                this.InitRefactor(refactor);
                SqlObjectsCollection objectsCollection = (SqlObjectsCollection)this.m_scripting.Objects;
                if (StringUtility.Compare(this.SqlNode.Type, "Table", true) == 0
                    || StringUtility.Compare(this.SqlNode.Type, "View", true) == 0
                    || StringUtility.Compare(this.SqlNode.Type, "Procedure", true) == 0
                    || StringUtility.Compare(this.SqlNode.Type, "Function", true) == 0
                    || StringUtility.Compare(this.SqlNode.Type, "Aggregate", true) == 0)
                {
                    foreach (SqlObject obj in objectsCollection)
                    {
                        if (StringUtility.Compare(obj.Name, this.SqlNode.ObjectName, true) == 0
                              && StringUtility.Compare(obj.Owner, this.SqlNode.SchemaName, true) == 0
                              && StringUtility.Compare(obj.ObjectClassName, this.SqlNode.Type, true) == 0)
                        {
                            counter++;
                        }
                    }
                }
            }
            catch
            {
                Cursor.Current = Cursors.Default;
            }
            finally
            {
                GC.Collect();
            }

            return counter;
        }

        /// <summary>
        /// Checks if selected SqlParameter exists and if there more found how many.
        /// </summary>
        /// <param name="Refactor">Refactor for which objects collection will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching sql object e.g. get parameter by sqlObject.schema.Name.Parameter.</param>
        /// <returns>Number of matched sql objects</returns>

        internal int GetCountOfSqlParameterByName(RefactoringType refactor, SqlNode node)
        {
            // Counts only when node.Type is Parameter, and each counted parameter must also have
            // that ObjectClassName, inside parents matched by ParentName and ParentSchemaName.
            // Several matches, for example under two same-named parents, raise the count above 1.
            int counter = 0;
            this.SqlNode = node;
            try
            {
                this.InitRefactor(refactor);

                foreach (SqlObject obj in (SqlObjectsCollection)this.m_scripting.Objects)
                {
                    if (StringUtility.Compare(obj.Name, this.SqlNode.ParentName, true) == 0 && StringUtility.Compare(obj.Owner, this.SqlNode.ParentSchemaName, true) == 0)
                    {
                        ColumnsCollection parameters = null;

                        if (obj.ObjectClassName == "Procedure")
                        {
                            parameters = ((SqlProcedure)obj).Parameters;
                        }
                        else if (obj.ObjectClassName == "Function" || obj.ObjectClassName == "Aggregate")
                        {
                            parameters = ((SqlFunction)obj).Parameters;
                        }

                        if (parameters != null && StringUtility.Compare(this.SqlNode.Type, "Parameter", true) == 0)
                        {
                            foreach (SqlParameter sqlParameter in parameters)
                            {
                                if (StringUtility.Compare(sqlParameter.Name, this.SqlNode.ObjectName, true) == 0
                                    && StringUtility.Compare(sqlParameter.ObjectClassName, this.SqlNode.Type, true) == 0)
                                {
                                    counter++;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return counter;
        }

        /// <summary>
        /// The object classes each refactoring loads into the scripter.
        /// </summary>
        private void InitialLoadOptions()
        {
            // Every refactoring type shares this one array of nine object classes, so they all
            // load the same metadata. GetSchemas(session, type) passes its own narrower list
            // instead.
            SqlObjClass[] objects = new SqlObjClass[]
            {
                SqlObjClass.Table, SqlObjClass.View, SqlObjClass.Procedure, SqlObjClass.Function, SqlObjClass.Trigger,
                SqlObjClass.Synonym, SqlObjClass.DataType, SqlObjClass.Schema, SqlObjClass.User
            };
            this.m_refactorLoadOptions = new Dictionary<RefactoringType, IEnumerable<SqlObjClass>>();
            // Enum.GetValues covers every defined RefactoringType, so GetCurrentLoadOptions finds
            // an entry for any defined value.
            foreach (RefactoringType refactor in Enum.GetValues(typeof(RefactoringType)))
            {
                this.m_refactorLoadOptions[refactor] = objects;
            }
        }

        internal IEnumerable<SqlObjClass> GetCurrentLoadOptions(RefactoringType currentRefactor)
        {
            // Returns a new list, so changes to it do not reach the shared array, and logs one
            // line per class. A value missing from the table yields an empty list.
            IEnumerable<SqlObjClass> options;
            List<SqlObjClass> returnValue = new List<SqlObjClass>();
            if (this.m_refactorLoadOptions.TryGetValue(currentRefactor, out options))
            {
                foreach (SqlObjClass obj in options)
                {
                    returnValue.Add(obj);
                    RefactorLogger.Instance.Info(StringUtility.Format("For refactor {0} objects of type {1} are loaded", currentRefactor.ToString(), obj.ToString()));
                }
            }
            return returnValue;
        }

        internal IList<IList<IColumn>> GetNaturalColumnList(RefactoringType refactor, SqlTable selectedTable)
        {
            // Loads metadata for the refactoring, then calls the static
            // Refactoring.GetNaturalColumnsList. Null is returned when loading left no engine, for
            // example for a scripter reporting IsSQL2K.
            IList<IList<IColumn>> list = null;
            try
            {
                this.InitRefactor(refactor);
                if (this.m_engine != null)
                {
                    list = Refactoring.GetNaturalColumnsList(selectedTable);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
            return list;
        }

        /// <summary>
        /// Gets objects names as array of strings.
        /// </summary>
        /// <returns>String array of objects names.</returns>
        internal string[] GetObjectsNamesList()
        {
            // Copies the keys of the loaded object dictionary into a new array sized from its
            // count. Requires a loaded scripter.
            string[] returnList = new string[this.m_scripting.Objects.AsIDictionary.Count];
            this.m_scripting.Objects.AsIDictionary.Keys.CopyTo(returnList, 0);
            return returnList;
        }

        /// <summary>
        /// Returns a list of database schemas.
        /// </summary>
        internal List<string> GetSchemas(RefactoringType refactor, SelsaRen.Common.Formatting.Helpers.Session session)
        {
            // The session is applied to the node, but the scripter is loaded only if none exists,
            // so one already loaded for another database is reused. Version 90 or above lists
            // Sql2005Schema names, -120 to -1 lists Sql2008Schema names, and anything else (for
            // example 80 or -200) lists SqlUser names.
            List<string> schemaList = new List<string>();

            this.SqlNode.Session = session;

            if (this.m_scripting == null)
            {
                this.InitRefactor(refactor, true);
            }

            if (this.m_scripting.Description.ServerVersion >= 90)
            {
                foreach (Sql2005Schema item in this.m_scripting.Schemas)
                {
                    schemaList.Add(item.Name);
                }
            }
            else if (this.m_scripting.Description.ServerVersion < 0 && this.m_scripting.Description.ServerVersion >= -120)
            {
                foreach (Sql2008Schema item in this.m_scripting.Schemas)
                {
                    schemaList.Add(item.Name);
                }
            }
            else
            {
                foreach (SqlObject so in this.m_scripting.Users)
                {
                    if (so is SqlUser)
                    {
                        schemaList.Add(so.Name);
                    }
                }
            }

            return schemaList;
        }

        internal List<string> GetSchemas(SelsaRen.Common.Formatting.Helpers.Session session, RefactoringType refactorType)
        {
            // When no scripter exists, loads only schemas and users, without system objects.
            // Version 90 or above lists Sql2005Schema names, 0 to 89 lists SqlUser names, and -120
            // to -1 lists Sql2008Schema names. Below -120 the list is empty, so -200 returns
            // nothing here while the other overload lists users.
            m_refactorUsed = refactorType;

            List<string> schemaList = new List<string>();

            this.SqlNode.Session = session;

            if (this.m_scripting == null)
            {
                List<SqlObjClass> options = new List<SqlObjClass>(2);
                options.Add(SqlObjClass.Schema);
                options.Add(SqlObjClass.User);
                // Calls the list-based InitRefactor directly, so InitScripter logs the
                // m_refactorUsed set above, and no scripting handler is attached.
                this.InitRefactor(options, true, false);
            }

            if (this.m_scripting.Description.ServerVersion >= 90)
            {
                foreach (Sql2005Schema item in this.m_scripting.Schemas)
                {
                    schemaList.Add(item.Name);
                }
            }
            else if (this.m_scripting.Description.ServerVersion >= 0)
            {
                foreach (SqlObject so in this.m_scripting.Users)
                {
                    if (so is SqlUser)
                    {
                        schemaList.Add(so.Name);
                    }
                }
            }
            else if (this.m_scripting.Description.ServerVersion >= -120)
            {
                foreach (Sql2008Schema item in this.m_scripting.Schemas)
                {
                    schemaList.Add(item.Name);
                }
            }

            return schemaList;
        }

        /// <summary>
        /// Returns a value if the database is case insensitive.
        /// </summary>
        internal bool IsDatabaseCaseInsensitive(RefactoringType refactor, SelsaRen.Common.Formatting.Helpers.Session session)
        {
            // Looks up the node's database among those the scripter describes; returns false when
            // it is not listed.
            this.SqlNode.Session = session;
            try
            {
                this.InitRefactor(refactor);

                foreach (DbDescription i in this.m_scripting.Databases)
                {
                    if (StringUtility.Compare(i.Name, this.SqlNode.Database) == 0)
                    {
                        return i.IsCaseInsensitive;
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return false;
        }

        /// <summary>
        /// Returns a value if the parent object is a system object.
        /// </summary>
        /// <param name="Refactor">Refactor for which system objects will be loaded.</param>
        /// <param name="node">SqlNode which is used for matching sql object e.g. get object by sqlObject.schema.name or sqlObject.name or only name.</param>
        /// <returns>If parent object is system object or not.</returns>
        internal bool IsParentSystemObject(RefactoringType refactor, SqlNode node)
        {
            // Asks the loaded scripter about the parent's schema and name, not the node's own.
            this.SqlNode = node;
            try
            {
                this.InitRefactor(refactor);
                return this.m_scripting.IsSystemObject(node.ParentSchemaName, node.ParentName);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
        }

        internal static void OpenBrowser(string linkToOpen)
        {
            Process.Start(linkToOpen);
        }

        internal string ProcessAddSurrogateKey(SqlTable table, List<SqlColumn> naturalColumns, string keyColumnName)
        {
            // A missing table, column list or key name short-circuits to an empty result and
            // clears messages and modified objects. Summaries keep the previous run's value.
            if (table == null || naturalColumns == null || keyColumnName == null)
            {
                this.RefactorMessages = null;
                this.RefactorModifiedObjects = null;
                this.RefactorResult = "";
                return this.RefactorResult;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // InitRefactor set OutputOptions to None, so summaries for this run are requested
                // here, just before the engine call.
                this.m_engine.OutputOptions |= RefactorOutputOptions.Summaries;
                this.RefactorResult = this.m_engine.AddSurrogateKey(table, naturalColumns, keyColumnName);
                this.RefactorMessages = this.m_engine.Warnings;
                this.RefactorModifiedObjects = this.m_engine.Dependencies;
                this.RefactorSummaries = this.m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
            return this.RefactorResult;
        }

        internal string ProcessChangeSignature(SqlObject obj, List<Parameter> parameters)
        {
            // A null parameter list returns an empty result with messages and modified objects
            // cleared; obj itself is not checked.
            if (parameters == null)
            {
                this.RefactorMessages = null;
                this.RefactorModifiedObjects = null;
                this.RefactorResult = "";
                return this.RefactorResult;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();
                this.RefactorResult = this.m_engine.ChangeSignature(obj, parameters);
                this.RefactorMessages = this.m_engine.Warnings;
                this.RefactorModifiedObjects = this.m_engine.Dependencies;
                this.RefactorSummaries = this.m_engine.Summaries;
                return this.RefactorResult;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
        }

        internal string ProcessCopyOneToManyLinks(SqlForeignKey foreignKey, string objectName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();
                // Passes the chosen foreign key and the given object name to the engine. Warnings,
                // dependencies and summaries are copied for the dialog to read afterwards.
                this.RefactorResult = this.m_engine.AddAssociativeTable(foreignKey, objectName);
                this.RefactorMessages = this.m_engine.Warnings;
                this.RefactorModifiedObjects = this.m_engine.Dependencies;
                this.RefactorSummaries = this.m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
            return this.RefactorResult;
        }

        internal string ProcessEncapsulate(string text, string schema, string name, EncapsulateType encapsulateType, SyntaxEditor sourceTextBox, bool modifySource, bool addBaseScript, string selectedInputScript, Point endPoint, Point bottomPoint, Point topPoint, out string modifiedSource)
        {
            // RefactorResult starts as the input text, and that text is returned for
            // whitespace-only input or a swallowed error. Only exceptions whose message contains
            // one of the listed phrases reach the caller; any other restores the cursor and
            // returns the input.
            this.RefactorResult = text;

            modifiedSource = "";
            this.SelectedTextFromQe = selectedInputScript;
            if (text == null || text.Trim().Length == 0)
            {
                return text;
            }

            try
            {
                // Loads metadata using the refactoring type that pairs with the encapsulation
                // kind, for example View maps to EncapsulateAsView.
                this.InitRefactor(ReturnRefactorForEncapsulateType(encapsulateType));

                StringBuilder blockString = new StringBuilder();
                this.ProcessEncapsulateForGoBlock(new StringBuilder(text),
                                                         new StringBuilder(this.SelectedTextFromQe),
                                                         blockString,
                                                         encapsulateType,
                                                         sourceTextBox,
                                                         schema,
                                                         name,
                                                         modifySource,
                                                         addBaseScript,
                                                         endPoint,
                                                         bottomPoint,
                                                         topPoint,
                                                         out modifiedSource);

                // The builder holds the generated script and, when addBaseScript is set, the
                // source block appended after it.
                this.RefactorResult = blockString.ToString();
                return blockString.ToString();
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("Errors were found in the script selected")
                || exc.Message.Contains("Highlighted text is not a part of")
                || exc.Message.Contains("Selected text contains several blocks with GO statements or does not contain any statement.")
                || exc.Message.Contains("Cannot encapsulate the 'CREATE PROCEDURE' statement.")
                || exc.Message.Contains("Cannot encapsulate the 'CREATE VIEW' statement.")
                || exc.Message.Contains("Cannot encapsulate the 'CREATE FUNCTION' statement.")
                )
                {
                    throw;
                }
                Cursor.Current = Cursors.Default;
                return this.RefactorResult;
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Renames through the engine and copies dependencies, summaries and warnings. Requires an
        /// engine from an earlier InitRefactor.
        /// </summary>
        internal string ProcessSmartColumnRename(SqlColumn col, string newName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                this.RefactorResult = this.m_engine.SmartRenameColumn(col, newName);
                this.RefactorModifiedObjects = this.m_engine.Dependencies;
                this.RefactorSummaries = this.m_engine.Summaries;
                this.RefactorMessages = this.m_engine.Warnings;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
            return this.RefactorResult;
        }

        /// <summary>
        /// Passes the new schema and new name separately. The engine's output and lists replace
        /// those of the previous run.
        /// </summary>
        internal string ProcessSmartObjectRename(SqlObject objectToRename, string schemaNewName, string objectNewName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();
                this.RefactorResult = this.m_engine.SmartRename(objectToRename, schemaNewName, objectNewName);
                this.RefactorMessages = this.m_engine.Warnings;
                this.RefactorModifiedObjects = this.m_engine.Dependencies;
                this.RefactorSummaries = this.m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return this.RefactorResult;
        }

        /// <summary>
        /// Parameter renames go through ChangeSignature with the edited parameter list, the same
        /// engine call that ProcessChangeSignature makes.
        /// </summary>
        internal string ProcessSmartParameterRename(SqlObject obj, List<Parameter> parList)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();
                this.RefactorResult = this.m_engine.ChangeSignature(obj, parList);
                this.RefactorMessages = this.m_engine.Warnings;
                this.RefactorModifiedObjects = this.m_engine.Dependencies;
                this.RefactorSummaries = this.m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return this.RefactorResult;
        }

        internal string ProcessSplitTable(SqlTable selectTable, SecondaryTable schemaNewName, IWin32Window owner)
        {
            // Saves the engine's error callback so that finally can restore it even when
            // SplitTable throws.
            var previousProcessError = m_engine.ProcessError;
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                GC.Collect();
                // While the split runs, each engine error is shown as a warning over owner, with
                // the cursor switched back to normal first.
                m_engine.ProcessError = errorMessage =>
                {
                    Cursor.Current = Cursors.Default;
                    var smahemaObjectValidityError = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(owner, errorMessage,
                            MessageBoxButtons.OK);
                };
                this.RefactorResult = this.m_engine.SplitTable(selectTable, schemaNewName);
                this.RefactorMessages = this.m_engine.Warnings;
                this.RefactorModifiedObjects = this.m_engine.Dependencies;
                this.RefactorSummaries = this.m_engine.Summaries;
            }
            finally
            {
                m_engine.ProcessError = previousProcessError;
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
            return this.RefactorResult;
        }

        internal void RunRefactoring(RefactoringType refactor, SqlNode node, string text, string selectedTextInQuery,
            Point endPoint, Point bottomPoint, Point topPoint, IWin32Window parentForm)
        {
            // Defaults the result to the selection, so every early return leaves the caller's text
            // unchanged. Returns silently when the node lacks a server or database.
            this.RefactorResult = selectedTextInQuery;
            this.SelectedTextFromQe = selectedTextInQuery;

            if (node == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database))
            {
                return;
            }

            this.SqlNode = node;
            this.m_refactorUsed = refactor;

            // This call sits outside the try, so its load errors reach the caller without the log
            // entry that the catch below writes.
            this.InitRefactor(refactor);

            try
            {
                // A scripter reporting IsSQL2K gets no engine, so the run stops here with a
                // warning.
                if (this.m_scripting.IsSQL2K)
                {
                    var warningFor2000Object = SelsaRen.Common.UI.Forms.MetroMessage
                        .Warning(parentForm, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED,
                            MessageBoxButtons.OK);
                    return;
                }

                // QualifyName, ExpandWildcards and FindUnusedVariablesAndParameters each prefer
                // the selection and fall back to the whole text when it is empty. Line endings are
                // normalized before the engine call.
                if (this.m_refactorUsed == RefactoringType.QualifyName)
                {
                    if (string.IsNullOrEmpty(selectedTextInQuery))
                    {
                        text = Helper.CorrectLineEndings(text);
                        this.RefactorResult = this.m_engine.QualifyObjectNames(text);
                    }
                    else
                    {
                        selectedTextInQuery = Helper.CorrectLineEndings(selectedTextInQuery);
                        this.RefactorResult = this.m_engine.QualifyObjectNames(selectedTextInQuery);
                    }
                }
                else if (this.m_refactorUsed == RefactoringType.ExpandWildcards)
                {
                    if (string.IsNullOrEmpty(selectedTextInQuery))
                    {
                        text = Helper.CorrectLineEndings(text);
                        this.RefactorResult = this.m_engine.ExpandWildcards(text);
                    }
                    else
                    {
                        selectedTextInQuery = Helper.CorrectLineEndings(selectedTextInQuery);
                        this.RefactorResult = this.m_engine.ExpandWildcards(selectedTextInQuery);
                    }
                }
                else if (this.m_refactorUsed == RefactoringType.FindUnusedVariablesAndParameters)
                {
                    if (string.IsNullOrEmpty(selectedTextInQuery))
                    {
                        text = Helper.CorrectLineEndings(text);
                        // Writes the static property shared by every instance; UnusedVariables
                        // reads it after this call.
                        RefactorResultForFindUnused = this.m_engine.FindUnusedParametersAndVariable(text);
                    }
                    else
                    {
                        selectedTextInQuery = Helper.CorrectLineEndings(selectedTextInQuery);
                        RefactorResultForFindUnused = this.m_engine.FindUnusedParametersAndVariable(selectedTextInQuery);
                    }
                }
                else if (this.m_refactorUsed == RefactoringType.EncapsulateAsSp
                    || this.m_refactorUsed == RefactoringType.EncapsulateAsView
                    || this.m_refactorUsed == RefactoringType.EncapsulateAsTableInlineFunction
                    || this.m_refactorUsed == RefactoringType.EncapsulateAsScalarInlineFunction)
                {
                    // Delegates to EncapsulationForm with the node's connection details. The
                    // result is taken for OK or Yes, but the modified source only for OK with
                    // ModifySourceScript set, so Yes always leaves ModifiedSourceString null.
                    text = Helper.CorrectLineEndings(text);
                    EncapsulationForm objEncapsulation = new EncapsulationForm(text,
                        null,
                        selectedTextInQuery, bottomPoint, topPoint,
                        this.SqlNode.Server,
                        this.SqlNode.Database,
                        this.SqlNode.UserName,
                        this.SqlNode.Password,
                        ReturnEncapsulateTypeForRefactor(this.m_refactorUsed));

                    // Cleared before the dialog opens, so a cancelled run leaves no values from an
                    // earlier one.
                    this.ModifiedSourceString = null;
                    this.OpenScriptInNewQueryIsSelected = false;

                    DialogResult result = objEncapsulation.ShowDialog(parentForm);
                    if (result == DialogResult.OK || result == DialogResult.Yes)
                    {
                        this.RefactorResult = objEncapsulation.RefactorResult;

                        if (objEncapsulation.ModifySourceScript && result == DialogResult.OK)
                        {
                            this.ModifiedSourceString = objEncapsulation.ModifiedSource;
                        }
                        else
                        {
                            this.ModifiedSourceString = null;
                        }

                        this.OpenScriptInNewQueryIsSelected = objEncapsulation.OpenQueryInNewQe;
                    }
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Error running refactor;");
                RefactorLogger.Instance.Exception(exc);
                Cursor.Current = Cursors.Default;
                throw;
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// At startup the updater also checks renewal using the application options; a manual check
        /// passes only the activation manager. Failures are logged and shown with the exception
        /// message, not rethrown.
        /// </summary>
        private static void CheckForUpdatesInternal(IWin32Window parentForm, bool isStartup)
        {
            try
            {
                if (isStartup)
                {
                    SelsaRen.Updater.ProductUpdater.CheckForUpdatesAndRenewalAtStartup(parentForm, ApplicationOptions.Instance, SelsaRen.Activation.ActivationManager.Instance(null));
                }
                else
                {
                    SelsaRen.Updater.ProductUpdater.CheckForUpdates(parentForm, SelsaRen.Activation.ActivationManager.Instance(null));
                }
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
                var warningShowingUpdater = SelsaRen.Common.UI.Forms.MetroMessage
.Warning(parentForm, string.Format(GuiStrings.ERROR_SHOW_UPDATER, exc.Message),
MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Collects primary keys first, then unique constraints, all as SqlIndexedConstraint.
        /// Returns null rather than an empty list when there are none, which AddSurrogateKey treats
        /// as having no key.
        /// </summary>
        private static List<SqlIndexedConstraint> CreateKeyList(SqlTable selectedTable)
        {
            List<SqlIndexedConstraint> keys = new List<SqlIndexedConstraint>();

            foreach (SqlPrimaryKey item in selectedTable.PrimaryKeys)
            {
                keys.Add((SqlIndexedConstraint)item);
            }

            foreach (SqlUnique item in selectedTable.Uniques)
            {
                keys.Add((SqlIndexedConstraint)item);
            }

            if (keys.Count > 0)
            {
                return keys;
            }

            return null;
        }

        /// <summary>
        /// Maps each interface column to the table's SqlColumn with the same name, keeping input
        /// order. Names absent from the table are dropped.
        /// </summary>
        private static List<SqlColumn> GetConvertedColumnList(IList<IColumn> listToConvert, SqlTable selectedTable)
        {
            List<SqlColumn> result = new List<SqlColumn>();
            foreach (IColumn column in listToConvert)
            {
                foreach (SqlColumn col in selectedTable.Columns)
                {
                    if (StringUtility.Compare(column.Name, col.Name) == 0)
                    {
                        result.Add(col);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This overload always shows the wait cursor during a reload.
        /// </summary>
        private void InitRefactor(RefactoringType refactorType)
        {
            this.InitRefactor(refactorType, true);
        }

        private void InitRefactor(RefactoringType refactorType, bool showInitForm)
        {
            // System objects load only for SyntaxCheck and ExpandWildcards. QualifyName and
            // ExpandWildcards also get a scripting handler on the engine.
            bool loadSystemObjects = refactorType == RefactoringType.SyntaxCheck || refactorType == RefactoringType.ExpandWildcards;
            bool needForScriptingHandler = (refactorType == RefactoringType.QualifyName) || (refactorType == RefactoringType.ExpandWildcards);
            this.m_refactorUsed = refactorType;

            this.InitRefactor(this.GetCurrentLoadOptions(refactorType), showInitForm, loadSystemObjects, needForScriptingHandler);
        }

        /// <summary>
        /// Reloads the scripter when NeedReInitScripting asks for it and drops the engine after
        /// every reload, so the engine is rebuilt over the new metadata. The engine settings below
        /// are reset on every call, including OutputOptions to None.
        /// </summary>
        private void InitRefactor(IEnumerable<SqlObjClass> loadOptions, bool showInitForm, bool loadSystemObjects, bool needForScriptingHandler = false)
        {
            if (this.NeedReInitScripting())
            {
                try
                {
                    if (showInitForm)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                    }

                    // Without both session names nothing is loaded, yet the engine is still
                    // cleared and rebuilt over the unloaded scripter.
                    if (this.SqlNode.Session.ServerName != null && this.SqlNode.Session.DatabaseName != null)
                    {
                        RefactorLogger.Instance.Info("initScripter BEGIN");
                        this.InitScripter(loadOptions, loadSystemObjects);

                        RefactorLogger.Instance.Info("initScripter END");
                    }

                    this.m_engine = null;
                }
                finally
                {
                    if (showInitForm)
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }

            if (this.m_engine == null)
            {
                // Returns with m_engine still null. GetNaturalColumnList and RunRefactoring both
                // account for this case.
                if (this.m_scripting.IsSQL2K)
                {
                    return;
                }

                this.m_engine = new Refactoring(this.m_scripting);
            }

            this.m_engine.IsUseInternalLogger = false;
            this.m_engine.UseMultiCPU = true;
            this.m_engine.OutputOptions = RefactorOutputOptions.None;

            if (needForScriptingHandler)
            {
                // A new loader around the current scripter is attached on each call, so the
                // handler is built from the scripter loaded now.
                var sl = new ScriptingLoader();
                sl.AddScripting(this.m_scripting);
                this.m_engine.GetScripterHandler = sl.GetScripting;
            }

        }

        /// <summary>
        /// Frees the previous connection and re-initializes on a new System.Data.SqlClient
        /// connection built from the session's connection string. It then replaces the load list
        /// with the requested classes and reloads. AppRole is skipped when the server version is 70
        /// or lower.
        /// </summary>
        private void InitScripter(IEnumerable<SqlObjClass> reloadOptions, bool loadSystemObjects)
        {
            try
            {
                RefactorLogger.Instance.Info("(AddinWrapper.cs) InitScripter() BEGIN");
                var sqlConnection = this.SqlNode.Session.SqlConnection;
                m_scripting.Free();
                m_scripting.Init(new System.Data.SqlClient.SqlConnection(sqlConnection.ConnectionString));
                // UncheckAll runs first so classes from an earlier load are not kept alongside the
                // requested ones.
                m_scripting.FormatProvider.Options.Load.UncheckAll();
                foreach (SqlObjClass objClass in reloadOptions)
                {
                    if (m_scripting.Description.ServerVersion <= 70 && objClass == SqlObjClass.AppRole)
                    {
                        continue;
                    }
                    m_scripting.FormatProvider.Options.Load.Add(objClass, true);
                    RefactorLogger.Instance.Info(StringUtility.Format("(AddinWrapper.cs) InitScripter() ObjetType {0} is loaded for refator {1}",
                        objClass.ToString(),
                        this.m_refactorUsed));
                }

                m_scripting.FormatProvider.Options.DontFreeBeforeReload = true;
                m_scripting.FormatProvider.Options.LoadSystemObjects = loadSystemObjects;
                m_scripting.UseDecry2005 = true;
                m_scripting.UseDecry = true;

                RefactorLogger.Instance.Info("Scripter reload BEGIN.");
                m_scripting.Reload();
                RefactorLogger.Instance.Info("Scripter reload END.");

                // These are cached only after Reload returns, and NeedReInitScripting compares
                // them on the next call.
                m_currentScripterServer = this.SqlNode.Server;
                m_currentScripterDatabase = this.SqlNode.Database;
            }
            finally
            {
                RefactorLogger.Instance.Info("(AddinWrapper.cs) InitScripter() END");
            }
        }

        /// <summary>
        /// Creates the scripter on first use and reports that a load is needed. After that, a
        /// reload is skipped only when both cached names are set and match the session: the server
        /// ignoring case, the database by ordinal comparison. For example, cached server SQL01
        /// matches sql01, but cached database Sales does not match sales.
        /// </summary>
        private bool NeedReInitScripting()
        {
            if (this.m_scripting == null)
            {
                this.m_scripting = new Scripting();

                return true;
            }

            if (this.m_currentScripterServer != null
                && this.m_currentScripterDatabase != null
                && this.m_currentScripterServer.Equals(this.SqlNode.Session.ServerName,
                    StringComparison.CurrentCultureIgnoreCase)
                && this.m_currentScripterDatabase.Equals(this.SqlNode.Session.DatabaseName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds size arguments according to the native type. Types containing binary or char, plus
        /// datetime2 and datetimeoffset, get (Precision), so nvarchar with 50 gives nvarchar(50).
        /// Numeric and decimal get (Precision, Scale), such as decimal(18, 2). Table type becomes
        /// table, and every other type passes through unchanged.
        /// </summary>
        private string PrepareNativeDataTypeName(SqlDataType dataType)
        {
            if (dataType.NativeType.Contains("binary") ||
                dataType.NativeType.Contains("char") ||
                StringUtility.Compare(dataType.NativeType, "datetime2") == 0 ||
                StringUtility.Compare(dataType.NativeType, "datetimeoffset") == 0)
            {
                return StringUtility.Format("{0}({1})", dataType.NativeType, dataType.Precision);
            }

            if (StringUtility.Compare(dataType.NativeType, "numeric") == 0 ||
                StringUtility.Compare(dataType.NativeType, "decimal") == 0)
            {
                return StringUtility.Format("{0}({1}, {2})", dataType.NativeType, dataType.Precision, dataType.Scale);
            }

            if (StringUtility.Compare(dataType.NativeType, "table type") == 0)
            {
                return StringUtility.Format("{0}", "table");
            }

            return StringUtility.Format("{0}", dataType.NativeType);
        }

        /// <summary>
        /// Builds the selection range, runs the engine's encapsulation for the given type and
        /// appends the generated script to resultBuilder, optionally followed by the source.
        /// Exceptions other than the listed ones are logged and swallowed, so resultBuilder may
        /// stay empty.
        /// </summary>
        private void ProcessEncapsulateForGoBlock(StringBuilder currentBlock, StringBuilder selectedTextFromQuery,
            StringBuilder resultBuilder, EncapsulateType encapsulateType,
            SyntaxEditor sourceTextBox, string schema, string name, bool modifySource, bool addBaseScript,
            Point endPoint, Point bottomPoint, Point topPoint, out string modifiedSource)
        {
            string scriptText = currentBlock.ToString();
            modifiedSource = "";
            int startX, startY, endX, endY;
            Location startPoint;
            Location endPointLocation;
            // A live editor selection takes priority over the passed points. RowColumnLocation
            // takes the row first, so a point's Y goes before its X.
            if (sourceTextBox != null)
            {
                startX = sourceTextBox.SelectedView.Selection.StartDocumentPosition.Character;
                startY = sourceTextBox.SelectedView.Selection.StartDocumentPosition.Line;

                endX = sourceTextBox.SelectedView.Selection.EndDocumentPosition.Character;
                endY = sourceTextBox.SelectedView.Selection.EndDocumentPosition.Line;

                startPoint = new RowColumnLocation(startY, startX);
                endPointLocation = new RowColumnLocation(endY, endX);
            }
            else
            {
                // For example, topPoint (X 4, Y 2) and bottomPoint (X 10, Y 5) give row 2 column 4
                // to row 5 column 10.
                startPoint = new RowColumnLocation(topPoint.Y, topPoint.X);
                endPointLocation = new RowColumnLocation(bottomPoint.Y, bottomPoint.X);
                // Equal points mean nothing is selected, so the range runs from the document start
                // to endPoint.
                if (topPoint == bottomPoint)
                {
                    startPoint = new RowColumnLocation(0, 0);
                    endPointLocation = new RowColumnLocation(endPoint.Y, endPoint.X);
                }
            }

            try
            {
                // An empty name becomes the literal name, and an empty schema becomes dbo.
                if (string.IsNullOrEmpty(name))
                {
                    name = "name";
                }

                if (string.IsNullOrEmpty(schema))
                {
                    schema = DBO_NAMESPACE;
                }
                // NoWarnings replaces the None that InitRefactor set, for this run only.
                this.m_engine.OutputOptions = RefactorOutputOptions.NoWarnings;

                SelsaRen.Common.Refactoring.EncapsulateRefactoringParameters parameters = new SelsaRen.Common.Refactoring.EncapsulateRefactoringParameters(scriptText,
                                                                      selectedTextFromQuery.ToString(), startPoint, endPointLocation, schema,
                                                                      name, modifySource);
                // Types not listed append nothing, leaving resultBuilder unchanged.
                switch (encapsulateType)
                {
                    case EncapsulateType.TableValuedFunction:
                        resultBuilder.AppendLine(this.m_engine.EncapsulateInlineTableFunction(parameters));
                        break;
                    case EncapsulateType.ScalarFunction:
                        resultBuilder.AppendLine(this.m_engine.EncapsulateInlineScalarFunction(parameters));
                        break;
                    case EncapsulateType.StoredProcedure:
                        resultBuilder.AppendLine(this.m_engine.EncapsulateStoredProcedure(parameters));
                        break;
                    case EncapsulateType.View:
                        resultBuilder.AppendLine(this.m_engine.EncapsulateView(parameters));
                        break;
                }
                // parameters.Source is read after the engine call and handed back through
                // modifiedSource.
                modifiedSource = parameters.Source;

                // With no engine warnings, each occurrence of the exact line "-- No warnings"
                // followed by CRLF is removed; other line endings are left as they are.
                if (this.m_engine.Warnings.Count == 0)
                {
                    resultBuilder.Replace("-- No warnings\r\n", "");
                }

                if (!addBaseScript)
                {
                    return;
                }

                // The header depends on whether the builder holds any text besides line breaks. An
                // engine result of an empty string leaves only a line break, which counts as empty
                // and yields the Unmodified header.
                if (resultBuilder.ToString().Replace(Environment.NewLine, String.Empty).Length > 0)
                {
                    resultBuilder.AppendLine("-- Modified source:");
                }
                else
                {
                    resultBuilder.AppendLine("-- Unmodified source:");
                }

                resultBuilder.AppendLine(parameters.Source);
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Info("Encapsulate: Exception processing GO block;");
                RefactorLogger.Instance.Exception(exc);
                // Only these messages are rethrown, for ProcessEncapsulate to pass on to the
                // caller.
                if (exc.Message.Contains("Errors were found in the script selected")
                    || exc.Message.Contains("Highlighted text is not a part of")
                    || exc.Message.Contains("Selected text contains several blocks with GO statements or does not contain any statement.")
                    || exc.Message.Contains("Cannot encapsulate the 'CREATE PROCEDURE' statement.")
                    || exc.Message.Contains("Cannot encapsulate the 'CREATE VIEW' statement.")
                      || exc.Message.Contains("Cannot encapsulate the 'CREATE FUNCTION' statement.")
                    )
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates a wrapper and a node carrying only the session, runs the refactoring and returns
        /// the wrapper for the caller to read. An exception whose message equals the MFA
        /// not-supported text is shown as info, and the partly filled wrapper is returned. Any
        /// other exception is logged and rethrown.
        /// </summary>
        private static AddinWrapper RefactorSql(RefactoringType sqlType, SelsaRen.Common.Formatting.Helpers.Session session, string text, string selectedText,
            Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            RefactorLogger.Instance.Info(StringUtility.Format("Refactor {0} is called.", sqlType.ToString()));
            AddinWrapper addinWrapper = new AddinWrapper();
            try
            {
                var node = new SelsaRen.Common.Formatting.Helpers.SqlNode(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, session);
                addinWrapper.RunRefactoring(sqlType, node, text, selectedText, endPoint, bottomPoint, topPoint, owner);
                return addinWrapper;
            }
            catch (Exception exc)
            {
                if (exc.Message == GuiStrings.GUI_NOT_SUPPORTED_MFA)
                {
                    SelsaRen.Common.UI.Forms.MetroMessage
.Info(owner, GuiStrings.GUI_NOT_SUPPORTED_MFA);
                    return addinWrapper;
                }

                RefactorLogger.Instance.Info("Formatter: Exception thrown during refactoring;{0}");
                RefactorLogger.Instance.Exception(exc);
                throw;
            }
        }

        /// <summary>
        /// Refactoring types not listed fall back to StoredProcedure.
        /// </summary>
        private static EncapsulateType ReturnEncapsulateTypeForRefactor(RefactoringType re)
        {
            switch (re)
            {
                case RefactoringType.EncapsulateAsScalarInlineFunction:
                    return EncapsulateType.ScalarFunction;
                case RefactoringType.EncapsulateAsTableInlineFunction:
                    return EncapsulateType.TableValuedFunction;
                case RefactoringType.EncapsulateAsSp:
                    return EncapsulateType.StoredProcedure;
                case RefactoringType.EncapsulateAsView:
                    return EncapsulateType.View;
            }

            return EncapsulateType.StoredProcedure;
        }

        /// <summary>
        /// Encapsulation types not listed fall back to EncapsulateAsSp. For the four listed pairs
        /// this mapping is the inverse of ReturnEncapsulateTypeForRefactor.
        /// </summary>
        private static RefactoringType ReturnRefactorForEncapsulateType(EncapsulateType et)
        {
            switch (et)
            {
                case EncapsulateType.ScalarFunction:
                    return RefactoringType.EncapsulateAsScalarInlineFunction;
                case EncapsulateType.TableValuedFunction:
                    return RefactoringType.EncapsulateAsTableInlineFunction;
                case EncapsulateType.StoredProcedure:
                    return RefactoringType.EncapsulateAsSp;
                case EncapsulateType.View:
                    return RefactoringType.EncapsulateAsView;
            }

            return RefactoringType.EncapsulateAsSp;
        }

        /// <summary>
        /// Failures in update management are logged and shown with the exception message, not
        /// rethrown.
        /// </summary>
        private static void ManageUpdatesInternal(IWin32Window parentForm)
        {
            try
            {
                SelsaRen.Updater.ProductUpdater.ManageUpdates();
            }
            catch (Exception exc)
            {
                RefactorLogger.Instance.Exception(exc);
                var warningManageUpdates = SelsaRen.Common.UI.Forms.MetroMessage
.Warning(parentForm, string.Format(GuiStrings.ERROR_MANAGE_UPDATES, exc.Message),
MessageBoxButtons.OK);
            }
        }

        #endregion Private
        #endregion Methods
    }
}
