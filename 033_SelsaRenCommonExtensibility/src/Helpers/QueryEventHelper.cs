/*
 * Attaches a QueryWindow's private handler methods to a query editor's connection and execution
 * events by reflection, and returns the editor's database-name status label. The editor object
 * depends on the host: the SSMS control for SSMS and VS before 11, otherwise the query executor
 * from vsScriptEditorControl. Handlers are found by name on QueryWindow and bound to the given
 * queryWindow instance. Each one is then subscribed through its event's add accessor.
 */
using System;
using SelsaRen.Common.Extensibility.Enums;
using SelsaRen.Common.Extensibility.Utils;
using SelsaRen.Common.Extensibility.Windows;
using System.Reflection;
using System.Windows.Forms;

namespace SelsaRen.Common.Extensibility.Helpers
{
  public static class QueryEventHelper
    {

    public static ToolStripStatusLabel InitializeQueryExecutionEventAll(string caption, Wrapper wrapper, object ssmsScriptEditorControl, DisplaySqlResultsTabControl vsScriptEditorControl, Assembly sqlEditorAssembly, QueryWindow queryWindow)
      {
      object scriptEditorControl = null;
      object resultsControl = null;

      if (wrapper.IDE == IDE.SSMS || (wrapper.IDE == IDE.VS && wrapper.Version < 11))
        {
        scriptEditorControl = ssmsScriptEditorControl;
        }
      else
        {
        scriptEditorControl = vsScriptEditorControl.QueryExecutorWrapper.QueryExec;
        }

      // The handlers are private instance methods, so the lookups need NonPublic and the delegates
      // must be bound to queryWindow. The start handler is replaced below for the newer host.
      MethodInfo newConnForScriptMethod = typeof(QueryWindow).GetMethod("NewConnectionForScript", BindingFlags.Instance | BindingFlags.NonPublic);
      MethodInfo execStartMethod = typeof(QueryWindow).GetMethod("ExecutionStartHandler", BindingFlags.Instance | BindingFlags.NonPublic);
      MethodInfo execFinishMethod = typeof(QueryWindow).GetMethod("ExecutionFinishHandler", BindingFlags.Instance | BindingFlags.NonPublic);

      EventInfo newConnForScriptEvent = null;
      EventInfo execStartEvent = null;
      EventInfo execFinishEvent = null;

      // Older hosts expose public events. The connection event comes from the
      // SqlScriptEditorControl type in sqlEditorAssembly, and the execution events come from the
      // results control held in the editor's m_sqlResultsControl field.
      if (wrapper.IDE == IDE.SSMS || (wrapper.IDE == IDE.VS && wrapper.Version < 11))
        {
        newConnForScriptEvent = sqlEditorAssembly.GetType("Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl").GetEvent("NewConnectionForScript", BindingFlags.Instance | BindingFlags.Public);
        resultsControl = scriptEditorControl.GetField("m_sqlResultsControl");
        execStartEvent = resultsControl.GetType().GetEvent("ScriptExecutionStarted", BindingFlags.Instance | BindingFlags.Public);
        execFinishEvent = resultsControl.GetType().GetEvent("ScriptExecutionCompleted", BindingFlags.Instance | BindingFlags.Public);
        }
      else
        {
        // On VS 11 and later the executor's private StatusChanged event takes the connection-event
        // role. The executor also raises the execution events itself, so resultsControl and
        // scriptEditorControl are the same object.
        newConnForScriptEvent = vsScriptEditorControl.QueryExecutorWrapper.QueryExec.GetType().GetEvent("StatusChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        resultsControl = scriptEditorControl;
        execStartMethod = typeof(QueryWindow).GetMethod("ExecutionStartHandler2012", BindingFlags.Instance | BindingFlags.NonPublic);
        execStartEvent = resultsControl.GetType().GetEvent("ScriptExecutionStarted", BindingFlags.Instance | BindingFlags.NonPublic);
        execFinishEvent = resultsControl.GetType().GetEvent("ScriptExecutionCompleted", BindingFlags.Instance | BindingFlags.NonPublic);

        }

      Delegate newConnForScriptHandler = null;
      Delegate execStartHandler = null;
      Delegate execFinishHandler = null;

      newConnForScriptHandler = Delegate.CreateDelegate(newConnForScriptEvent.EventHandlerType, queryWindow, newConnForScriptMethod);

      // The start and finish delegates are made only when their events were found, so a missing
      // execution event just leaves that handler unattached.
      if (execStartEvent != null)
        execStartHandler = Delegate.CreateDelegate(execStartEvent.EventHandlerType, queryWindow, execStartMethod);

      if (execFinishEvent != null)
        execFinishHandler = Delegate.CreateDelegate(execFinishEvent.EventHandlerType, queryWindow, execFinishMethod);

      // GetAddMethod(true) returns the add accessor even when it is non-public, as the newer
      // host's events are. Invoking it subscribes the handler on the target instance.
      newConnForScriptEvent.GetAddMethod(true).Invoke(scriptEditorControl, new Object[] { newConnForScriptHandler });

      if (execStartHandler != null)
        execStartEvent.GetAddMethod(true).Invoke(resultsControl, new Object[] { execStartHandler });
      if (execFinishHandler != null)
      execFinishEvent.GetAddMethod(true).Invoke(resultsControl, new Object[] { execFinishHandler });

      ToolStripStatusLabel databaseStatusPanel = null;
      // The label is reached through the statusBarManager field and its databaseNamePanel field.
      // The result is null if the manager is absent or the field is not a ToolStripStatusLabel.
      var statusBarMgr = scriptEditorControl.GetField("statusBarManager");

      if (statusBarMgr != null)
        databaseStatusPanel = statusBarMgr.GetField("databaseNamePanel") as ToolStripStatusLabel;

      return databaseStatusPanel;
      }

    }
}
