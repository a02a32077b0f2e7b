/*
 * Serves as the add-in's bridge between editor or object-explorer commands and the SQL refactoring
 * and formatting engine. Most static commands check the selected SqlNode, create a fresh
 * AddinWrapper, and look up the target object, which loads a Scripting metadata snapshot for the
 * node's session and builds a Refactoring engine over it. They then show a dialog that is handed
 * the wrapper. The Process* methods run one engine operation and copy its Warnings, Dependencies
 * and Summaries into fields that the public properties expose. The snapshot is reloaded only when
 * the session's server or database changes, so m_node must be set before InitRefactor runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Formatting.Obfuscation;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Refactoring;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Refactor.Forms;
using SelsaRen.Refactor.Forms.FormatObjects;
using SelsaRen.Refactor.Forms.Options;
using SelsaRen.Refactor.Forms.Refactor;
using SelsaRen.Refactor.Options;
using SelsaRen.Refactor.Properties;
using SelsaRen.Updater;
using Session = SelsaRen.Common.Formatting.Helpers.Session;

namespace SelsaRen.Refactor
{
    public partial class AddinWrapper : IDisposable
    {
        /// <summary>
        /// Default schema that ProcessEncapsulateForGoBlock uses when the caller passes a null or
        /// empty schema.
        /// </summary>
        private const string DBO_NAMESPACE = "dbo";
        /// <summary>
        /// Static, so every instance shares it. RunRefactoring overwrites it on each
        /// FindUnusedVariablesAndParameters run. A run that returns early, such as one for a SQL
        /// 2000 server or one with no server or database, leaves the previous value in place.
        /// </summary>
        private static ReadOnlyCollection<SyntaxError> m_refactorResultForFindUnused;
        /// <summary>
        /// Server and database that the current m_scripting snapshot was loaded for. They are set
        /// only after a successful Reload in InitScripter, and NeedReInitScripting compares them
        /// with the session to decide whether to reload.
        /// </summary>
        private string m_currentScripterDatabase;
        private string m_currentScripterServer;
        /// <summary>
        /// Engine built over m_scripting by InitRefactor. It is set back to null whenever the
        /// snapshot is reloaded, so it is rebuilt for the new metadata. It stays null for a SQL
        /// 2000 server, and Dispose disposes it.
        /// </summary>
        private Common.Formatting.Refactoring.Refactoring m_engine;
        /// <summary>
        /// Set by the encapsulation branch of RunRefactoring from the dialog's new-query choice. It
        /// is reset to false before the dialog opens.
        /// </summary>
        private bool m_openScriptInNewQueryIsSelected;
        /// <summary>
        /// Maps each refactoring type to the object classes the scripter loads for it.
        /// InitialLoadOptions fills it in the constructor, and GetCurrentLoadOptions reads it.
        /// </summary>
        private Dictionary<RefactoringType, IEnumerable<SqlObjClass>> m_refactorLoadOptions;
        private ReadOnlyCollection<Warning> m_refactorMessages;
        private ReadOnlyCollection<ISqlObject> m_refactorModifiedObjects;
        private ReadOnlyCollection<Summary> m_refactorSummaries;
        private RefactoringType m_refactorUsed;
        /// <summary>
        /// Metadata snapshot of one server and database. NeedReInitScripting creates it on demand,
        /// InitScripter fills it, and ForceInitRefactor drops it.
        /// </summary>
        private Scripting m_scripting;
        /// <summary>
        /// Source script after encapsulation when the user chose to modify it. RunRefactoring sets
        /// it to null when the dialog is cancelled or the source is left unmodified.
        /// </summary>
        private string m_modifiedSourceString = "";
        /// <summary>
        /// Placeholder node with empty fields and an empty session. It lets Session,
        /// GetSqlConnection and the methods that assign m_node.Session work before a real node is
        /// stored. After a lookup method stores the caller's node here, later Session assignments
        /// write into that caller's object.
        /// </summary>
        private SqlNode m_node = new SqlNode(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, new Session(string.Empty, string.Empty, string.Empty, string.Empty, null, System.Data.SqlClient.SqlAuthenticationMethod.NotSpecified));
        private string m_refactorResult = string.Empty;
        /// <summary>
        /// Text selected in the query editor. RunRefactoring and ProcessEncapsulate store it before
        /// any work starts.
        /// </summary>
        private string m_selectedTextFromQe = "";

        public AddinWrapper()
        {
            // Load options must exist before the first InitRefactor, because GetCurrentLoadOptions
            // reads them on every call.
            InitialLoadOptions();
        }

        public static ReadOnlyCollection<SyntaxError> RefactorResultForFindUnused
        {
            get
            {
                // Reads the shared static field, so the value comes from whichever instance last
                // ran the find-unused refactoring.
                return m_refactorResultForFindUnused;
            }
        }

        public List<string> AllDataTypes
        {
            // Built-in types come first, then user-defined ones. Both parts read m_scripting, so a
            // snapshot must already be loaded.
            get
            {
                List<string> dataTypes = new List<string>();
                dataTypes.AddRange(SqlDataTypes);
                dataTypes.AddRange(UserDefinedDataTypes);

                return dataTypes;
            }
        }

        public string ModifiedSourceString
        {
            get
            {
                return m_modifiedSourceString;
            }
            set
            {
                m_modifiedSourceString = value;
            }
        }

        public bool OpenScriptInNewQueryIsSelected
        {
            get
            {
                return m_openScriptInNewQueryIsSelected;
            }
        }

        public ReadOnlyCollection<Warning> RefactorMessages
        {
            get
            {
                return m_refactorMessages;
            }
        }

        public ReadOnlyCollection<ISqlObject> RefactorModifiedObjects
        {
            get
            {
                return m_refactorModifiedObjects;
            }
        }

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

        public ReadOnlyCollection<Summary> RefactorSummaries
        {
            get
            {
                return m_refactorSummaries;
            }
        }

        public string SelectedTextFromQe
        {
            get
            {
                return m_selectedTextFromQe;
            }
            set
            {
                m_selectedTextFromQe = value;
            }
        }

        public Session Session
        {
            get
            {
                return m_node.Session;
            }
        }

        public List<string> SqlDataTypes
        {
            get
            {
                List<string> dataTypes = new List<string>();
                dataTypes.Sort();
                // Names come from Helper for the loaded server version, in the order Helper
                // returns them.
                dataTypes.AddRange(Helper.GetDataTypes(m_scripting.Description.ServerVersion));
                return dataTypes;
            }
        }

        public SqlNode SqlNode
        {
            get { return m_node; }
        }

        public int SqlServerVersion
        {
            get
            {
                // -1 means no snapshot exists yet. Otherwise the loaded server's version number is
                // returned unchanged.
                if (m_scripting == null)
                {
                    return -1;
                }
                return m_scripting.Description.ServerVersion;
            }
        }

        public List<string> UserDefinedDataTypes
        {
            // Each user-defined type becomes "owner.name:native". For example, owner dbo, name
            // Phone, native varchar with precision 20 gives "dbo.Phone:varchar(20)". The list is
            // sorted before it is returned.
            get
            {
                List<string> retVal = new List<string>();

                foreach (object obj in m_scripting.DataTypes)
                {
                    // Entries that are SqlObjects of another kind are skipped. An entry that is
                    // not a SqlObject at all would fail the cast and throw.
                    SqlDataType tempDataType = (SqlObject)obj as SqlDataType;
                    if (tempDataType != null)
                    {
                        retVal.Add(StringUtility.Format("{0}.{1}:{2}",
                            tempDataType.Owner, tempDataType.Name, PrepareNativeDataTypeName(tempDataType)));
                    }
                }

                retVal.Sort();
                return retVal;
            }
        }

        public static void About(IWin32Window mainWindow)
        {
            // Errors from the About window are logged and then rethrown to the caller.
            try
            {
                ActivationUI.ShowAboutFree(mainWindow, AddinInfo.Instance);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        public static string AddSurrogateKey(SqlNode node, IWin32Window owner)
        {
            // Returns null after any failed check, with a message shown to the user. Returns the
            // dialog's script when the user confirms, and an empty string when the user cancels.
            try
            {
                AddinLogger.Instance.Info("Refactor AddSurrogateKey is called.");
                Cursor.Current = Cursors.WaitCursor;
                if (node == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                // A fresh wrapper keeps this command's snapshot and engine separate from any other
                // command. ForceInitRefactor clears result state before the lookup.
                AddinWrapper engine = new AddinWrapper();
                engine.ForceInitRefactor();
                // The node must name a server, database and object, or there is nothing to look
                // up.
                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return null;
                }

                // Clears the result again just before the lookup, so RefactorResult starts empty
                // for this run.
                engine.ForceInitRefactor();
                engine.RefactorResult = string.Empty;
                // Stores the node in m_node and loads metadata with the AddSurrogateKey load
                // options. A null result also covers load failures, which the lookup swallows.
                SqlObject selectedObject = engine.ExtractSqlObjectByName(RefactoringType.AddSurrogateKey, node);
                if (selectedObject == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.OBJECT_NOT_FOUND);
                    return null;
                }
                // Objects from SQL 2000 are rejected before any table-specific check runs.
                if (SqlHelper.Is2000Object(selectedObject))
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return null;
                }
                SqlTable selectedTable = selectedObject as SqlTable;
                if (selectedTable == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK);
                    return null;
                }
                // Only tables of the Sql2012Table type can be FileTables, so other table types
                // skip this check.
                Sql2012Table sql2012SelectedTable = selectedTable as Sql2012Table;
                if (sql2012SelectedTable != null && sql2012SelectedTable.IsFileTable)
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return null;
                }

                // A null column list means the selected columns could not be resolved for this
                // table.
                List<SqlColumn> selctedColumns = engine.ExtractSqlColumnsByName(RefactoringType.AddSurrogateKey, node);
                if (selctedColumns == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_ADD_SK);
                    return null;
                }
                // Sums the column counts across all natural-column groups. For example, groups [a,
                // b] and [c] give 3.
                IList<IList<IColumn>> naturalColumnList = engine.GetNaturalColumnList(RefactoringType.AddSurrogateKey, selectedTable);
                int sizeOfNaturalColumns = 0;
                foreach (IList<IColumn> il in naturalColumnList)
                {
                    sizeOfNaturalColumns += il.Count;
                }
                // keyList is null when the table has neither primary keys nor unique constraints.
                List<SqlIndexedConstraint> keyList = CreateKeyList(selectedTable);
                // This is checked first but only applies when keys exist. With no keys at all, the
                // next check shows the no-primary-key warning, even when no natural columns exist
                // either.
                if (keyList != null && sizeOfNaturalColumns == 0) 
                { 
                    AddinMessage.Instance.Warning(owner, GuiStrings.GUI_ADD_SURROGATE_KEY_NO_NATURAL_COLUMNS, MessageBoxButtons.OK);
                    return null;
                }
                if (keyList == null) 
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.GUI_ADD_SURROGATE_KEY_NO_PK, MessageBoxButtons.OK);
                    return null;
                }
                // The form receives the table, the chosen columns, the candidate keys and this
                // wrapper. The form is disposed when the block ends.
                using (AddSurrogateKeyFormDX slaskForm = new AddSurrogateKeyFormDX(selectedTable, selctedColumns, keyList, engine))
                {
                    // The cursor is reset to normal so the modal dialog does not show the wait
                    // cursor.
                    Cursor.Current = Cursors.Default;
                    if (slaskForm.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return slaskForm.RefactorResult;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Error during Add surrogate key Refactor;");
                AddinLogger.Instance.Exception(ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // Reached only when the dialog is closed without OK.
            return string.Empty;
        }

        public static string ChangeParameters(SqlNode node, IWin32Window owner)
        {
            // Returns null after a failed check and also when the dialog is cancelled, unlike
            // AddSurrogateKey, which returns an empty string on cancel.
            AddinLogger.Instance.Info("Refactor RemoveParameter is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (node == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper engine = new AddinWrapper();
                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                // ForceInitRefactor runs only after the node checks pass. The wrapper is new
                // either way.
                engine.ForceInitRefactor();
                engine.RefactorResult = string.Empty;

                // With the ChangeParameters type, the lookup also fills ParameterValidation with
                // the database description and the user-defined data types.
                SqlObject selectedObject = engine.ExtractSqlObjectByName(RefactoringType.ChangeParameters, node);

                if (selectedObject == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS);
                    return null;
                }
                // Only procedures and functions have parameters to change, so any other object
                // class is rejected below.
                SqlProcedure selectedProcedure = selectedObject as SqlProcedure;
                SqlFunction selectedFunction = selectedObject as SqlFunction;

                //check if SP or FUNC and return in other case
                if (selectedProcedure == null && selectedFunction == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_CHANGE_PARAMMETERS);
                    return null;
                }

                //if the selected SP is 2000 it cannot be refactored
                if (SqlHelper.Is2000Procedure(selectedObject))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                //if the selected FN is 2000 it cannot be refactored
                if (SqlHelper.Is2000Function(selectedObject))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                // The type code comes from the current session's connection string and the object
                // name only. A code of AF gets the aggregate message, FS or FT gets the CLR
                // function message, and PC gets the CLR procedure message. Any other code,
                // including null, falls through to the dialog.
                string isClrFunction = Helper.IsClrFunctionOfType(engine.GetSqlConnection(), engine.SqlNode.ObjectName);
                switch (isClrFunction)
                {
                    case "AF":
                        AddinMessage.Instance.Info(owner, GuiStrings.GUI_AGGREGATE_CANNOT_MODIFY);
                        return null;
                    case "FS":
                    case "FT":
                        AddinMessage.Instance.Info(owner, GuiStrings.GUI_CLR_FUNC_CANNOT_MODIFY);
                        return null;
                    case "PC":
                        AddinMessage.Instance.Info(owner, GuiStrings.GUI_CLR_PROC_CANNOT_MODIFY);
                        return null;
                }

                // The form works on this wrapper and the selected object. Its RefactorResult is
                // returned only when the user confirms.
                using (RemoveParametersFormDX removeParForm = new RemoveParametersFormDX(engine, selectedObject))
                {
                    if (removeParForm.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return removeParForm.RefactorResult;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Error during Remove Parameter Refactor;");
                AddinLogger.Instance.Exception(ex);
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
            // isStartup chooses between the startup check, which also covers renewal, and the
            // manual update check.
            CheckForUpdatesInternal(parentForm, isStartup);
        }

        public static void ContactUs()
        {
            OpenBrowser(HelpLinks.CONTACT_US_URL);
        }

        public static string CopySqlCodeAs(string text, LanguageSettings lang)
        {
            // Exceptions are logged and rethrown. The end-of-run log line and the cursor reset
            // happen in finally, whatever the outcome.
            AddinLogger.Instance.Info("Copy-SQL-Code-As Begin");

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The conversion itself is done by the supplied language settings.
                return lang.CopySql(text);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("RefactorManager.cs, Exception in CopySqlCodeAs().");
                AddinLogger.Instance.Exception(ex);
                throw;
            }
            finally
            {
                AddinLogger.Instance.Info("Copy-SQL-Code-As End");
                Cursor.Current = Cursors.Default;
            }
        }

        public static AddinWrapper EncapsulateCodeAsScalarInlineFunction(Session session, string text,
           string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            // Returns the wrapper itself, so the caller can read RefactorResult,
            // ModifiedSourceString and OpenScriptInNewQueryIsSelected after the dialog closes.
            return RefactorSql(RefactoringType.EncapsulateAsScalarInlineFunction, session,
                                text, selectedText, endPoint, bottomPoint, topPoint, owner);
        }

        public static AddinWrapper EncapsulateCodeAsStoredProcedure(Session session, string text,
            string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            // Same flow as the other encapsulate commands, using the stored-procedure type.
            return RefactorSql(RefactoringType.EncapsulateAsSp, session, text,
                selectedText, endPoint, bottomPoint, topPoint, owner);
        }

        public static AddinWrapper EncapsulateCodeAsTableInlineFunction(Session session, string text,
            string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            // Same flow, using the table-valued inline function type.
            return RefactorSql(RefactoringType.EncapsulateAsTableInlineFunction, session, text,
                selectedText, endPoint, bottomPoint, topPoint, owner);
        }

        public static AddinWrapper EncapsulateCodeAsView(Session session, string text,
            string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            // Same flow, using the view type.
            return RefactorSql(RefactoringType.EncapsulateAsView, session, text,
                selectedText, endPoint, bottomPoint, topPoint, owner);
        }

        public static string FormatSql(FormattingOptions profile, string input, IWin32Window owner, Action<int> tabSize = null, int activeLine = 1, Action<Point> goToLine = null, Action<IList<SyntaxError>> highlight = null)
        {
            Cursor.Current = Cursors.WaitCursor;

            AddinLogger.Instance.Info("Formatting SQL is called;");

            try
            {
                if (string.IsNullOrEmpty(input))
                {
                    AddinLogger.Instance.Warning("Formatting SQL stopped: no input string");
                    return null;
                }

                if (profile == null)
                {
                    AddinLogger.Instance.Warning("Formatting SQL stopped: profile is null");
                    return null;
                }

                string formattedString;
                IList<SyntaxError> errors = null;

                try
                {
                    // errors is filled by the formatter. A non-empty list means the output must
                    // not be used.
                    formattedString = FormattingRules.FormatSql(input, profile, out errors);
                }
                catch (Exception ex)
                {
                    // On a formatter exception the user is warned and the method continues with a
                    // null result. The tab-size callback below still runs.
                    formattedString = null;
                    AddinMessage.Instance.Warning(owner, GuiStrings.SCRIPT_CANNOT_BE_FORMATTED, MessageBoxButtons.OK);
                    AddinLogger.Instance.Exception(ex);
                }

                // The editor's tab size is updated only when the profile indents with spaces. It
                // receives the profile's spaces-per-tab count.
                if (tabSize != null && profile.GeneralIndentType == Common.Formatting.Formatting.Enums.IndentType.Space)
                {
                    tabSize(profile.GeneralSpaceCountInTab);
                }

                if ((errors != null) && errors.Count > 0)
                {
                    // The highlight callback runs before the modal error list, so the editor marks
                    // the errors while the list is open.
                    if (highlight != null)
                    {
                        highlight(errors);
                    }

                    // The error list opens at activeLine and can move the editor through the
                    // goToLine callback.
                    SqlErrorsFormDX window = new SqlErrorsFormDX(errors, activeLine)
                    {
                        GoToLine = goToLine
                    };

                    window.ShowDialog();

                    // Any syntax error gives null, even if the formatter also produced text.
                    return null;
                }

                return formattedString;
            }
            catch (Exception e)
            {
                // Unexpected exceptions are only logged. Control then falls through to return
                // null.
                AddinLogger.Instance.Exception(e);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return null;
        }

        public static string FormatSqlObjects(SqlNode node, IList<FormattingOptions> formattingOptionsList, IWin32Window owner)
        {
            AddinLogger.Instance.Info("Refactor FormatSqlObjects is called.");
            try
            {
                // A node is needed with a session, a server and a user database. System databases
                // are rejected below.
                if (node == null || node.Session == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.SELECT_USER_DATABASE);
                    return null;
                }

                if (SqlHelper.IsSystemDatabase(node.Database))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.USER_SELECTED_SYSTEM_DATABASE);
                    return null;
                }

                // The form gets the node's session and every formatting profile. Its
                // FormattingString is returned only when the dialog ends with OK.
                using (FormatObjectsFormDX formatSQLObjects = new FormatObjectsFormDX(node.Session,
                                                                                      formattingOptionsList))
                {
                    formatSQLObjects.ShowDialog(owner);
                    if (formatSQLObjects.DialogResult == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return formatSQLObjects.FormattingString;
                    }
                }
                // Cancel or any other dialog result gives null.
                return null;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Error during FormatSqlObjects Refactor;");
                AddinLogger.Instance.Exception(ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public static void FormatSqlScripts(IWin32Window owner)
        {
            // The batch formatting dialog works on its own. Nothing is returned to the caller.
            new BatchFormattingFormDX().ShowDialog(owner);
        }

        public static void Help()
        {
            OpenBrowser(HelpLinks.HELP_ONLINE_LOCATION);
        }

        public static string ObfuscateSql(string input, ObfuscationOptions options, IWin32Window owner)
        {
            // A null result means the script could not be processed. The exception is shown as a
            // fixed warning and logged, not rethrown.
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                return Obfuscator.Obfuscate(input, options);
            }
            catch (Exception e)
            {
                AddinMessage.Instance.Warning(owner, "SQL script can't be obfuscated. Please ensure that you have entered a valid SQL script.", MessageBoxButtons.OK);
                AddinLogger.Instance.Exception(e);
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

        public static string QualifyObjectNames(Session session, string text, string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            // RunRefactoring first copies the selection into RefactorResult. An early return
            // therefore gives back the selection unchanged.
            return RefactorSql(RefactoringType.QualifyName, session, text, selectedText, endPoint, bottomPoint, topPoint, owner).RefactorResult;
        }

        public static string ReplaceOneToManyRelationship(SqlNode node, IWin32Window owner)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                AddinLogger.Instance.Info("Refactor ReplaceOneToManyRelationship is called.");
                if (node == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper engine = new AddinWrapper();
                engine.ForceInitRefactor();
                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED);
                    return null;
                }

                engine.ForceInitRefactor();
                engine.RefactorResult = string.Empty;
                // The lookup loads metadata with the AddSurrogateKey load options.
                SqlObject selectedObject = engine.ExtractSqlObjectByName(RefactoringType.AddSurrogateKey, node);
                if (selectedObject == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY);
                    return null;
                }
                if (SqlHelper.Is2000Object(selectedObject))
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return null;
                }
                SqlTable selectedTable = selectedObject as SqlTable;
                if (selectedTable == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_REPLACE_ONE_TO_MANY);
                    return null;
                }
                Sql2012Table sql2012SelectedTable = selectedTable as Sql2012Table;
                if (sql2012SelectedTable != null && sql2012SelectedTable.IsFileTable)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED);
                    return null;
                }

                // Checked from most to least specific: no keys of either kind, then no foreign
                // keys, then no primary key. The user sees one precise message.
                if (selectedTable.ForeignKeys.Count == 0 && selectedTable.PrimaryKeys.Count == 0)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_PK_FK);
                    return null;
                }

                if (selectedTable.ForeignKeys.Count == 0)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_FK);
                    return null;
                }

                if (selectedTable.PrimaryKeys.Count == 0)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_NO_PK);
                    return null;
                }
                
                // The flag starts true and becomes false once any foreign key references a table
                // with a different name. Only names are compared, not schemas. For example, Emp
                // with only an Emp-to-Emp foreign key is rejected, while an extra foreign key to
                // Dept lets it through.
                bool foundNoneSelfReferencingFk = true;
                foreach (SqlForeignKey sqlFk in selectedTable.ForeignKeys)
                {
                    if (StringUtility.Compare(sqlFk.RefTable.Name, selectedTable.Name) != 0)
                    {
                        foundNoneSelfReferencingFk = false;
                    }
                }
                if (foundNoneSelfReferencingFk)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_COPY_ONE_TO_MANY_LINKS_TABLE_HAS_ONLY_SF);
                    return null;
                }
                
                // The form receives the table and this wrapper. Its RefactorResult is returned
                // only on OK.
                using (CopyOneToManyLinksFormDX oneToManyForm = new CopyOneToManyLinksFormDX(selectedTable, engine))
                {
                    if (oneToManyForm.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return oneToManyForm.RefactorResult;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Error during ReplaceOneToManyRelationship refactoring;");
                AddinLogger.Instance.Exception(ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return string.Empty;
        }

        public static string SafeRename(SqlNode node, IWin32Window owner)
        {
            try
            {
                AddinLogger.Instance.Info("Refactor SmartRename is called.");
                if (node == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper engine = new AddinWrapper();
                SqlObject selectedObject = null;
                SqlColumn selectedColumn = null;
                SqlParameter selectedParameter = null;
                engine.ForceInitRefactor();
                engine.RefactorResult = string.Empty;

                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                    return null;
                }

                if (node.IsSystemObject)
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED,
                                                  MessageBoxButtons.OK);
                    return null;
                }
                // ViewColumn is treated as Column. This also rewrites Type on the caller's node
                // object.
                if (node.Type == "ViewColumn")
                {
                    node.Type = "Column";
                }
                // The node type picks exactly one lookup: Param for parameters, Column for
                // columns, anything else for schema objects. The other two targets stay null.
                if (node.Type == "Param")
                {
                    selectedParameter = engine.ExtractSqlParameterByName(RefactoringType.SmartParameterRename, node);
                }
                else if (node.Type == "Column")
                {
                    selectedColumn = engine.ExtractSqlColumnByName(RefactoringType.SmartColumnRename, node);
                }
                else
                {
                    selectedObject = engine.ExtractSqlObjectByName(RefactoringType.SmartObjectRename, node);
                }

                if (selectedObject == null && selectedColumn == null && selectedParameter == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                    return null;
                }

                // The SQL 2000 and FileTable checks apply only to schema objects. Columns and
                // parameters go straight to the form.
                if (selectedObject != null)
                {
                    if (SqlHelper.Is2000Object(selectedObject) || SqlHelper.Is2000Procedure(selectedObject) ||
                        SqlHelper.Is2000Function(selectedObject) || SqlHelper.Is2000View(selectedObject))
                    {
                        AddinMessage.Instance.Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                        return null;
                    }

                    SqlTable selectedTable = selectedObject as SqlTable;
                    if (selectedTable != null)
                    {
                        Sql2012Table sql2012SelectedTable = selectedTable as Sql2012Table;
                        if (sql2012SelectedTable != null && sql2012SelectedTable.IsFileTable)
                        {
                            AddinMessage.Instance.Warning(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                            return null;
                        }
                    }
                }
                // The form's constructor sets InitialConditionStatus and NullObjects. Both are
                // checked before the dialog is shown, and the form is disposed either way.
                using (SafeRenameFormDX objectWindow = new SafeRenameFormDX(engine, selectedObject, selectedColumn, selectedParameter))
                {
                    if (objectWindow.InitialConditionStatus == RequirementsStatus.NonSupportedObjectType)
                    {
                        AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SMART_RENAME);
                        return null;
                    }

                    if (objectWindow.NullObjects)
                    {
                        AddinMessage.Instance.Warning(owner, GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR, MessageBoxButtons.OK);
                        return null;
                    }

                    if (objectWindow.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return objectWindow.RefactorResult;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Error during safe rename Refactor;");
                AddinLogger.Instance.Exception(ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return string.Empty;
        }

        public static DialogResult ShowLanguageOptions()
        {
            // The options are saved only when the dialog ends with OK. The wait cursor is reset in
            // finally even if Save throws.
            DialogResult result = LanguageOptionsDX.Instance.ShowDialog();
            if (result == DialogResult.OK)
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

            return result;
        }

        public static DialogResult ShowOptions(string activeCode)
        {
            // The options form previews formatting on the user's current code.
            OptionsForm.Instance.SetUserExampleSource(activeCode);
            DialogResult result = OptionsForm.Instance.ShowDialog();
            // On Cancel, the stored options are reloaded and the form's collection is reset, so
            // edits made in the dialog are thrown away.
            if (result == DialogResult.Cancel)
            {
                ApplicationOptions.Instance.Load();
                OptionsForm.Instance.Collection = ApplicationOptions.Instance.Public.FormatColl;
            }

            return result;
        }

        public static string SplitTable(SqlNode node, IWin32Window owner)
        {
            AddinLogger.Instance.Info("Refactor Split table is called.");

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (node == null)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.NO_NODE_SELECTED);
                    return null;
                }

                AddinWrapper engine = new AddinWrapper();
                if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SPLIT_TABLE);
                    return null;
                }

                // The wrapper is reset before the system-object check. Here that check runs after
                // this reset, not before it as in the other commands.
                engine.ForceInitRefactor();
                engine.RefactorResult = string.Empty;

                if (node.IsSystemObject)
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.GUI_SYSTEM_OBJECT_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return null;
                }

                SqlObject selectedObject = engine.ExtractSqlObjectByName(RefactoringType.SplitTable, node);

                if (selectedObject == null)
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.OBJECT_NOT_FOUND1, MessageBoxButtons.OK);
                    return null;
                }

                // Only objects of the Table class can be split. Views and routines are rejected
                // with the generic message.
                if (selectedObject.ObjectClass != SqlObjClass.Table)
                {
                    AddinMessage.Instance.Info(owner, GuiStrings.GUI_CANNOT_REFACTOR_SPLIT_TABLE);
                    return null;
                }

                if (SqlHelper.Is2000Object(selectedObject))
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return null;
                }

                Sql2012Table sql2012SelectedTable = selectedObject as Sql2012Table;
                if (sql2012SelectedTable != null && sql2012SelectedTable.IsFileTable)
                {
                    AddinMessage.Instance.Warning(owner, GuiStrings.FILE_TABLES_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return null;
                }

                using (SplitTableFormDX renameObjectForm = new SplitTableFormDX(engine, selectedObject))
                {
                    // NullObjects is set by the form's constructor. When true, the schema could
                    // not be validated and the dialog is never shown.
                    if (renameObjectForm.NullObjects == true)
                    {
                        AddinMessage.Instance.Warning(owner, GuiStrings.SCHEMA_OBJECT_VALIDITY_ERROR, MessageBoxButtons.OK);
                        return null;
                    }

                    if (renameObjectForm.ShowDialog(owner) == DialogResult.OK)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        return renameObjectForm.RefactorResult;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Error during Split table Refactor;");
                AddinLogger.Instance.Exception(ex);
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

        public static ReadOnlyCollection<SyntaxError> UnusedVariables(Session session, string text, string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            // The returned wrapper is discarded. The result is read from the shared static field
            // that RunRefactoring fills.
            RefactorSql(RefactoringType.FindUnusedVariablesAndParameters, session, text,
                selectedText, endPoint, bottomPoint, topPoint, owner);

            return RefactorResultForFindUnused;
        }

        public static string WildcardExpansion(Session session, string text, string selectedText, Point endPoint, Point bottomPoint, Point topPoint, IWin32Window owner)
        {
            // Returns the selection unchanged when RunRefactoring exits early, because
            // RefactorResult starts as the selection.
            return RefactorSql(RefactoringType.ExpandWildcards, session, text, selectedText, endPoint, bottomPoint, topPoint, owner).RefactorResult;
        }

        public void Dispose()
        {
            // Only the engine is disposed here. The scripting connection is released only by
            // FreeScripterConnection.
            if (m_engine != null)
            {
                m_engine.Dispose();
            }

            GC.SuppressFinalize(this);
        }

        public string FormatObjects(List<ISqlCommentedObject> objectsList, FormattingOptions formattingOptions)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();

                InitRefactor(RefactoringType.FormatObjects);

                MetadataHelper metadataHelper = new MetadataHelper(m_scripting);
                m_refactorResult = m_engine.FormatObjects(metadataHelper, objectsList, formattingOptions);
                m_refactorMessages = m_engine.Warnings;
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return m_refactorResult;
        }

        public string GetSqlConnection()
        {
            // Returns null when there is no node or session. Otherwise it returns the connection
            // string of the session's current connection.
            if (m_node == null || m_node.Session == null)
            {
                return null;
            }

            return m_node.Session.CurrentSession.ConnectionString;
        }

        internal static void OpenBrowser(string linkToOpen)
        {
            // Hands the link to the operating system, which opens it with the default handler.
            Process.Start(linkToOpen);
        }

        internal bool DoesObjectExists(RefactoringType refactor, SqlNode node)
        {
            int objectsCount = 0;
            m_node = node;
            try
            {
                InitRefactor(refactor);

                foreach (SqlObject sqlObject in this.m_scripting.Objects)
                {
                    if (StringUtility.Compare(sqlObject.Name, m_node.ObjectName, true) == 0 &&
                            StringUtility.Compare(sqlObject.Owner, m_node.SchemaName, true) == 0)
                        objectsCount++;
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

            if (objectsCount > 0)
            {
                return true;
            }
                return false;
            
        }

        internal SqlObjectsCollection ExtractAllSqlSchemas(RefactoringType refactor, Session session)
        {
            // Replaces m_node's session with a new Session built from the given server, database,
            // login and password. The authentication method is unspecified.
            m_node.Session = new Session(session.ServerName, session.DatabaseName, session.Login, session.Password, null, System.Data.SqlClient.SqlAuthenticationMethod.NotSpecified);
            try
            {
                InitRefactor(refactor);
                // Returns the snapshot's schema collection itself. Any exception during loading
                // gives null.
                return m_scripting.Schemas;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
        }

        internal DbDescription ExtractDatabaseDescription(string databaseName)
        {
            // Linear search of the snapshot's databases. The first match is returned, or null when
            // none matches. A snapshot must already be loaded.
            DbDescription dbDescription = null;

            try
            {
                foreach (DbDescription db in m_scripting.Databases)
                {
                    if (StringUtility.Compare(databaseName, db.Name, false) == 0)
                    {
                        dbDescription = db;
                        break;
                    }
                }

                return dbDescription;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        internal IDictionary<string, string> ExtractDefaultValuesForObject(SqlCommentedObject sqlCommentedObject)
        {
            // Uses the engine already built by an earlier InitRefactor. Any exception gives null.
            try
            {
                return m_engine.LoadParametersDefaultValues(sqlCommentedObject);
            }
            catch (Exception)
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
        /// The session parameter replaces m_node's session before loading with the FormatObjects
        /// options. Every object in the collection is copied into a new list.
        /// </summary>
        internal List<ISqlCommentedObject> ExtractSqlCommentedObjects(Session season)
        {
            m_node.Session = season;
            List<ISqlCommentedObject> retVal;

            try
            {
                InitRefactor(RefactoringType.FormatObjects);
                SqlObjectsCollection objCollection = m_scripting.Objects;
                retVal = new List<ISqlCommentedObject>();

                // The foreach casts each element to ISqlCommentedObject. An element that does not
                // implement it would throw.
                foreach (ISqlCommentedObject obj in objCollection)
                {
                    retVal.Add(obj);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return retVal;
        }

        internal SqlObject ExtractSqlObjectByName(RefactoringType refactor, SqlNode node)
        {
            SqlObject result = null;

            m_node = node;
            try
            {
                InitRefactor(refactor);

                foreach (SqlObject sqlObject in this.m_scripting.Objects)
                {
                    if (string.Equals(sqlObject.Name, m_node.ObjectName) && string.Equals(sqlObject.Owner, m_node.SchemaName))
                    {
                        result = sqlObject;
                        break;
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

            // Only ChangeParameters needs the extra validation data below. That part runs outside
            // the try, so its exceptions propagate.
            if (refactor != RefactoringType.ChangeParameters)
            {
                return result;
            }

            ParameterValidation.Instance.DatabaseDescription = ExtractDatabaseDescription(m_node.Database);

            List<SqlDataType> usersDataTypes = new List<SqlDataType>();
            // Only SqlDataType entries go into ParameterValidation's user-defined type list.
            foreach (object sqlSubObject in this.m_scripting.DataTypes)
            {
                SqlDataType sqlDataType = sqlSubObject as SqlDataType;
                if (sqlDataType != null)
                {
                    usersDataTypes.Add(sqlDataType);
                }
            }

            ParameterValidation.Instance.UserDefinedDataTypes = usersDataTypes;
            return result;
        }

        internal SqlParameter ExtractSqlParameterByName(RefactoringType refactor, SqlNode node)
        {
            SqlParameter result = null;

            m_node = node;
            try
            {
                InitRefactor(refactor);
                foreach (SqlObject sqlObject in m_scripting.Objects)
                {
                    if (StringUtility.Compare(sqlObject.Name, node.ParentName, true) == 0 && StringUtility.Compare(sqlObject.Owner, node.ParentSchemaName, true) == 0)
                    {
                        ColumnsCollection colColl = null;

                        // Procedures expose parameters through SqlProcedure, while functions and
                        // aggregates do so through SqlFunction. Other classes have none.
                        if (sqlObject.ObjectClassName == "Procedure")
                        {
                            colColl = ((SqlProcedure)sqlObject).Parameters;
                        }
                        else if ((sqlObject.ObjectClassName == "Function") || (sqlObject.ObjectClassName == "Aggregate"))
                        {
                            colColl = ((SqlFunction)sqlObject).Parameters;
                        }

                        if (colColl != null)
                        {
                            foreach (SqlParameter p in colColl)
                            {
                                if (StringUtility.Compare(p.Name, node.ObjectName, true) == 0)
                                {
                                    result = p;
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

            return result;
        }

        internal void ForceInitRefactor()
        {
            m_refactorMessages = null;
            m_refactorResult = string.Empty;
            m_scripting = null;
            m_engine = null;
        }

        internal void FreeScripterConnection()
        {
            // Does nothing when no snapshot exists. Errors while freeing are logged and not
            // rethrown.
            try
            {
                if (m_scripting != null)
                {
                    m_scripting.Free();
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Exception during connection disposing in FreeScripterConnection");
                AddinLogger.Instance.Exception(ex);
            }
        }

        internal int GetCountOfSqlObjectByName(RefactoringType refactor, SqlNode node)
        {
            int count = 0;

            m_node = node;
            try
            {
                InitRefactor(refactor);

                SqlObjectsCollection objColl = m_scripting.Objects;
                if ((StringUtility.Compare(m_node.Type, "Table", true) == 0 ||
                        StringUtility.Compare(m_node.Type, "View", true) == 0 ||
                        StringUtility.Compare(m_node.Type, "Procedure", true) == 0 ||
                        StringUtility.Compare(m_node.Type, "Function", true) == 0 ||
                        StringUtility.Compare(m_node.Type, "Aggregate", true) == 0))
                {

                    foreach (SqlObject sqlObject in objColl)
                    {
                        if (StringUtility.Compare(sqlObject.Name, m_node.ObjectName, true) == 0 &&
                            StringUtility.Compare(sqlObject.Owner, m_node.SchemaName, true) == 0 &&
                            StringUtility.Compare(sqlObject.ObjectClassName, m_node.Type, true) == 0)
                        {
                            count++;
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

            return count;
        }

        internal int GetCountOfSqlParameterByName(RefactoringType refactor, SqlNode node)
        {
            int count = 0;

            m_node = node;
            try
            {
                InitRefactor(refactor);
                foreach (SqlObject sp in m_scripting.Objects)
                {
                    if (StringUtility.Compare(sp.Name, m_node.ParentName, true) == 0 &&
                        StringUtility.Compare(sp.Owner, m_node.ParentSchemaName, true) == 0)
                    {
                        ColumnsCollection colColl = null;
                        if (sp.ObjectClassName == "Procedure")
                        {
                            colColl = ((SqlProcedure)sp).Parameters;
                        }
                        else if ((sp.ObjectClassName == "Function") || (sp.ObjectClassName == "Aggregate"))
                        {
                            colColl = ((SqlFunction)sp).Parameters;
                        }

                        if (colColl != null && StringUtility.Compare(m_node.Type, "Parameter", true) == 0)
                        {
                            foreach (SqlParameter p in colColl)
                            {
                                if (StringUtility.Compare(p.Name, m_node.ObjectName, true) == 0 &&
                                    StringUtility.Compare(p.ObjectClassName, m_node.Type, true) == 0)
                                {
                                    count++;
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

            return count;
        }

        internal IEnumerable<SqlObjClass> GetCurrentLoadOptions(RefactoringType currentRefactor)
        {
            IEnumerable<SqlObjClass> result;
            List<SqlObjClass> clone = new List<SqlObjClass>();

            if (!m_refactorLoadOptions.TryGetValue(currentRefactor, out result))
            {
                return clone;
            }

            foreach (SqlObjClass sqlObjClass in result)
            {
                clone.Add(sqlObjClass);
                AddinLogger.Instance.Info(StringUtility.Format("For refactor {0} objects of type {1} are loaded", currentRefactor.ToString(), sqlObjClass.ToString()));
            }

            return clone;
        }

        internal IList<IList<IColumn>> GetNaturalColumnList(RefactoringType refactor, SqlTable selectedTable)
        {
            IList<IList<IColumn>> retVal = null;
            try
            {
                InitRefactor(refactor);

                if (m_engine != null)
                {
                    retVal = Common.Formatting.Refactoring.Refactoring.GetNaturalColumnsList(selectedTable);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return retVal;
        }

        internal string[] GetObjectsNamesList()
        {
            // Copies the keys of the loaded Objects dictionary into an array. A snapshot must
            // already be loaded.
            string[] objectsArray = new string[m_scripting.Objects.AsIDictionary.Count];
            m_scripting.Objects.AsIDictionary.Keys.CopyTo(objectsArray, 0);
            return objectsArray;
        }

        internal List<string> GetSchemas(RefactoringType refactor, Session session)
        {
            List<string> schemas = new List<string>();

            m_node.Session = session;

            if (m_scripting == null)
            {
                InitRefactor(refactor, true);
            }

            // At version 90 or above the names come from Sql2005Schema objects. From -120 to -1
            // they come from Sql2008Schema objects. Any other value, such as 80 or -200, takes
            // SqlUser names from Users.
            if (m_scripting.Description.ServerVersion >= 90)
            {
                foreach (Sql2005Schema schema in m_scripting.Schemas)
                {
                    schemas.Add(schema.Name);
                }
            }
            else if (m_scripting.Description.ServerVersion < 0 && m_scripting.Description.ServerVersion >= -120)
            {
                foreach (Sql2008Schema schema in m_scripting.Schemas)
                {
                    schemas.Add(schema.Name);
                }
            }
            else
            {
                foreach (SqlObject sqlObject in m_scripting.Users)
                {
                    if (sqlObject is SqlUser)
                    {
                        schemas.Add(sqlObject.Name);
                    }
                }
            }

            return schemas;
        }

        internal List<string> GetSchemas(Session session)
        {
            List<string> schemas = new List<string>();

            m_node.Session = session;

            if (m_scripting == null)
            {
                List<SqlObjClass> options = new List<SqlObjClass> {SqlObjClass.Role, SqlObjClass.AppRole};

                InitRefactor(options, true, false);
            }

            // At 90 or above the names come from Sql2005Schema objects, and from 0 to 89 from
            // SqlUser entries. From -120 to -1 they come from Sql2008Schema objects. Below -120
            // the list stays empty, unlike the other overload, which falls back to users.
            if (m_scripting.Description.ServerVersion >= 90)
            {
                foreach (Sql2005Schema schema in m_scripting.Schemas)
                {
                    schemas.Add(schema.Name);
                }
            }
            else if (m_scripting.Description.ServerVersion >= 0)
            {
                foreach (SqlObject sqlObject in m_scripting.Users)
                {
                    if (sqlObject is SqlUser)
                    {
                        schemas.Add(sqlObject.Name);
                    }
                }
            }
            else if (m_scripting.Description.ServerVersion >= -120)
            {
                foreach (Sql2008Schema schema in m_scripting.Schemas)
                {
                    schemas.Add(schema.Name);
                }
            }

            return schemas;
        }

        internal bool IsDatabaseCaseInsensitive(RefactoringType refactor, Session session)
        {
            m_node.Session = session;
            try
            {
                InitRefactor(refactor);

                foreach (DbDescription description in m_scripting.Databases)
                {
                    if (StringUtility.Compare(description.Name, this.m_node.Database) == 0)
                    {
                        return description.IsCaseInsensitive;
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

        internal bool IsParentSystemObject(RefactoringType refactor, SqlNode node)
        {
            // Loads metadata for the node's session, then asks the snapshot whether the parent
            // schema and name belong to a system object.
            this.m_node = node;
            try
            {
                InitRefactor(refactor);
                return m_scripting.IsSystemObject(node.ParentSchemaName, node.ParentName);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }
        }

        internal string ProcessAddSurrogateKey(SqlTable table, List<SqlColumn> naturalColumns, string keyColumnName)
        {
            // Any null argument clears messages and modified objects and returns an empty result.
            // Summaries are left as they were.
            if (table == null || naturalColumns == null || keyColumnName == null)
            {
                m_refactorMessages = null;
                m_refactorModifiedObjects = null;
                m_refactorResult = "";
                return m_refactorResult;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // InitRefactor resets OutputOptions to None, so the dependency flag must be added
                // here, after the engine has been prepared.
                m_engine.OutputOptions = m_engine.OutputOptions | RefactorOutputOptions.DatabaseDependencies;
                // Uses the engine built by an earlier InitRefactor, such as the one
                // GetNaturalColumnList runs.
                m_refactorResult = m_engine.AddSurrogateKey(table, naturalColumns, keyColumnName);
                m_refactorMessages = m_engine.Warnings;
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return RefactorResult;
        }

        internal string ProcessChangeSignature(SqlObject obj, List<Parameter> parameters)
        {
            // Only a null parameter list is handled early, with an empty result. obj is passed to
            // the engine unchecked.
            if (parameters == null)
            {
                m_refactorMessages = null;
                m_refactorModifiedObjects = null;
                m_refactorResult = "";
                return m_refactorResult;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();

                m_refactorResult = m_engine.ChangeSignature(obj, parameters);
                m_refactorMessages = m_engine.Warnings;
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;

                return m_refactorResult;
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
                m_refactorResult = m_engine.AddAssociativeTable(foreignKey, objectName);
                m_refactorMessages = m_engine.Warnings;
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return m_refactorResult;
        }

        internal string ProcessEncapsulate(string text, string schema, string name, EncapsulateType encapsulateType,
            SyntaxEditor sourceTextBox, bool modifySource, bool addBaseScript, string selectedInputScript,
            Point endPoint, Point bottomPoint, Point topPoint, out string modifiedSource)
        {
            // The result starts as the input text, so a swallowed failure returns the input
            // unchanged through RefactorResult.
            m_refactorResult = text;
            modifiedSource = "";
            SelectedTextFromQe = selectedInputScript;

            // Null or whitespace-only text is returned as is, before any metadata is loaded.
            if (text == null || text.Trim().Length == 0)
            {
                return text;
            }

            try
            {
                // Maps the encapsulate kind back to its refactoring type to pick load options and
                // engine settings.
                InitRefactor(ReturnRefactorForEncapsulateType(encapsulateType));

                StringBuilder resultBuilder = new StringBuilder();
                // Both the script and the selection are passed as new StringBuilders. The result
                // is gathered in resultBuilder.
                ProcessEncapsulateForGoBlock(new StringBuilder(text), new StringBuilder(SelectedTextFromQe), resultBuilder,
                                             encapsulateType, sourceTextBox, schema, name, modifySource, addBaseScript, endPoint, bottomPoint, topPoint, out modifiedSource);

                m_refactorResult = resultBuilder.ToString();

                return resultBuilder.ToString();
            }
            catch (Exception ex)
            {
                // These messages are rethrown so the caller can show them. The list must match the
                // one in ProcessEncapsulateForGoBlock. That method swallows every other exception
                // itself, so this catch mostly sees failures from InitRefactor.
                if (ex.Message.Contains("Errors were found in the script selected")
                    || ex.Message.Contains("Highlighted text is not a part of")
                    || ex.Message.Contains("Selected text contains several blocks with GO statements or does not contain any statement.")
                    || ex.Message.Contains("Cannot encapsulate the 'CREATE PROCEDURE' statement.")
                    || ex.Message.Contains("Cannot encapsulate the 'CREATE VIEW' statement.")
                    || ex.Message.Contains("Cannot encapsulate the 'CREATE FUNCTION' statement."))
                {
                    throw;
                }
                else
                {
                    Cursor.Current = Cursors.Default;
                    return RefactorResult;
                }
            }

            finally
            {
                GC.Collect();
            }
        }

        internal string ProcessSmartColumnRename(SqlColumn col, string newName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                m_refactorResult = m_engine.SmartRenameColumn(col, newName);
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;
                m_refactorMessages = m_engine.Warnings;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return m_refactorResult;
        }

        internal string ProcessSmartObjectRename(SqlObject objectToRename, string schemaNewName, string objectNewName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();
                m_refactorResult = m_engine.SmartRename(objectToRename, schemaNewName, objectNewName);
                m_refactorMessages = m_engine.Warnings;
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return m_refactorResult;
        }

        internal string ProcessSmartParameterRename(SqlObject obj, List<Parameter> parList)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();

                m_refactorResult = m_engine.ChangeSignature(obj, parList);
                m_refactorMessages = m_engine.Warnings;
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return m_refactorResult;
        }

        internal string ProcessSplitTable(SqlTable selectTable, SecondaryTable schemaNewName, IWin32Window owner)
        {
            // Keeps the engine's current error callback so it can be put back in finally, even if
            // SplitTable throws.
            Common.Formatting.Refactoring.Refactoring.ProcessRefactoringError oldEvent = m_engine.ProcessError;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                GC.Collect();

                // While splitting, engine errors appear as warning boxes owned by the caller's
                // window, with the normal cursor.
                m_engine.ProcessError = errorMessage =>
                {
                    Cursor.Current = Cursors.Default;
                    AddinMessage.Instance.Warning(owner, errorMessage, MessageBoxButtons.OK);
                };

                m_refactorResult = m_engine.SplitTable(selectTable, schemaNewName);
                m_refactorMessages = m_engine.Warnings;
                m_refactorModifiedObjects = m_engine.Dependencies;
                m_refactorSummaries = m_engine.Summaries;
            }
            finally
            {
                m_engine.ProcessError = oldEvent;
                Cursor.Current = Cursors.Default;
                GC.Collect();
            }

            return m_refactorResult;
        }

        internal void RunRefactoring(RefactoringType refactor, SqlNode node, string text, string selectedTextInQuery,
                                     Point endPoint, Point bottomPoint, Point topPoint, IWin32Window parentForm)
        {
            RefactorResult = selectedTextInQuery;
            SelectedTextFromQe = selectedTextInQuery;

            if (node == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(node.Server) || string.IsNullOrEmpty(node.Database))
            {
                return;
            }

            m_node = node;
            m_refactorUsed = refactor;
            InitRefactor(refactor);

            try
            {
                // Cannot be refactored because it is Sql Server 2000
                if (m_scripting.IsSQL2K)
                {
                    AddinMessage.Instance.Warning(parentForm, GuiStrings.THE_2000_OBJECT_CANNOT_BE_REFACTORED, MessageBoxButtons.OK);
                    return;
                }

                // The rewrite applies to the whole text when nothing is selected, and otherwise to
                // the selection only. Line endings are normalised first.
                if (m_refactorUsed == RefactoringType.QualifyName)
                {
                    if (string.IsNullOrEmpty(selectedTextInQuery))
                    {
                        text = Helper.CorrectLineEndings(text);
                        m_refactorResult = m_engine.QualifyObjectNames(text);
                    }
                    else
                    {
                        selectedTextInQuery = Helper.CorrectLineEndings(selectedTextInQuery);
                        m_refactorResult = m_engine.QualifyObjectNames(selectedTextInQuery);
                    }
                }
                else if (m_refactorUsed == RefactoringType.ExpandWildcards)
                {
                    if (string.IsNullOrEmpty(selectedTextInQuery))
                    {
                        text = Helper.CorrectLineEndings(text);
                        RefactorResult = m_engine.ExpandWildcards(text);
                    }
                    else
                    {
                        selectedTextInQuery = Helper.CorrectLineEndings(selectedTextInQuery);
                        RefactorResult = m_engine.ExpandWildcards(selectedTextInQuery);
                    }
                }
                else if (m_refactorUsed == RefactoringType.FindUnusedVariablesAndParameters)
                {
                    if (string.IsNullOrEmpty(selectedTextInQuery))
                    {
                        text = Helper.CorrectLineEndings(text);
                        m_refactorResultForFindUnused = m_engine.FindUnusedParametersAndVariable(text);
                    }
                    else
                    {
                        selectedTextInQuery = Helper.CorrectLineEndings(selectedTextInQuery);
                        m_refactorResultForFindUnused = m_engine.FindUnusedParametersAndVariable(selectedTextInQuery);
                    }
                }
                else if (m_refactorUsed == RefactoringType.EncapsulateAsSp
                    || m_refactorUsed == RefactoringType.EncapsulateAsView
                    || m_refactorUsed == RefactoringType.EncapsulateAsTableInlineFunction
                    || m_refactorUsed == RefactoringType.EncapsulateAsScalarInlineFunction)
                {
                    // The dialog gets the full text, the selection, the editor points, the node's
                    // server and credentials, and the encapsulate kind matching the refactoring.
                    text = Helper.CorrectLineEndings(text);
                    EncapsulationFormDX window = new EncapsulationFormDX(text, null, selectedTextInQuery,
                                                                         endPoint, bottomPoint, topPoint, m_node.Server,
                                                                         m_node.Database, m_node.UserName, m_node.Password,
                                                                         ReturnEncapsulateTypeForRefactor(m_refactorUsed));
                    // Reset before the dialog so that a cancel leaves no modified source and no
                    // new-query request.
                    m_modifiedSourceString = null;
                    m_openScriptInNewQueryIsSelected = false;
                    DialogResult dialogResult = window.ShowDialog(parentForm);
                    // Both OK and Yes take the dialog's result. Only OK with ModifySourceScript
                    // set also keeps the modified source. Any other result leaves RefactorResult
                    // as the selection.
                    switch (dialogResult)
                    {
                        case DialogResult.OK:
                        case DialogResult.Yes:
                            RefactorResult = window.RefactorResult;
                            if (window.ModifySourceScript && dialogResult == DialogResult.OK)
                            {
                                ModifiedSourceString = window.ModifiedSource;
                            }
                            else
                            {
                                ModifiedSourceString = null;
                            }

                            m_openScriptInNewQueryIsSelected = window.OpenQueryInNewQe;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Error running refactor;");
                AddinLogger.Instance.Exception(ex);
                Cursor.Current = Cursors.Default;
                throw;
            }
            finally
            {
                GC.Collect();
            }
        }

        private static void CheckForUpdatesInternal(IWin32Window parentForm, bool isStartup)
        {
            // Update failures are logged and shown as a warning, never rethrown to the command.
            try
            {
                if (isStartup)
                {
                    ProductUpdater.CheckForUpdatesAndRenewalAtStartup(parentForm, ApplicationOptions.Instance,
                                                                      null, AddinInfo.Instance);
                }
                else
                {
                    ProductUpdater.CheckForUpdates(parentForm, ApplicationOptions.Instance, null, AddinInfo.Instance);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(parentForm, GuiStrings.ERROR_SHOW_UPDATER, MessageBoxButtons.OK);
            }
        }

        private static List<SqlIndexedConstraint> CreateKeyList(SqlTable selectedTable)
        {
            List<SqlIndexedConstraint> retVal = new List<SqlIndexedConstraint>();
            foreach (SqlPrimaryKey pk in selectedTable.PrimaryKeys)
            {
                retVal.Add(pk);
            }
            foreach (SqlUnique unique in selectedTable.Uniques)
            {
                retVal.Add(unique);
            }

            if (retVal.Count > 0)
            {
                return retVal;
            }
            return null;
        }

        private static List<SqlColumn> GetConvertedColumnList(IList<IColumn> listToConvert, SqlTable selectedTable)
        {
            List<SqlColumn> result = new List<SqlColumn>();
            foreach (IColumn sc in listToConvert)
            {
                foreach (SqlColumn col in selectedTable.Columns)
                {
                    if (StringUtility.Compare(sc.Name, col.Name) == 0)
                    {
                        result.Add(col);
                    }
                }
            }
            return result;
        }

        private static AddinWrapper RefactorSql(RefactoringType sqlType, Session session, string text,
                                                string selectedText, Point endPoint, Point bottomPoint, Point topPoint,
                                                IWin32Window owner)
        {
            AddinLogger.Instance.Info(StringUtility.Format("Refactor {0} is called.", sqlType.ToString()));

            try
            {
                AddinWrapper engine = new AddinWrapper();
                SqlNode node = new SqlNode(string.Empty, string.Empty, string.Empty,
                                                         string.Empty, string.Empty, string.Empty, session);

                engine.RunRefactoring(sqlType, node, text, selectedText, endPoint, bottomPoint, topPoint, owner);

                return engine;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Info("Formatter: Exception thrown during refactoring;{0}");
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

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
                default:
                    return EncapsulateType.StoredProcedure;
            }
        }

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
                default:
                    return RefactoringType.EncapsulateAsSp;
            }
        }

        private void InitRefactor(RefactoringType refactorType)
        {
            // Shows the wait cursor while loading.
            InitRefactor(refactorType, true);
        }

        private void InitRefactor(RefactoringType refactorType, bool showInitForm)
        {
            bool loadSystemObjects = (refactorType == RefactoringType.SyntaxCheck ||
                                    refactorType == RefactoringType.ExpandWildcards);

            //needForScriptingHandler should be true for qualify names and expand wildcards
            bool needForScriptingHandler = (refactorType == RefactoringType.QualifyName ||
                                          refactorType == RefactoringType.ExpandWildcards);
            InitRefactor(GetCurrentLoadOptions(refactorType), showInitForm, loadSystemObjects, needForScriptingHandler);
        }

        private void InitRefactor(IEnumerable<SqlObjClass> loadOptions, bool showInitForm, bool loadSystemObjects, bool needForScriptingHandler = false)
        {
            if (NeedReInitScripting())
            {

                try
                {
                    if (showInitForm)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                    }

                    // When the session has no server or database name, the fresh snapshot stays
                    // unloaded and the recorded server stays unset, so the next call tries again.
                    if (m_node.Session.ServerName != null && m_node.Session.DatabaseName != null)
                    {
                        AddinLogger.Instance.Info("initScripter BEGIN");
                        InitScripter(loadOptions, loadSystemObjects);
                        AddinLogger.Instance.Info("initScripter END");
                    }
                    m_engine = null;
                }

                finally
                {
                    if (showInitForm)
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }
            }

            if (m_engine == null)
            {
                // No engine is built for a SQL 2000 server. m_engine stays null and the settings
                // below are skipped.
                if (m_scripting.IsSQL2K)
                {
                    return;
                }

                m_engine = new Common.Formatting.Refactoring.Refactoring(m_scripting);
            }

            m_engine.IsUseInternalLogger = false;
            m_engine.UseMultiCPU = true;
            m_engine.OutputOptions = RefactorOutputOptions.None;

            if (needForScriptingHandler)
            {
                // Gives the engine access to this snapshot through a loader, for the two
                // refactorings that need it.
                var scriptingLoader = new ScriptingLoader();
                scriptingLoader.AddScripting(m_scripting);
                m_engine.GetScripterHandler = scriptingLoader.GetScripting;
            }
        }

        private void InitScripter(IEnumerable<SqlObjClass> reloadOptions, bool loadSystemObjects)
        {
            try
            {
                AddinLogger.Instance.Info("(AddinWrapper.cs) InitScripter() BEGIN");
                var sqlConnection = m_node.Session.SqlConnection;
                m_scripting.Free();
                m_scripting.Init(sqlConnection);
                m_scripting.FormatProvider.Options.Load.UncheckAll();
                foreach (SqlObjClass objClass in reloadOptions)
                {
                    // AppRole is skipped when the version read after Init is 70 or lower.
                    if (m_scripting.Description.ServerVersion <= 70 && objClass == SqlObjClass.AppRole)
                    {
                        continue;
                    }
                    m_scripting.FormatProvider.Options.Load.Add(objClass, true);
                    AddinLogger.Instance.Info(StringUtility.Format("(AddinWrapper.cs) InitScripter() ObjetType {0} is loaded for refator {1}",
                        objClass.ToString(),
                        this.m_refactorUsed));
                }

                // These flags are set on the format provider and the snapshot before Reload, so
                // they take effect in this load.
                m_scripting.FormatProvider.Options.DontFreeBeforeReload = true;
                m_scripting.FormatProvider.Options.LoadSystemObjects = loadSystemObjects;
                m_scripting.UseDecry2005 = true;
                m_scripting.UseDecry = true;

                AddinLogger.Instance.Info("Scripter reload BEGIN.");
                m_scripting.Reload();
                AddinLogger.Instance.Info("Scripter reload END.");

                // Records the snapshot's identity for NeedReInitScripting. This runs only when
                // Reload returned without throwing.
                m_currentScripterServer = m_node.Server;
                m_currentScripterDatabase = m_node.Database;
            }
            finally
            {
                AddinLogger.Instance.Info("(AddinWrapper.cs) InitScripter() END");
            }
        }

        private bool NeedReInitScripting()
        {
            if (m_scripting == null)
            {
                m_scripting = new Scripting();
                return true;
            }

            if (m_currentScripterServer != null && m_currentScripterDatabase != null
                && m_currentScripterServer.Equals(m_node.Session.ServerName, StringComparison.CurrentCultureIgnoreCase)
                && m_currentScripterDatabase.Equals(m_node.Session.DatabaseName))
            {
                return false;
            }

            return true;
        }

        private string PrepareNativeDataTypeName(SqlDataType dataType)
        {
            // Contains matches every binary and char variant, such as varbinary and nvarchar. The
            // first matching branch wins.
            if ((dataType.NativeType.Contains("binary")) ||
                dataType.NativeType.Contains("char") ||
                StringUtility.Compare(dataType.NativeType, "datetime2") == 0 ||
                StringUtility.Compare(dataType.NativeType, "datetimeoffset") == 0)
            {
                return StringUtility.Format("{0}({1})", dataType.NativeType, dataType.Precision);
            }
            if (StringUtility.Compare(dataType.NativeType, "numeric") == 0 ||
                StringUtility.Compare(dataType.NativeType, "decimal") == 0)
            {
                return StringUtility.Format("{0}({1}, {2})", dataType.NativeType,
                    dataType.Precision, dataType.Scale);
            }
            if (StringUtility.Compare(dataType.NativeType, "table type") == 0)
            {
                return StringUtility.Format("{0}", "table");
            }

            return StringUtility.Format("{0}", dataType.NativeType);
        } 

        private void ProcessEncapsulateForGoBlock(StringBuilder currentBlock, StringBuilder selectedTextFromQuery,
            StringBuilder resultBuilder, EncapsulateType encapsulateType,
            SyntaxEditor sourceTextBox, string schema, string name, bool modifySource, bool addBaseScript,
            Point endPoint, Point bottomPoint,
            Point topPoint, out string modifiedSource)
        {
            string currentBlockScript = currentBlock.ToString();
            modifiedSource = "";
            Location startLocation;
            Location endLocation;
            // With an editor, the range comes from its current selection. Otherwise Y is the row
            // and X the column of the given points.
            if (sourceTextBox != null)
            {
                var startRow = sourceTextBox.SelectedView.Selection.StartDocumentPosition.Line;
                var startColumn = sourceTextBox.SelectedView.Selection.StartDocumentPosition.Character;
                var endRow = sourceTextBox.SelectedView.Selection.EndDocumentPosition.Line;
                var endColumn = sourceTextBox.SelectedView.Selection.EndDocumentPosition.Character;
                startLocation = new RowColumnLocation(startRow, startColumn);
                endLocation = new RowColumnLocation(endRow, endColumn);
            }
            else
            {
                startLocation = new RowColumnLocation(topPoint.Y, topPoint.X);
                endLocation = new RowColumnLocation(bottomPoint.Y, bottomPoint.X);
                // Equal top and bottom points mean nothing is selected, so the range runs from
                // (0,0) to endPoint and covers the script.
                if (topPoint == bottomPoint)
                {
                    startLocation = new RowColumnLocation(0, 0);
                    endLocation = new RowColumnLocation(endPoint.Y, endPoint.X);
                }
            }
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    name = "name";
                }
                if (string.IsNullOrEmpty(schema))
                {
                    schema = DBO_NAMESPACE;
                }
                // Only warnings are requested as extra output for encapsulation.
                m_engine.OutputOptions = RefactorOutputOptions.Warnings;
                EncapsulateRefactoringParameters encapsulationParameters =
                    new EncapsulateRefactoringParameters(currentBlockScript, selectedTextFromQuery.ToString(), startLocation, endLocation,
                    schema, name, modifySource);
                switch (encapsulateType)
                {
                    case EncapsulateType.TableValuedFunction:
                        resultBuilder.AppendLine(m_engine.EncapsulateInlineTableFunction(encapsulationParameters));
                        break;
                    case EncapsulateType.ScalarFunction:
                        resultBuilder.AppendLine(m_engine.EncapsulateInlineScalarFunction(encapsulationParameters));
                        break;
                    case EncapsulateType.StoredProcedure:
                        resultBuilder.AppendLine(m_engine.EncapsulateStoredProcedure(encapsulationParameters));
                        break;
                    case EncapsulateType.View:
                        resultBuilder.AppendLine(m_engine.EncapsulateView(encapsulationParameters));
                        break;
                }

                // The engine writes the rewritten source back into the parameters object. That
                // text becomes modifiedSource.
                modifiedSource = encapsulationParameters.Source;

                // When there are no warnings, the placeholder line is removed. The match uses a
                // literal CRLF, which is the line ending AppendLine writes on Windows.
                if (m_engine.Warnings.Count == 0)
                {
                    resultBuilder.Replace("-- No warnings\r\n", "");
                }

                if (!addBaseScript)
                {
                    return;
                }

                // The header depends on whether the result has anything besides line breaks. For
                // example, a result of only newlines gets "-- Unmodified source:".
                if (resultBuilder.ToString().Replace(Environment.NewLine, string.Empty).Length > 0)
                {
                    resultBuilder.AppendLine("-- Modified source:");
                }
                else
                {
                    resultBuilder.AppendLine("-- Unmodified source:");
                }

                resultBuilder.AppendLine(encapsulationParameters.Source);
            }
            catch (Exception ex)
            {
                // Every failure is logged. Only the listed user-facing messages are rethrown, and
                // the rest are swallowed, leaving resultBuilder and modifiedSource as far as they
                // got.
                AddinLogger.Instance.Info("Encapsulate: Exception processing GO block;");
                AddinLogger.Instance.Exception(ex);
                if (ex.Message.Contains("Errors were found in the script selected")
                    || ex.Message.Contains("Highlighted text is not a part of")
                    || ex.Message.Contains("Selected text contains several blocks with GO statements or does not contain any statement.")
                    || ex.Message.Contains("Cannot encapsulate the 'CREATE PROCEDURE' statement.")
                    || ex.Message.Contains("Cannot encapsulate the 'CREATE VIEW' statement.")
                    || ex.Message.Contains("Cannot encapsulate the 'CREATE FUNCTION' statement."))
                {
                    throw;
                }
            }
        }
    }
}
