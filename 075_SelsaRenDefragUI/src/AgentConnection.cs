/*
 * Lets the user choose and configure the agent that the UI connects to, optionally installing it
 * locally first. Clicking OK runs ConfigureAsync, which can stop a running agent process, copy the
 * agent files, and start the installer with elevation. It then connects to the agent, gives it the
 * repository connection string, and loops on the agent's configuration check until it passes.
 * After a minimum-version check, it stores the agent endpoint in the repository database and in
 * local settings. Setting DialogResult to OK closes the dialog, and None keeps it open so the user
 * can correct the input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Services;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Extensions;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// The dialog that allows users to view and modify
    /// the settings that determine which Agent the UI
    /// connects to.
    /// </summary>
    public class AgentConnection : XtraForm
    {
        /// <summary>
        /// These three are assigned only outside design time, so in the designer they stay null and
        /// ConfigureAsync cannot run.
        /// </summary>
        readonly RepositoryConnection m_repositoryConnection;
        readonly Settings m_settings;
        readonly IDataContextFactory m_dataContextFactory;
        /// <summary>
        /// Each name is copied from the running assembly's folder into AgentSetupPath before the
        /// installer starts.
        /// </summary>
        string[] fileNames = { "SelsaRen.Common.Shared.dll","SelsaRen.Defrag.Agent.Core.dll",
            "SelsaRen.Defrag.Agent.exe","SelsaRen.Defrag.Shared.dll","EntityFramework.dll","EntityFramework.SqlServer.dll","SelsaRenDefragWhite.ico"};

        IContainer components = null;
        AgentConnectionControl agentConnectionControl1;
        LayoutControl layoutControl1;
        LayoutControlGroup layoutControlGroup1;
        LayoutControlItem layoutControlItem1;
        SimpleButton btnCancel;
        SimpleButton btnOk;
        LayoutControlItem layoutControlItem2;
        LayoutControlItem layoutControlItem3;
        EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// The ver argument is the lowest agent version ConfigureAsync accepts; an agent reporting
        /// less is rejected after connecting.
        /// </summary>
        public AgentConnection(int ver)
        {
            // Not loaded at design time

            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                m_settings = Program.Services.Settings;
                m_repositoryConnection = RepositoryConnection.Load();
                m_dataContextFactory = Program.Services.DataContextFactory;
            }

            InitializeComponent();
            m_Version = ver;
        }

        public enum FormDisplayMode
        {
            Tool
        }

        /// <summary>
        /// Does not use displayMode; it passes 0 as the minimum version, so the version check
        /// passes for any agent version of zero or more.
        /// </summary>
        public AgentConnection(FormDisplayMode displayMode) : this(0)
        {
        }

        /// <summary>
        /// Each call returns a new context, which callers dispose in a using block; the factory
        /// result is cast to the concrete DataContext.
        /// </summary>
        DataContext CreateDataContext()
        {
            return (DataContext)m_dataContextFactory.Create(m_repositoryConnection.ConnectionString);
        }

        int m_Version;
        public bool m_agentMissing = false;
        /// <summary>
        /// Its token is passed to the connect call, the connection-string call and the database
        /// saves.
        /// </summary>
        readonly CancellationTokenSource m_cts = new CancellationTokenSource();
        /// <summary>
        /// Filled by string.Format with account, username and password as arguments 0, 1 and 2.
        /// </summary>
        const string AGENT_SETUP_ARGUMENTS = "/Control=Install /SP /VERYSILENT /NOCANCEL /NORESTART /Account=\"{0}\" /Username=\"{1}\" /Password=\"{2}\"";

        /// <summary>
        /// Path.Combine gets one argument, so the result is the program folder path with " Agent"
        /// appended, e.g. "C:\App" becomes "C:\App Agent".
        /// </summary>
        static string AgentSetupPath => Path.Combine(Program.ProgramFolder + " Agent");

        async Task ConfigureAsync()
        {
            try
            {
                agentConnectionControl1.ShowsProgress = true;
                agentConnectionControl1.ShowProgress();

                if (agentConnectionControl1.NeedsToInstall)
                {
                    string account = agentConnectionControl1.Account;
                    // Joins domain and user with a backslash, e.g. Domain "CORP" and Username
                    // "svc" give "CORP\svc".
                    string username = string.Join("\\", agentConnectionControl1.Domain, agentConnectionControl1.Username);
                    string password = agentConnectionControl1.Password;
                    await KillAgentProcessIfRunning();
                    // Pauses 3000 ms after stopping the agent, before its files are overwritten.
                    Thread.Sleep(3000);
                    if (!Directory.Exists(AgentSetupPath)) Directory.CreateDirectory(AgentSetupPath);
                    foreach (string file in fileNames)
                    {
                        try
                        {
                            // Overwrites existing copies; a failed copy is logged and the
                            // remaining files are still attempted.
                            File.Copy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), file), Path.Combine(AgentSetupPath, file), true);
                        }
                        catch (Exception ex)
                        {
                            Logger.Exception(ex);
                        }
                    }
                    // Runs on the thread pool so WaitForExit does not block the UI thread while
                    // the installer runs.
                    await Task.Run(() =>
                    {
                        Process process = Process.Start(new ProcessStartInfo(Path.Combine(Program.ProgramFolder, "SelsaRenDefragAgent.exe"), string.Format(AGENT_SETUP_ARGUMENTS, account, username,
                            password))
                        { Verb = "runas", CreateNoWindow = true, UseShellExecute = true });
                        if (process != null)
                        {
                            process.WaitForExit();

                            // A nonzero exit code is treated as a failed install, and so is a null
                            // process.
                            if (process.ExitCode != 0)
                            {
                                throw new ApplicationException(Resources.FailedToInstallAgent);
                            }
                        }
                        else
                        {
                            throw new ApplicationException(Resources.FailedToInstallAgent);
                        }
                    });
                }
                // When this flag is set, the dialog closes with OK after any install, without
                // connecting to the agent or saving anything.
                if (m_agentMissing == true)
                {
                    agentConnectionControl1.HideProgress();
                    DialogResult = DialogResult.OK;

                    return;
                }

                using (IConfigurationService configurationService = (await agentConnectionControl1.ConnectAsync(m_cts.Token)))
                {
                    await Task.Run(() =>
                    {
                        m_cts.Token.ThrowIfCancellationRequested();
                        configurationService.SetRepositoryConnectionString(m_repositoryConnection.ConnectionString);
                    }, m_cts.Token);
                    AgentConfigurationError error;
                    // Each pass re-asks the agent. Only the "associated with another agent" case
                    // can continue: it clears AgentMachineId and checks again, while every other
                    // error throws to the outer catch.
                    while ((error = await configurationService.CheckConfigurationAsync()) != AgentConfigurationError.None)
                    {
                        switch (error)
                        {
                            case AgentConfigurationError.RepositoryAssociatedWithAnotherAgent:
                                // Cancel aborts with an error; OK lets this UI take over the
                                // repository.
                                if (MetroMessage.Warning(this, Resources.RepositoryIsAssociatedWithAnotherAgent,
                                        MessageBoxButtons.OKCancel)
                                    == DialogResult.Cancel)
                                {
                                    Logger.Error(Resources.RepositoryIsAssociatedWithAnotherAgentText);
                                    throw new ApplicationException(Resources.RepositoryIsAssociatedWithAnotherAgentText);
                                }
                                using (var db = CreateDataContext())
                                {
                                    await db.Settings.SetValueAsync("AgentMachineId", null, m_cts.Token);
                                    await db.SaveChangesAsync(m_cts.Token);
                                }
                                break;
                            case AgentConfigurationError.RepositoryCompatibility:
                                Logger.Error(Resources.RepositoryIsNotCompatibleWithThisAgent); throw new ApplicationException(Resources.RepositoryIsNotCompatibleWithThisAgent);
                            case AgentConfigurationError.ConnectionError:
                                Logger.Error(Resources.PleaseCheckConnectionBetweenAgentAndRepostory); throw new ApplicationException(Resources.PleaseCheckConnectionBetweenAgentAndRepostory);
                            default:
                                Logger.Error(Resources.AgentReportedAnUnknownError); throw new ApplicationException(Resources.AgentReportedAnUnknownError);
                        }
                    }

                    // This restart happens outside the inner try, so a failure here reaches the
                    // outer catch instead of the version warning.
                    configurationService.RestartManagementService();
                    try
                    {
                        // Any exception while reading or storing the version is also caught below.
                        // It shows the install hint and returns before the endpoint is saved.
                        if (configurationService.ReturnAgentVersion() < m_Version)
                        {
                            throw new Exception();
                        }
                        m_settings.Version = configurationService.ReturnAgentVersion();
                    }
                    catch (Exception)
                    {
                        DialogResult = DialogResult.None;
                        agentConnectionControl1.HideProgress();
                        MetroMessage.Warning(this, "Your Agent version is not compatible with current SelsaRen Defrag version. Please choose option Install the agent locally for new version of SelsaRen Defrag Agent",MessageBoxButtons.OK);

                        return;
                    }
                }

                // Reached only after the configuration loop and the version check succeed, so a
                // rejected agent never has its address persisted.
                m_repositoryConnection.AgentEndpointAddress = agentConnectionControl1.EndpointAddress;

                using (var db = CreateDataContext())
                {
                    await db.Settings.SetValueAsync("AgentAddress", m_repositoryConnection.AgentEndpointAddress, m_cts.Token);
                    await db.SaveChangesAsync(m_cts.Token);
                }

                // Local settings (including Version) and the repository connection are saved only
                // after the database already holds the new agent address.
                m_settings.Save(true);
                m_repositoryConnection.Save();

                agentConnectionControl1.HideProgress();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                agentConnectionControl1.HideProgress();
                DialogResult = DialogResult.None;
                // Removes the trailing dot from the message and appends the inner exception's
                // text, which is empty when there is none.
                MetroMessage.Warning(this, ex.Message.RemoveLastDot() + ex.InnerException, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// OK has no DialogResult of its own, so whether the form closes depends on the value
        /// ConfigureAsync sets. Exceptions escaping it are logged here, because an async void
        /// handler has no caller to receive them.
        /// </summary>
        async void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                await ConfigureAsync();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                DialogResult = DialogResult.None;
                agentConnectionControl1.HideProgress();
            }
        }


        /// <summary>
        /// Kills only the first process with that name, logs and ignores a failed kill, and returns
        /// an already completed task, so awaiting it adds no real asynchrony.
        /// </summary>
        Task KillAgentProcessIfRunning()
        {
            Process process = Process.GetProcessesByName("SelsaRen.Defrag.Agent").FirstOrDefault();
            {
                if (process != null)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.Message.RemoveLastDot());
                    }
                }
            }
            return Task.FromResult(0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the connection control across the top, with OK and Cancel at the bottom right
        /// after an empty space. Cancel closes the dialog through its DialogResult alone.
        /// </summary>
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AgentConnection));
            layoutControl1 = new LayoutControl();
            btnCancel = new SimpleButton();
            btnOk = new SimpleButton();
            agentConnectionControl1 = new AgentConnectionControl();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(btnCancel);
            layoutControl1.Controls.Add(btnOk);
            layoutControl1.Controls.Add(agentConnectionControl1);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(1025, 147, 250, 350);
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(286, 207);
            layoutControl1.TabIndex = 3;
            layoutControl1.Text = "layoutControl1";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(214, 171);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(60, 24);
            btnCancel.StyleController = layoutControl1;
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            btnOk.Location = new Point(150, 171);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(60, 24);
            btnOk.StyleController = layoutControl1;
            btnOk.TabIndex = 4;
            btnOk.Text = "OK";
            btnOk.Click += btnOk_Click;
            // 
            // agentConnectionControl1
            // 
            agentConnectionControl1.Location = new Point(12, 12);
            agentConnectionControl1.Name = "agentConnectionControl1";
            agentConnectionControl1.NeedsToInstall = false;
            agentConnectionControl1.Size = new Size(262, 155);
            agentConnectionControl1.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3, emptySpaceItem1 });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(286, 207);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = agentConnectionControl1;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.MinSize = new Size(238, 147);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(266, 159);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = btnOk;
            layoutControlItem2.Location = new Point(138, 159);
            layoutControlItem2.MinSize = new Size(1, 1);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(64, 28);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = btnCancel;
            layoutControlItem3.Location = new Point(202, 159);
            layoutControlItem3.MinSize = new Size(1, 1);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(64, 28);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 159);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(138, 28);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // AgentConnection
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(286, 207);
            Controls.Add(layoutControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AgentConnection";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SelsaRen Defrag Agent";
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }
    }
}
