using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SelsaRen.Complete.ExecutedQueries;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Ssms.CopyResultsAsHelper;
using SelsaRen.Complete.Ssms.IdeIntegration;
using SelsaRen.Complete.Types;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.QueryExecution;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Windows.Forms;
using ToolStripStatusLabel = System.Windows.Forms.ToolStripStatusLabel;

namespace SelsaRen.Complete.Ssms
{
    /// <summary>
    /// Handles query execution in Query Editor window from SSMS
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
    public sealed class QueryExecution
    {
        #region Nested types
        /// <summary>
        /// Script exection results enum type
        /// </summary>
        [Flags]
        internal enum ScriptExecutionResult
        {
            /// <summary>
            /// Flags enum, so the completion handler can receive combined values; Success | Failure
            /// is matched there as "completed with errors".
            /// </summary>
            Success = 0x1,
            Failure = 0x02,
            Cancel = 0x04,
            Timeout = 0x08,
            Halted = 0x10,
            /// <summary>
            /// All five bits set. The completion handler checks for this value exactly, not as a
            /// test of single bits.
            /// </summary>
            Mask = 0x1F
        }
        #endregion
        #region Fields
        /// <summary>
        /// Wrapper holding reflection handles to the editor's private members.
        /// </summary>
        private readonly SqlScriptEditorControl m_sqlScriptEditorControl;
        private readonly DisplaySqlResultsTabControl m_displaySqlResultsTabControl;

        private readonly Control m_control;

        private object m_qeStatusBarManager;
        private ToolStripStatusLabel m_dbNamePanel;
        private bool m_newConnectionCreated;

        /// <summary>
        /// Object given when the window got focus. It is passed back when a new connection is
        /// reported, so the target can tell which window changed.
        /// </summary>
        private readonly object m_currentWindow;

        /// <summary>
        /// Keyed by window caption and shared by every instance. True means the execution handlers
        /// are already attached, so a later call for the same caption does not attach them again.
        /// </summary>
        private static readonly Dictionary<string, bool> s_queryEditorAttachedToExec = new Dictionary<string, bool>();
        #endregion
        #region Construstors
        /// <summary>
        /// Constructor
        /// </summary>
        public QueryExecution()
        {
        }

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="sqlScriptEditorControl">SSMS Window control object</param>
        /// <param name="caption">SSMS window title</param>
        /// <param name="options">Complete SSMS options</param>
        /// <param name="gotFocus">Object returned when SSMS window got focus</param>
        public QueryExecution(Control sqlScriptEditorControl, string caption, CompleteOptions options, object gotFocus)
        {
            m_control = sqlScriptEditorControl;
            // Loads the assembly that defines the editor control's own type, so its internal types
            // can be found by name.
            Assembly sqlEditor = Assembly.LoadFrom(sqlScriptEditorControl.GetType().Assembly.Location);
            m_sqlScriptEditorControl = new SqlScriptEditorControl(sqlEditor, m_control);
            m_displaySqlResultsTabControl = new DisplaySqlResultsTabControl(sqlScriptEditorControl, m_sqlScriptEditorControl, options);

            this.m_currentWindow = gotFocus;
            // Only the first instance for a caption adds the entry. An existing true value is
            // kept, which keeps handlers from being attached twice.
            if (!QueryEditorAttachedToExec.ContainsKey(caption))
                QueryEditorAttachedToExec.Add(caption, false);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Stores indicators for every opened query window if query execution event had attached, or didn't
        /// </summary>
        public static Dictionary<string, bool> QueryEditorAttachedToExec
        {
            get { return s_queryEditorAttachedToExec; }
        }

        /// <summary>
        /// Object that has access to internal SSMS SqlScriptEditorControl form
        /// </summary>
        internal SqlScriptEditorControl GetsSqlScriptEditorControl
        {
            get { return m_sqlScriptEditorControl; }
        }

        /// <summary>
        /// Object that has access to result set tab control (top right control in SSMS SqlScriptEditorControl form)
        /// </summary>
        internal DisplaySqlResultsTabControl GetDisplaySqlResultsTabControl
        {
            get { return m_displaySqlResultsTabControl; }
        }

        /// <summary>
        /// Object that represents currently opened SSMS query control window
        /// </summary>
        internal Control SqlEditorControl
        {
            get { return m_control; }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Attaches SSMS events that are triggered on start and end of query execution
        /// </summary>
        /// <param name="caption">SSMS query window title</param>
        public void InitializeQueryExecutionEvent(string caption)
        {
            try
            {
                bool value;
                // If the caption is missing, value stays false, so the handlers are attached.
                QueryEditorAttachedToExec.TryGetValue(caption, out value);

                //ExecutionCompleted event for result Sets
                MethodInfo execCompletedMethodInfo = typeof(DisplaySqlResultsTabControl).GetMethod("ScriptExecCompleted", 
                    BindingFlags.Instance | BindingFlags.NonPublic);
                EventInfo execCompletedEventInfo = m_displaySqlResultsTabControl.DisplaySqlResultsTabCtr.GetType().GetEvent(
                    "ScriptExecutionCompleted", BindingFlags.Instance | BindingFlags.Public);
                
                Delegate handler;
                try
                {
                    // Throws NullReferenceException if the event or method was not found by name.
                    // It is logged, then rethrown to the outer catch, so nothing is attached.
                    handler = Delegate.CreateDelegate(execCompletedEventInfo.EventHandlerType, m_displaySqlResultsTabControl, execCompletedMethodInfo);
                }
                catch (NullReferenceException ex)
                {
                    LogHelper.LogException("QueryExecution::InitializeQueryExecutionEvent. NullReferenceException (execCompletedEventInfo) occured.", ex);
                    throw;
                }
                
                //ExecutionStarted event for Result sets
                MethodInfo execStartedMethodInfo = typeof(DisplaySqlResultsTabControl).GetMethod("ScriptExecStarted", 
                    BindingFlags.Instance | BindingFlags.NonPublic);
                EventInfo execStartedEventInfo = m_displaySqlResultsTabControl.DisplaySqlResultsTabCtr.GetType().GetEvent(
                    "ScriptExecutionStarted", BindingFlags.Instance | BindingFlags.Public);

                Delegate handler2;
                try
                {
                    handler2 = Delegate.CreateDelegate(execStartedEventInfo.EventHandlerType, m_displaySqlResultsTabControl, execStartedMethodInfo);
                }
                catch (NullReferenceException ex)
                {
                    LogHelper.LogException("QueryExecution::InitializeQueryExecutionEvent. NullReferenceException (execStartedEventInfo) occured.", ex);
                    throw;
                }
                
                //NewConnectionForScript event
                MethodInfo newConnForScriptMethodInfo = typeof(QueryExecution).GetMethod("NewConnectionForScript", BindingFlags.Instance | BindingFlags.NonPublic);
                EventInfo newConnForScriptEventInfo = m_sqlScriptEditorControl.SqlScriptEditorControlType.GetEvent("NewConnectionForScript", BindingFlags.Instance | BindingFlags.Public);

                Delegate handler3;

                try
                {
                    handler3 = Delegate.CreateDelegate(newConnForScriptEventInfo.EventHandlerType, this, newConnForScriptMethodInfo);
                }
                catch (NullReferenceException ex)
                {
                    LogHelper.LogException("QueryExecution::InitializeQueryExecutionEvent. NullReferenceException (newConnForScriptEventInfo) occured.", ex);
                    throw;
                }
                

                try
                {
                    // Reads the editor's private status bar manager. The database name label it
                    // holds is watched for database switches.
                    m_qeStatusBarManager = m_sqlScriptEditorControl.QeStatusBarManager.GetValue(m_control);

                    FieldInfo databaseNamePanelField = m_qeStatusBarManager.GetType().GetField("databaseNamePanel",
                                                                                            BindingFlags.NonPublic |
                                                                                            BindingFlags.Instance);
                    m_dbNamePanel = databaseNamePanelField.GetValue(m_qeStatusBarManager) as ToolStripStatusLabel;
                }
                catch (NullReferenceException ex)
                {
                    LogHelper.LogException(
                        "QueryExecution::InitializeQueryExecutionEvent. NullReferenceException (qeStatusBarManager) occured.",
                        ex);
                    throw;
                }

                //SQl Editor size changed event
                MethodInfo sqlEditorSizeChangedMethodInfo = null;
                try
                {
                    sqlEditorSizeChangedMethodInfo = typeof(DisplaySqlResultsTabControl).GetMethod("SQLEditorSizeChanged",
                                                                                                    BindingFlags.Instance | BindingFlags.NonPublic);
                } catch (Exception ex)
                {
                    LogHelper.LogException("MethodInfo sqlEditorSizeChangedMethodInfo: ", ex);
                }

                EventInfo sqlEditorSizeChangedEventInfo = null;
                try
                {
                    sqlEditorSizeChangedEventInfo = m_sqlScriptEditorControl.SqlScriptEditorControlType.GetEvent("ClientSizeChanged", 
                                                                                BindingFlags.Instance | BindingFlags.Public);
                } catch (Exception ex)
                {
                    LogHelper.LogException("sqlEditorSizeChangedEventInfo: ", ex);
                }

                Delegate handlerSqlEditorSizeChanged = null;
                try
                {
                    handlerSqlEditorSizeChanged =
                        Delegate.CreateDelegate(sqlEditorSizeChangedEventInfo.EventHandlerType, 
                        m_displaySqlResultsTabControl, sqlEditorSizeChangedMethodInfo);
                } catch (Exception ex)
                {
                    LogHelper.LogException("Delegate handlerSqlEditorSizeChanged: ", ex);
                }

                // Attach only once per caption. The caption is marked as attached before the four
                // handlers and the label subscription are added, so a failure among them never attaches them twice.
                if (value == false)
                {
                    QueryEditorAttachedToExec[caption] = true;
                    execCompletedEventInfo.AddEventHandler(m_displaySqlResultsTabControl.DisplaySqlResultsTabCtr, handler);
                    execStartedEventInfo.AddEventHandler(m_displaySqlResultsTabControl.DisplaySqlResultsTabCtr, handler2);

                    newConnForScriptEventInfo.AddEventHandler(m_control, handler3);
                    sqlEditorSizeChangedEventInfo.AddEventHandler(m_sqlScriptEditorControl.SqlResultsControlObject, handlerSqlEditorSizeChanged);

                    // The label text changes when the database changes. NewConnectionForScript
                    // also sets a flag so that a change caused by a new connection is not reported
                    // twice.
                    m_dbNamePanel.TextChanged += dbNamePanel_TextChanged;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("InitializeQueryExecutionEvent: ", ex);
            }
        }

        /// <summary>
        /// Sets data required for return cursor to UI test recordings, after such query execution
        /// </summary>
        /// <param name="textDocument">Active query window</param>
        /// <param name="textSelected">Flag that indicates is there text selected in editor</param>
        /// <param name="startLine">Start line when executed selection</param>
        /// <param name="startColumn">Start column when executed selection</param>
        /// <param name="endLine">End line when executed selection</param>
        /// <param name="endColumn">End column when executed selection</param>
        public void SetStartAndEndPointForTestMode(object textDocument, bool textSelected,
                                                   int startLine, int startColumn, int endLine, int endColumn)
        {
            // The span is stored in static state shared by all windows. The most recent call wins.
            m_displaySqlResultsTabControl.SetStartEndPointForDelete(textDocument, textSelected,
                                                                    startLine, startColumn, endLine, endColumn);
        }

        /// <summary>
        /// Handles NewConnectionForScript SSMS UI event
        /// </summary>
        /// <param name="sender">Object that raised event</param>
        /// <param name="args">Event arguments</param>
        [System.Reflection.Obfuscation(Exclude = true, Feature = "default", StripAfterObfuscation = false)]
        private void NewConnectionForScript(Object sender, Object args)
        {
            // The cast throws if SSMS passes arguments of a different type.
            NewConnectionForScriptEventArgs ncfsea = (NewConnectionForScriptEventArgs)args;
            // Tells the next label TextChanged to skip reporting, because the connection change
            // already covers it.
            m_newConnectionCreated = true;
            SsmsCommandTarget.ActiveSsmsCommandTarget.QueryWindowCompleteConnectionChanged(ncfsea.ConnectionInfo, this.m_currentWindow);
        }

        /// <summary>
        /// Handles DbNamePanel TextChanged SSMS event
        /// </summary>
        /// <param name="sender">Object that raised event</param>
        /// <param name="e">Event arguments</param>
        private void dbNamePanel_TextChanged(object sender, EventArgs e)
        {
            // Reports only database switches made inside the current connection.
            if (!m_newConnectionCreated)
            {
                ToolStripStatusLabel dbNamePanel = (ToolStripStatusLabel) sender;
                SsmsCommandTarget.ActiveSsmsCommandTarget.QueryWindowDatabaseConnectionChanged(dbNamePanel.Text);
            }
            // Reset after every text change, so only the first change after a new connection is
            // skipped.
            m_newConnectionCreated = false;
        }
        #endregion
    }
}
