/*
 * Wraps the results tab control of an SSMS query window and reaches its private members by
 * reflection. The constructor reads the tab control object from the query window and captures its
 * private execution object. `QueryExecution` binds `ScriptExecStarted`, `ScriptExecCompleted` and
 * `SQLEditorSizeChanged` to SSMS events by method name, so those names must stay as they are.
 * Because `ScriptExecStarted` creates the stopwatch that `ScriptExecCompleted` stops and reads, a
 * start must come before each completion. On completion the code takes the executed text and the
 * connection details, builds an `ExecutedQuery` and serializes it into a folder named by date. In
 * test mode, the span stored through `SetStartEndPointForDelete` is used to remove the transaction
 * text that wraps the query in the editor.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Complete.ExecutedQueries;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Ssms.CopyResultsAsHelper;
using SelsaRen.Complete.Ssms.IdeIntegration;
using SelsaRen.Complete.Types;
using EnvDTE;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.QueryExecution;

namespace SelsaRen.Complete.Ssms
{
    /// <summary>
    /// Handles SSMS internal DisplaySqlResultsTabControl type
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
    public class DisplaySqlResultsTabControl
    {
        #region Nested types
        /// <summary>
        /// Captures the value of the tab control's private `m_sqlExec` field once, at construction;
        /// if that field is not found, `QeSqlExec` stays null.
        /// </summary>
        private class QeOleSqlExec
        {
            /// <summary>
            /// Execution object whose private `textSpan` field `ScriptExecCompleted` reads to get
            /// the executed text.
            /// </summary>
            private readonly object m_qeSqlExec;

            public QeOleSqlExec(object displaySqlResultsTabControl)
            {
                FieldInfo qeSqlExecField = displaySqlResultsTabControl.GetType().GetField("m_sqlExec",
                                                                                          BindingFlags.NonPublic |
                                                                                          BindingFlags.Instance);
                if (qeSqlExecField != null)
                {
                    m_qeSqlExec = qeSqlExecField.GetValue(displaySqlResultsTabControl);
                }
            }
            public object QeSqlExec
            {
                get
                {
                    return m_qeSqlExec;
                }
            }
        }

        /// <summary>
        /// The constructor writes only static fields, so the instance itself is discarded. The
        /// values are shared across every `DisplaySqlResultsTabControl`, and the most recent call
        /// to `SetStartEndPointForDelete` from any window overwrites them.
        /// </summary>
        private class TextSpanHelper
        {
            /// <summary>
            /// Stored as object and cast to an EnvDTE `TextDocument` in `DeleteTextRange`, which
            /// returns early when the cast fails.
            /// </summary>
            private static object s_textDocument;
            /// <summary>
            /// Chooses the direction of the start-point adjustment and whether the end point is
            /// trimmed back to "TRANSACTION" in `DeleteTextRange`.
            /// </summary>
            private static bool s_textSelected;

            private static int s_startLine;
            private static int s_startColumn;
            private static int s_endLine;
            private static int s_endColumn;

            public TextSpanHelper(object textDoc, bool textSelected, int startLine, int startColumn, int endLine, int endColumn)
            {
                s_textDocument = textDoc;
                s_textSelected = textSelected;

                s_startLine = startLine;
                s_startColumn = startColumn;
                s_endLine = endLine;
                s_endColumn = endColumn;
            }

            public static object TextDocument
            {
                get { return s_textDocument; }
            }

            public static bool TextSelected
            {
                get { return s_textSelected; }
            }

            public static int StartLine
            {
                get { return s_startLine; }
            }

            public static int StartColumn
            {
                get { return s_startColumn; }
            }

            public static int EndLine
            {
                get { return s_endLine; }
            }

            public static int EndColumn
            {
                get { return s_endColumn; }
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// SSMS results tab control object. The execution started and completed events are attached
        /// to it by reflection.
        /// </summary>
        private readonly object m_displaySqlResultsTabControl;
        private readonly CompleteOptions m_completeOptions;
        private readonly QeOleSqlExec m_qeOleSqlExec;
        /// <summary>
        /// Null until `InitGridControls` runs.
        /// </summary>
        private Control m_gridResultGrid;
        /// <summary>
        /// Null until `InitGridControls` runs; it is built from this wrapper, so the grid control
        /// should be set first.
        /// </summary>
        private GridStorage m_gridStorage;
        /// <summary>
        /// Created in `ScriptExecStarted` and stopped in `ScriptExecCompleted`; the elapsed time of
        /// the latest run goes into each `ExecutedQuery`.
        /// </summary>
        private Stopwatch m_stopwatch;
        #endregion
        #region Constructors
        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="scriptEditor">Query window control</param>
        /// <param name="sqlScriptEditorControl">SSMS internal SqlScriptEditorControl object</param>
        /// <param name="options">Complete SSMS options</param>
        public DisplaySqlResultsTabControl(Control scriptEditor, SqlScriptEditorControl sqlScriptEditorControl, CompleteOptions options)
        {
            // `SqlResultsControl` is a `FieldInfo` for a private field of the editor type, so
            // `GetValue` on the query window returns the inner tab control instance.
            m_displaySqlResultsTabControl = sqlScriptEditorControl.SqlResultsControl.GetValue(scriptEditor);
            // Must run after the tab control is read, because `QeOleSqlExec` takes its private
            // field from that object.
            m_qeOleSqlExec = new QeOleSqlExec(m_displaySqlResultsTabControl);
            m_completeOptions = options;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Returns SSMS DisplaySqlResultsTabControl object (type: dynamic Microsoft.SqlServer.Management.UI.VSIntegration.Editors.DisplaySqlResultsTabControl)
        /// </summary>
        public object DisplaySqlResultsTabCtr
        {
            get { return m_displaySqlResultsTabControl; }
        }

        /// <summary>
        /// Object that represents results set grid
        /// </summary>
        public Control GridResultGrid
        {
            get { return m_gridResultGrid; }
        }

        /// <summary>
        /// Object that actually represents results set. The object stores the result set data.
        /// </summary>
        internal GridStorage GridStorageWrapper
        {
            get { return m_gridStorage; }
        }
        #endregion
        #region Events
        /// <summary>
        /// Event that occurs when the SQL editor size changes
        /// </summary>
        public static event EventHandler DeactivateHintList;
        #endregion
        #region Methods
        /// <summary>
        /// Sets the delete line range when test mode is on
        /// </summary>
        /// <param name="textDoc">Active document object</param>
        /// <param name="textSelected">Indicator if text is selected in the editor window</param>
        /// <param name="startLine">Line when the query execution started</param>
        /// <param name="startColumn">Column when the query execution started</param>
        /// <param name="endLine">Line when the query execution ended</param>
        /// <param name="endColumn">Column when the query execution ended</param>
        public void SetStartEndPointForDelete(Object textDoc, bool textSelected, int startLine, int startColumn, int endLine, int endColumn)
        {
            // The object is created only so that its constructor stores the span in
            // `TextSpanHelper`'s static fields.
            new TextSpanHelper(textDoc, textSelected, startLine, startColumn, endLine, endColumn);
        }

        /// <summary>
        /// Initializes grid controls
        /// </summary>
        /// <param name="scriptEditor">SSMS query window form</param>
        /// <param name="sqlScriptEditorControl">SSMS window internal SqlScriptEditorControl type</param>
        internal void InitGridControls(Control scriptEditor, SqlScriptEditorControl sqlScriptEditorControl)
        {
            // Reads the private tab pages host from the query window; `ControlsIntegrator` then
            // finds the result grid inside it.
            object obj = sqlScriptEditorControl.TabPagesHost.GetValue(scriptEditor);
            m_gridResultGrid = ControlsIntegrator.GetGridResultGridControl(obj as Control);
            m_gridStorage = new GridStorage(this);
        }

        /// <summary>
        /// Handles ScriptCompleted SSMS UI event
        /// </summary>
        /// <param name="sender">SSMS window</param>
        /// <param name="args">Event arguments</param>
        [System.Reflection.Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void ScriptExecCompleted(Object sender, Object args)
        {
            // The event argument type is not known at compile time, so `ExecutionResult` is read
            // by reflection; without that property, nothing is recorded.
            Type t = args.GetType();
            PropertyInfo p = t.GetProperty("ExecutionResult", BindingFlags.Instance | BindingFlags.Public);
            if (p == null) return;
            Object o = p.GetValue(args, null);
            // Converts by name into the local flags enum. A combined value prints as "Success,
            // Failure", and `Enum.Parse` accepts comma-separated names, giving 0x3, which matches
            // the combined case in the switch below.
            QueryExecution.ScriptExecutionResult result = (QueryExecution.ScriptExecutionResult)Enum.Parse(typeof(QueryExecution.ScriptExecutionResult), o.ToString());

            // The test-mode deletion happens before the options check, so it runs even when
            // executed-query logging is off.
            if (SsmsCommandTarget.TestModeOn)
            {
                DeleteTextRange();
            }

            if (!m_completeOptions.EnableExecutedQueries) return;

            GetConnectionStringSsms2012Wrapper connectionStr = new GetConnectionStringSsms2012Wrapper();
            System.Collections.Generic.List<string> connStringList = connectionStr.GetConnectionsStringList();
            if (connStringList == null)
            {
                LogHelper.LogInformation("Connection string wasn't created.");
                return;
            }

            // One `ServerConnection` per connection string, each connected right away. The list
            // keeps the order of `connStringList`, so index i pairs them in the loop below.
            System.Collections.Generic.List<ServerConnection> serverConnectionList = new System.Collections.Generic.List<ServerConnection>();
            foreach (var item in connStringList)
            {
                serverConnectionList.Add(new ServerConnection { ConnectionString = item });
                serverConnectionList.Last().Connect();
            }
            m_stopwatch.Stop();
            StringBuilder sB = new StringBuilder();

            ITextSpan textSpan;
            try
            {
                // Reads the private `textSpan` field of the execution object. Any exception here
                // logs and returns, so no entry is saved.
                FieldInfo textSpanField = m_qeOleSqlExec.QeSqlExec.GetType().GetField("textSpan",
                                                                                    BindingFlags.NonPublic |
                                                                                    BindingFlags.Instance);
                textSpan = textSpanField.GetValue(m_qeOleSqlExec.QeSqlExec) as ITextSpan;
                sB.Append(textSpan.Text);

                // In test mode the query was wrapped in a transaction. For example, "BEGIN
                // TRANSACTION SELECT 1 ROLLBACK TRANSACTION" is stored as "SELECT 1".
                if (SsmsCommandTarget.TestModeOn)
                {
                    if (sB.ToString().StartsWith("BEGIN TRANSACTION", StringComparison.InvariantCultureIgnoreCase))
                    {
                        sB.Replace("BEGIN TRANSACTION ", string.Empty);
                    }

                    if (sB.ToString().EndsWith("ROLLBACK TRANSACTION", StringComparison.InvariantCultureIgnoreCase))
                    {
                        sB.Replace(" ROLLBACK TRANSACTION", string.Empty);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.LogException("QueryExecution::ScriptExecCompleted. Exception occured while trying to get the textSpan object.", ex);
                return;
            }
            ExecutedQuery eq = null;
            string excerpt = string.Empty;
            // With empty text the excerpt stays empty. Otherwise, when the span's end line exceeds
            // `ExecutedQueriesMaxLines` (for example 150 against a limit of 100), a placeholder
            // message is stored instead of the query.
            if (!String.IsNullOrEmpty(sB.ToString()))

                excerpt = textSpan.EndLine > m_completeOptions.ExecutedQueriesMaxLines ? Properties.GuiStrings.MAX_NUMBER_OF_QUERY_LINES_EXCEEDED :
                                    sB.ToString();
            StringBuilder servers = new StringBuilder();
            StringBuilder connectionString = new StringBuilder();
            StringBuilder loginUser = new StringBuilder();
            StringBuilder database = new StringBuilder();
            // Joins each detail across connections with ", ", adding the separator only between
            // items. An exception for one connection is logged and the loop goes on.
            for (int i = 0; i < serverConnectionList.Count; i++)
            {
                try
                {
                    servers.Append(serverConnectionList[i].SqlConnectionObject.DataSource);
                    connectionString.Append(connStringList[i]);
                    loginUser.Append(serverConnectionList[i].TrueLogin);
                    database.Append(serverConnectionList[i].SqlConnectionObject.Database); 
                    if (i < serverConnectionList.Count - 1)
                    {
                        servers.Append(", ");
                        connectionString.Append(", ");
                        loginUser.Append(", ");
                        database.Append(", ");
                    }
                }
                catch (Exception excep)
                {
                    LogHelper.LogException("QueryExecution::ScriptExecCompleted. Exception occured while trying to get details.", excep);
                }
            }

            // Maps each result to a status text. `Success|Failure` means completion with errors;
            // any other combination reaches the default branch, leaves `eq` null and saves
            // nothing.
            switch (result)
            {
                case QueryExecution.ScriptExecutionResult.Cancel:
                    eq = new ExecutedQuery(servers.ToString(), connectionString.ToString(), loginUser.ToString(), DateTime.Now, m_stopwatch.Elapsed.ToString(),
                        "Query canceled", database.ToString(), excerpt);
                    break;
                case QueryExecution.ScriptExecutionResult.Failure:
                    eq = new ExecutedQuery(servers.ToString(), connectionString.ToString(), loginUser.ToString(), DateTime.Now, m_stopwatch.Elapsed.ToString(),
                        "FAILED", database.ToString(), excerpt);
                    break;
                case QueryExecution.ScriptExecutionResult.Halted:
                    eq = new ExecutedQuery(servers.ToString(), connectionString.ToString(), loginUser.ToString(), DateTime.Now, m_stopwatch.Elapsed.ToString(),
                        "HALTED", database.ToString(), excerpt);
                    break;
                case QueryExecution.ScriptExecutionResult.Mask:
                    eq = new ExecutedQuery(servers.ToString(), connectionString.ToString(), loginUser.ToString(), DateTime.Now, m_stopwatch.Elapsed.ToString(),
                        "MASKED", database.ToString(), excerpt);
                    break;
                case QueryExecution.ScriptExecutionResult.Success:
                    eq = new ExecutedQuery(servers.ToString(), connectionString.ToString(), loginUser.ToString(), DateTime.Now, m_stopwatch.Elapsed.ToString(),
                        "Query executed successfully", database.ToString(), excerpt);
                    break;
                case QueryExecution.ScriptExecutionResult.Timeout:
                    eq = new ExecutedQuery(servers.ToString(), connectionString.ToString(), loginUser.ToString(), DateTime.Now, m_stopwatch.Elapsed.ToString(),
                        "TIMEOUT", database.ToString(), excerpt);
                    break;
                case QueryExecution.ScriptExecutionResult.Success | QueryExecution.ScriptExecutionResult.Failure:
                    eq = new ExecutedQuery(servers.ToString(), connectionString.ToString(), loginUser.ToString(), DateTime.Now, m_stopwatch.Elapsed.ToString(), 
                                           "Query completed with errors", database.ToString(), excerpt);
                    break;
                default:
                    LogHelper.LogWarning(string.Format("Error in QueryExectuion. ScriptExecResult case not covered: {0}", result));
                    break;
            }

            if (eq != null)
            {
                // The "d" format uses the custom `ShortDatePattern`, so the folder name is
                // month-day-year with two-digit month and day, giving one folder per day under the
                // log folder.
                System.Globalization.DateTimeFormatInfo formatInfo = new System.Globalization.DateTimeFormatInfo();
                formatInfo.ShortDatePattern = "MM-dd-yyyy";
                string dir = DateTime.Now.ToString("d", formatInfo);
                XmlHelperComplete.SerializeExecutedQueries(eq, m_completeOptions.ExecutedQueriesLogFolder + "\\" + dir + "\\" + FileHelper.ExecutedQueriesFileName);
            }
        }

        /// <summary>
        /// Initialize query execution process
        /// </summary>
        /// <param name="sender">SSMS window</param>
        /// <param name="args">Event arguments</param>
        [System.Reflection.Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void ScriptExecStarted(Object sender, Object args)
        {
            // A new stopwatch for each start, so the elapsed time covers only the latest
            // execution.
            m_stopwatch = new Stopwatch();
            m_stopwatch.Start();
        }

        /// <summary>
        /// Removes query after it was executed in testmode
        /// </summary>
        private void DeleteTextRange()
        {
            LogHelper.LogInformation("Begin DeleteTextRange");
            try
            {
                // Returns when no span was stored or the stored object is not an EnvDTE
                // `TextDocument`.
                var document = TextSpanHelper.TextDocument as TextDocument;
                if (document == null) return;
                EditPoint editPointStart, textDocStartPoint;
                EditPoint editPointEnd, tdep;
                
                // Each pair of edit points starts at the same position. One point of each pair is
                // moved while its twin stays as the anchor, and the text between them is deleted
                // later.
                editPointStart = document.StartPoint.CreateEditPoint();
                editPointStart.MoveToLineAndOffset(TextSpanHelper.StartLine, TextSpanHelper.StartColumn);

                textDocStartPoint = document.StartPoint.CreateEditPoint();
                textDocStartPoint.MoveToLineAndOffset(TextSpanHelper.StartLine, TextSpanHelper.StartColumn);

                editPointEnd = document.StartPoint.CreateEditPoint();
                editPointEnd.MoveToLineAndOffset(TextSpanHelper.EndLine, TextSpanHelper.EndColumn);

                tdep = document.StartPoint.CreateEditPoint();
                tdep.MoveToLineAndOffset(TextSpanHelper.EndLine, TextSpanHelper.EndColumn);

                // A selected execution moves the start right by two words, otherwise left by two
                // words, so the start range covers the leading transaction words.
                if (TextSpanHelper.TextSelected)
                    editPointStart.WordRight(2);
                else
                    editPointStart.WordLeft(2);

                editPointEnd.WordRight(3);
                
                if (TextSpanHelper.TextSelected)
                {
                    var text = editPointEnd.GetText(tdep);
                    if (text.EndsWith("TRANSACTION "))
                        editPointEnd.CharLeft();
                    else if (!text.EndsWith("TRANSACTION"))
                    {
                        // `CharRight(-1)` steps one character left until the text up to the anchor
                        // ends in "TRANSACTION".
                        while (!editPointEnd.GetText(tdep).EndsWith("TRANSACTION"))
                        {
                            editPointEnd.CharRight(-1);
                        }
                    }
                }

                editPointStart.GetText(textDocStartPoint);
                editPointEnd.GetText(tdep);

                // The end range is deleted first, so the earlier start range keeps its line and
                // offset positions.
                editPointEnd.Delete(tdep);
                editPointStart.Delete(textDocStartPoint);
            }
            catch (Exception exc)
            {
                // Errors are logged and not rethrown, so `ScriptExecCompleted` goes on to record
                // the query.
                LogHelper.LogException("Error in QueryExecution::DeleteTextRange", exc);
            }
        }

        /// <summary>
        /// Handles SQLEditorSizeChanged SSMS UI event
        /// </summary>
        /// <param name="sender">SSMS window</param>
        /// <param name="e">Event arguments</param>
        [System.Reflection.Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void SQLEditorSizeChanged(Object sender, Object e)
        {
            // Raised only when there are subscribers; SSMS calls this handler on the editor's
            // `ClientSizeChanged`.
            if (DeactivateHintList != null)
                DeactivateHintList(this, new EventArgs());
        }
        #endregion
    }
}
