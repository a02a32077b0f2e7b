using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Complete.Ssms;
using SelsaRen.Complete.Types;
using Xunit;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
    // The SSMS query editor as 064 reaches it by reflection: its results control, status bar manager and tab pages host
    // are private fields of the editor's own type, found by name in the editor's assembly.
    public class SqlScriptEditorControl : UserControl
    {
        public class ResultsControl
        {
            public event EventHandler ScriptExecutionCompleted;
            public event EventHandler ScriptExecutionStarted;
        }

        public class StatusBarManager
        {
            private ToolStripStatusLabel databaseNamePanel = new ToolStripStatusLabel();

            public ToolStripStatusLabel DatabaseNamePanel { get { return databaseNamePanel; } }
        }

        private ResultsControl m_sqlResultsControl = new ResultsControl();
        private StatusBarManager statusBarManager = new StatusBarManager();
        private Control tabPagesHost = new Panel();

        public event EventHandler NewConnectionForScript;

        public StatusBarManager StatusBar { get { return statusBarManager; } }
    }
}

namespace Complete.Tests
{
    using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;

    public class QueryWindowEventsTests
    {
        [Fact]
        public void ResizingTheQueryEditorClosesTheHintListOnceHoweverOftenTheWindowIsAttached()
        {
            new SsmsCommandTarget();
            var editor = new SqlScriptEditorControl { Size = new Size(400, 300) };
            var caption = "SQLQuery" + Guid.NewGuid() + ".sql";
            var closes = 0;
            EventHandler onClose = (s, e) => closes++;
            DisplaySqlResultsTabControl.DeactivateHintList += onClose;
            try
            {
                new QueryExecution(editor, caption, CompleteOptions.Instance, editor).InitializeQueryExecutionEvent(caption);
                new QueryExecution(editor, caption, CompleteOptions.Instance, editor).InitializeQueryExecutionEvent(caption);
                Assert.True(QueryExecution.QueryEditorAttachedToExec[caption]);

                editor.Size = new Size(500, 300);
                editor.StatusBar.DatabaseNamePanel.Text = "Sales";

                Assert.Equal(1, closes);
            }
            finally
            {
                DisplaySqlResultsTabControl.DeactivateHintList -= onClose;
            }
        }

        [Fact]
        public void AWindowWithoutADatabaseLabelIsAttachedOnce()
        {
            new SsmsCommandTarget();
            var editor = new SqlScriptEditorControl { Size = new Size(400, 300) };
            typeof(SqlScriptEditorControl.StatusBarManager).GetField("databaseNamePanel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(editor.StatusBar, null);
            var caption = "SQLQuery" + Guid.NewGuid() + ".sql";
            var closes = 0;
            EventHandler onClose = (s, e) => closes++;
            DisplaySqlResultsTabControl.DeactivateHintList += onClose;
            try
            {
                new QueryExecution(editor, caption, CompleteOptions.Instance, editor).InitializeQueryExecutionEvent(caption);
                new QueryExecution(editor, caption, CompleteOptions.Instance, editor).InitializeQueryExecutionEvent(caption);

                editor.Size = new Size(500, 300);

                Assert.Equal(1, closes);
            }
            finally
            {
                DisplaySqlResultsTabControl.DeactivateHintList -= onClose;
            }
        }
    }
}
