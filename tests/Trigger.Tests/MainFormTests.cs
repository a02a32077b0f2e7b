using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Trigger.Core;
using SelsaRen.Trigger.Gui.Forms;
using SelsaRen.Trigger.Helpers;
using SelsaRen.Trigger.TriggerReports;
using SharedUI;
using SharedUI.ProjectWizard;
using Xunit;

namespace Trigger.Tests
{
    /// <summary>
    /// The main window as Startup makes it, on a project whose server is a closed loopback port: each command ends at the
    /// connection's error shown to the user
    /// </summary>
    public sealed class MainFormTests : IDisposable
    {
        private readonly int m_timeout = CoreOptions.ConnectionTimeout;
        private readonly string m_file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".axap");
        private readonly CurrentSession m_session;

        public MainFormTests()
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.Trigger);
            // the program's connect timeout is 600 seconds, which Mono's client waits out even on a refused port
            CoreOptions.ConnectionTimeout = 2;
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            m_session = new CurrentSession("127.0.0.1," + port, "Sales", false, "auditor", "Secret#1", true) { Timeout = 2 };
            new TriggerProject(m_session).Save(m_file);
        }

        public void Dispose()
        {
            CoreOptions.ConnectionTimeout = m_timeout;
            File.Delete(m_file);
        }

        private string ConnectionError()
        {
            try
            {
                using (var connection = new SqlConnection(m_session.ConnectionString))
                    connection.Open();
            }
            catch (SqlException ex)
            {
                return ex.Message;
            }
            throw new InvalidOperationException("the port answered");
        }

        // as Startup makes it
        private MainForm MakeMainForm()
        {
            TriggerCommon.RunMode = true;
            var form = new MainForm(ProjectHelper.OpenProject(m_file));
            form.Show();
            return form;
        }

        // Runs the job on the UI thread, answering each window it opens: message boxes with the given button, the results and
        // report windows closed. Returns what each showed.
        private static List<string> Drive(Action job, DialogResult answer = DialogResult.OK, string fileName = null)
        {
            var shown = new List<string>();
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            DateTime until = DateTime.Now.AddMinutes(1);
            timer.Tick += (s, e) =>
            {
                if (DateTime.Now > until)
                {
                    // a window the test does not expect: closed, so the test fails rather than waits
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        open.DialogResult = DialogResult.Abort;
                    shown.Add("timed out");
                    return;
                }
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && answered.Add(f)).ToArray())
                {
                    if (open is XtraMessageBox.MessageBoxForm box)
                    {
                        shown.Add(box.MessageLabel.Text);
                        box.DialogResult = answer;
                    }
                    else if (fileName != null && open.GetType().FullName.StartsWith("System.Windows.Forms"))
                    {
                        FindAll<ComboBox>(open).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                        FindAll<Button>(open).First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                        fileName = null;
                    }
                    else if (open is ProjectWizardForm wizard)
                    {
                        // its step's header, then Finish (run from the window's own loop, as a click is); a step that did
                        // not complete leaves the wizard open, which is then cancelled
                        shown.Add(open.Text + ": " + string.Join("\n", open.Controls.OfType<Label>().Select(l => l.Text).Reverse()));
                        Button finish = FindAll<Button>(wizard).Single(b => b.Text == "Finish");
                        wizard.BeginInvoke((Action)(() =>
                        {
                            finish.PerformClick();
                            if (wizard.DialogResult == DialogResult.None)
                                wizard.DialogResult = DialogResult.Cancel;
                        }));
                    }
                    else if (open is ResultForm || open is MainReportForm)
                    {
                        shown.Add(open.Text + ": " + string.Join("\n", open.Controls.OfType<TextBox>().Select(t => t.Text)));
                        open.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        private static IEnumerable<T> FindAll<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T typed)
                    yield return typed;
                foreach (T found in FindAll<T>(child))
                    yield return found;
            }
        }

        private static BarItem Command(MainForm form, string caption)
        {
            return form.Ribbon.Items.Single(i => i.Caption == caption);
        }

        // each command that needs the server loads the project's tables over its connection first (the progress screen)
        [Theory]
        [InlineData("Save project")]
        [InlineData("Generate script")]
        [InlineData("Install architecture")]
        [InlineData("Create triggers")]
        [InlineData("Analyze")]
        [InlineData("Purge audit data")]
        [InlineData("Undo transactions")]
        [InlineData("Standard report")]
        [InlineData("Aggregate report")]
        [InlineData("DDL report")]
        public void EachServerCommand_EndsAtTheConnectionsError(string caption)
        {
            string error = ConnectionError();
            using (MainForm form = MakeMainForm())
            {
                List<string> shown = Drive(() => Command(form, caption).PerformClick());
                Assert.Contains(error, Assert.Single(shown));
            }
        }

        // New project runs the project wizard: its login step shows the last used connection and, on Finish, checks it and
        // shows the connection's error; the wizard stays on the step, and cancelled it leaves the open project as it was
        [Fact]
        public void NewProject_WizardsLoginStepEndsAtTheConnectionsError()
        {
            string error = ConnectionError();
            TriggerOptions.RootOptions.LastUsedSession = new CurrentSession(m_session);
            using (MainForm form = MakeMainForm())
            {
                string title = form.Text;
                List<string> shown = Drive(() => Command(form, "New project").PerformClick());
                Assert.Equal(2, shown.Count);
                Assert.StartsWith("Project wizard: Audited database selection\nSelect the database you want to audit.", shown[0]);
                Assert.StartsWith("Cannot connect to database 'Sales' on server '" + m_session.ServerName + "'.", shown[1]);
                Assert.Contains(error, shown[1]);
                Assert.Equal(title, form.Text);
                Assert.Equal(m_file, form.Project.FileName);
            }
        }

        // the project chosen in the open dialog is opened and its tables loaded
        [Fact]
        public void OpenProject_OpensTheChosenFileAndLoadsItsTables()
        {
            string error = ConnectionError();
            using (MainForm form = MakeMainForm())
            {
                form.Project = new TriggerProject();
                List<string> shown = Drive(() => Command(form, "Open project").PerformClick(), DialogResult.OK, m_file);
                Assert.Contains(error, Assert.Single(shown));
                Assert.Equal("SelsaRen Trigger - " + Path.GetFileNameWithoutExtension(m_file), form.Text);
                Assert.Equal("auditor", form.Project.Session.Login);
            }
        }

        // 129: a purge asked for before any connection names the server it could not reach
        [Fact]
        public void PurgeBeforeAnyConnection_NamesTheServer()
        {
            SQLServer.Server.SetConnectionInfo(m_session);
            SQLServer.Server.Connection = null;
            var results = new List<string>();

            Assert.False(ScriptHelper.PurgeData("1", "NULL", "NULL", "NULL", results));
            Assert.Contains("Not connected to " + m_session.ServerName + ".", results);
        }
    }
}
