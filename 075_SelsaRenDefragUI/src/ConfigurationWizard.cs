/*
 * Drives a modal wizard that configures the central repository database and the agent service.
 * Navigation runs from welcome to the configuration page, then to the initialization page, then to
 * completion. The validation handler for the configuration page sets the boolean flags below
 * through ValidateCrdAsync and ValidateAgentAsync, and it advances the wizard itself once both
 * checks pass. Entering the initialization page runs ConfigureAsync, which may drop the database,
 * then initializes it, optionally installs the agent, points the agent at the repository, and
 * saves the connection. Failures there send the user back a page, and Cancel signals the shared
 * token that every awaited database and agent call receives.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;

namespace SelsaRen.Defrag.UI
{
    public partial class ConfigurationWizard : DevExpress.XtraEditors.XtraForm
    {
        // Source used to cancel pending operations
        private readonly CancellationTokenSource m_cts = new CancellationTokenSource();
 
        /// <summary>
        /// Both services come from Program.Services only at runtime and stay null in the designer,
        /// which is why the constructor checks for null before using them.
        /// </summary>
        private readonly RepositoryConnection m_repositoryConnection;
        private readonly IDataContextFactory m_dataContextFactory;

        /// <summary>
        /// Assigned by Run after the constructor has finished, so it only affects handlers that run
        /// later. It decides whether Back is enabled on the configuration page.
        /// </summary>
        private bool m_FirstTime;

        /// <summary>
        /// True once the repository connection has passed ValidateCrdAsync. It is cleared when the
        /// connection string changes, when the user moves back to the configuration page, or when
        /// the overwrite prompt is cancelled.
        /// </summary>
        private bool m_crdConnectionIsValid;
        /// <summary>
        /// Set together with m_crdIsValid by ValidateRepositoryConnection. The database existing is
        /// what triggers the overwrite prompt.
        /// </summary>
        private bool m_crdExists;
        private bool m_crdIsValid;
        /// <summary>
        /// Set only when the user answers No to the overwrite prompt, and read by ConfigureAsync,
        /// which then drops the database before initializing it.
        /// </summary>
        private bool m_crdOverwrite;
        private bool m_agentIsValid;

        /// <summary>
        /// The three placeholders receive values already wrapped by QuoteArgument.
        /// </summary>
        private const string AGENT_SETUP_ARGUMENTS = "/SP /VERYSILENT /NOCANCEL /NORESTART " +
                                                     "/Account={0} /Username={1} /Password={2}";

        public ConfigurationWizard()
        {
            // Keeps the designer from reaching Program.Services when it instantiates the form.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_repositoryConnection = Program.Services.RepositoryConnection;
                m_dataContextFactory = Program.Services.DataContextFactory;
            }

            InitializeComponent();

            ShowSmtpSettings = true;

            // If a connection string is already stored, the wizard opens directly on the
            // configuration page and skips the welcome page.
            if (m_repositoryConnection != null)
            {
                if (!string.IsNullOrEmpty(m_repositoryConnection.ConnectionString))
                {
                    wizardControl1.SelectedPage = wpConfig;
                    wpConfig.AllowBack = m_FirstTime;
                }

                sqlConnectionControl1.ConnectionString = m_repositoryConnection.ConnectionString;

                // Supplies a default database name when the stored connection string names none.
                if (string.IsNullOrEmpty(sqlConnectionControl1.DatabaseName))
                {
                    sqlConnectionControl1.DatabaseName = "SelsaRenDefragCentralRepository";
                }

                if (!string.IsNullOrEmpty(m_repositoryConnection.AgentEndpointAddress))
                {
                    agentConnectionControl1.EndpointAddress = m_repositoryConnection.AgentEndpointAddress;
                }
            }
        }

        private void SetIcons()
        {

        }

        public bool ShowSmtpSettings { get; set; }
        
        /// <summary>
        /// The handler is async void, so it returns to the wizard at the first incomplete await
        /// inside ConfigureAsync. The code before that await has already run by then: navigation is
        /// disabled, and the status text is set as far as the first database call.
        /// </summary>
        private async void wizardControl1_SelectedPageChanging(object sender,
            DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (e.Page == wpInitialization)
                {
                    await ConfigureAsync();
                }
            } 
            
            if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
            {
                // Going back to the configuration page clears both flags, so the next Forward
                // click validates the repository and the agent again.
                if (e.Page == wpConfig)
                {
                    m_agentIsValid = false;
                    m_crdConnectionIsValid = false;
                }
            }
        }

        /// <summary>
        /// Callback passed to ValidateConnectionAsync. It opens a data context from the control's
        /// current connection string and records whether the database exists and whether it passes
        /// IsValid.
        /// </summary>
        private void ValidateRepositoryConnection(SqlConnection sqlConnection)
        {
            using (var dataContext = CreateDataContext())
            {
                m_crdExists = dataContext.Database.Exists();
                m_crdIsValid = dataContext.IsValid();
            }
        }

        /// <summary>
        /// Returns true only if validation completes without throwing. Every catch hides the
        /// progress item, shows a message and falls through to return false.
        /// </summary>
        private async Task<bool> ValidateCrdAsync()
        {
            try
            {
                await sqlConnectionControl1.ValidateConnectionAsync(ValidateRepositoryConnection, m_cts.Token, true);

                // For an existing valid repository, fills the agent address from the stored
                // AgentAddress setting when that setting is not empty.
                if (m_crdExists && m_crdIsValid)
                {
                    using (var db = CreateDataContext())
                    {
                        var address = await db.Settings.GetValueAsync("AgentAddress", m_cts.Token);
                        if (!string.IsNullOrEmpty(address))
                        {
                            agentConnectionControl1.EndpointAddress = address;
                        }
                    }
                }

                return true;
            }
            catch (ApplicationException ex)
            {
                lciProgress.Hide();
                MetroMessage.Info(this, ex.Message.RemoveLastDot());
            }
            catch (SqlException ex)
            {
                lciProgress.Hide();

                switch (ex.Number)
                {
                    // Error numbers 2 and 18456 map to resource messages. Any other number shows
                    // the server's own message without its final dot.
                    case 2:
                        MetroMessage.Warning(this, 
                            string.Format(Resources.CannotConnectToSQLServer, sqlConnectionControl1.ServerName), 
                            MessageBoxButtons.OK);
                        break;

                    case 18456:
                        MetroMessage.Warning(this, Resources.WrongUsernamePassword, MessageBoxButtons.OK);
                        break;

                    default:
                        MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                        break;
                }
            }
            catch (Exception ex)
            {
                lciProgress.Hide();
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }

            return false;
        }

        /// <summary>
        /// When the agent still has to be installed, there is no service to contact. In that case
        /// only a "User" account is checked, by a logon attempt, and other accounts pass. Otherwise
        /// the method connects to the running agent and disposes the connection at once, so success
        /// means only that it was reachable.
        /// </summary>
        private async Task<bool> ValidateAgentAsync()
        {
            if (agentConnectionControl1.NeedsToInstall)
            {
                if (string.Equals(agentConnectionControl1.Account, "User", StringComparison.Ordinal))
                {
                    var result = UserValidation.ValidateUserLogon(agentConnectionControl1.Username,
                        agentConnectionControl1.Password, agentConnectionControl1.Domain, out var lastError);

                    if (result == false)
                    {
                        if (lastError == 1326)
                        {
                            lciProgress.Hide();
                            MetroMessage.Info(this, Resources.TheUserNamePasswordIncorrect);
                        }
                        else
                        {
                            lciProgress.Hide();
                            MetroMessage.Info(this, Resources.TheUserNamePasswordIncorrect);
                        }
                    }

                    return result;
                }

                return true;
            }
            try
            {
                using (var service = await agentConnectionControl1.ConnectAsync(m_cts.Token))
                {
                    return true;
                }
            }
            catch (EndpointNotFoundException ex)
            {
                lciProgress.Hide();
                MetroMessage.Info(this, ex.Message.RemoveLastDot());
            }
            catch (Exception ex)
            {
                lciProgress.Hide();
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }

            return false;
        }

        /// <summary>
        /// e.Valid is set before the first await, so when either flag is false the page change is
        /// refused straight away. After the async checks succeed, SetNextPage moves the wizard
        /// forward itself. That re-enters this handler with both flags true, and the move is then
        /// allowed.
        /// </summary>
        private async void wpConfig_PageValidating(object sender,
            DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                e.Valid = m_crdConnectionIsValid && m_agentIsValid;

                if (!e.Valid)
                {
                    // Disables navigation while validation runs, so the user cannot start a second
                    // change while the first is pending.
                    wpConfig.AllowBack = false;
                    wpConfig.AllowNext = false;

                    lciProgress.Show();

                    if (!m_crdConnectionIsValid)
                    {
                        m_crdConnectionIsValid = await ValidateCrdAsync();
                        if (!m_crdConnectionIsValid)
                        {
                            wpConfig.AllowBack = true;
                            wpConfig.AllowNext = true;
                            return;
                        }

                        m_crdOverwrite = false;

                        if (m_crdExists)
                        {
                            lciProgress.Hide();

                            // Yes keeps the existing database, No marks it for dropping, and
                            // Cancel clears the connection flag. With the flag cleared, the agent
                            // check is skipped and the page stays put until the next Forward
                            // click.
                            var result = MetroMessage.Warning(this,
                                string.Format(Resources.OverwriteExistingDatabase, sqlConnectionControl1.DatabaseName),
                                MessageBoxButtons.YesNoCancel);

                            if (result == DialogResult.No)
                            {
                                m_crdOverwrite = true;
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                m_crdConnectionIsValid = false;
                            }

                            lciProgress.Show();
                        }
                    }

                    // The agent is checked only after the repository is accepted, and only if it
                    // has not already passed.
                    if (m_crdConnectionIsValid && !m_agentIsValid)
                    {
                        m_agentIsValid = await ValidateAgentAsync();
                    }

                    // Navigation is restored whether or not the checks passed, so after a failure
                    // the user can edit the settings and retry.
                    wpConfig.AllowBack = m_FirstTime;
                    wpConfig.AllowNext = true;

                    lciProgress.Hide();

                    if (m_crdConnectionIsValid && m_agentIsValid)
                    {
                        wizardControl1.SetNextPage();
                    }
                }
            }
        }

        /// <summary>
        /// Every call builds a fresh context from the control's current settings, which is why
        /// callers wrap each use in its own using block.
        /// </summary>
        private DataContext CreateDataContext()
        {
            return (DataContext)m_dataContextFactory.Create(sqlConnectionControl1.GetConnectionString(true));
        }

        private static string AgentSetupPath
            => Path.Combine(Program.ProgramFolder, Program.AgentSetupFileName);

        /// <summary>
        /// Wraps the value in double quotes and doubles any embedded quote, with null treated as
        /// empty. For example, ab"c becomes "ab""c".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The order matters. The database is dropped and initialized before the agent is told
        /// about it, and the local connection is saved only after the agent reports no
        /// configuration error.
        /// </summary>
        private async Task ConfigureAsync()
        {
            wpInitialization.AllowBack = false;
            wpInitialization.AllowNext = false;

            try
            {
                if (m_crdOverwrite)
                {
                    lblStatus.Text = Resources.DroppingExistingCentralRepositoryDatabase;

                    using (var db = CreateDataContext())
                    {
                        await db.DropDatabaseAsync(m_cts.Token);
                    }
                }

                lblStatus.Text = Resources.InitializingCentralRepositoryDatabase;

                using (var db = CreateDataContext())
                {
                    await db.InitializeAsync(m_cts.Token);
                }

                if (agentConnectionControl1.NeedsToInstall)
                {
                    lblStatus.Text = Resources.InstallingAgent;

                    var account = agentConnectionControl1.Account;
                    var username = string.Join("\\", agentConnectionControl1.Domain, agentConnectionControl1.Username);
                    var password = agentConnectionControl1.Password;

                    // Stops a running agent process before the setup program runs.
                    await KillAgentProcessIfRunning();

                    // The wait for the setup process runs on a pool thread so the UI stays
                    // responsive. The runas verb with shell execute requests elevation. A null
                    // process or a nonzero exit code throws, and the catch below reports it.
                    await Task.Run(() =>
                        {
                            var process = Process.Start(new ProcessStartInfo(AgentSetupPath,
                                string.Format(AGENT_SETUP_ARGUMENTS, QuoteArgument(account), QuoteArgument(username),
                                    QuoteArgument(password)))
                            {
                                Verb = "runas",
                                CreateNoWindow = true,
                                UseShellExecute = true
                            });

                            if (process != null)
                            {
                                process.WaitForExit();

                                if (process.ExitCode != 0)
                                {
                                    throw new ApplicationException(Resources.FailedToInstallAgent);
                                }
                            }
                            else
                            {
                                throw new ApplicationException(Resources.FailedToInstallAgent);
                            }
                        }
                    );
                }

                lblStatus.Text = Resources.ConfiguringAgent;

                using (var configurationService = await agentConnectionControl1.ConnectAsync(m_cts.Token))
                {
                    // The call runs on a pool thread, and the token is checked first so a cancel
                    // made before it starts skips the call.
                    await Task.Run(() =>
                    {
                        m_cts.Token.ThrowIfCancellationRequested();
                        configurationService.SetRepositoryConnectionString(sqlConnectionControl1.ConnectionString);
                    }, m_cts.Token);

                    lblStatus.Text = Resources.CheckingAgent;

                    var configured = false;

                    // Repeats the check until the agent reports None. If the repository is tied to
                    // another agent and the user confirms with OK, AgentMachineId is cleared and
                    // the check runs again. Cancel, incompatibility, a repository error or an
                    // unknown value throws.
                    while (!configured)
                    {
                        var result = await configurationService.CheckConfigurationAsync();

                        switch (result)
                        {
                            case AgentConfigurationError.RepositoryAssociation:

                                if (MetroMessage.Warning(this, 
                                    Resources.RepositoryIsAssociatedWithAnotherAgent, 
                                    MessageBoxButtons.OKCancel) == DialogResult.Cancel)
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
                                Logger.Error(Resources.RepositoryIsNotCompatibleWithThisAgent);
                                throw new ApplicationException(Resources.RepositoryIsNotCompatibleWithThisAgent);

                            case AgentConfigurationError.Repository:
                                Logger.Error(Resources.PleaseCheckConnectionBetweenAgentAndRepostory);
                                throw new ApplicationException(Resources.PleaseCheckConnectionBetweenAgentAndRepostory);

                            case AgentConfigurationError.None:
                                configured = true;
                                break;

                            default:
                                Logger.Error(Resources.AgentReportedAnUnknownError);
                                throw new ApplicationException(Resources.AgentReportedAnUnknownError);
                        }
                    }

                    // Runs only after a clean configuration check, while the service connection is
                    // still open.
                    configurationService.RestartManagementService();
                }

                lblStatus.Text = Resources.SavingConfiguration;

                // The address saved here is also written to the repository, so a later validation
                // of this repository can prefill it.
                m_repositoryConnection.ConnectionString = sqlConnectionControl1.ConnectionString;
                m_repositoryConnection.AgentEndpointAddress = agentConnectionControl1.EndpointAddress;

                using (var db = CreateDataContext())
                {
                    await db.Settings.SetValueAsync("AgentAddress", m_repositoryConnection.AgentEndpointAddress, m_cts.Token);
                    await db.SaveChangesAsync(m_cts.Token);
                }

                m_repositoryConnection.Save();

                wpInitialization.AllowNext = true;
                wizardControl1.SetNextPage();
            }
            catch (Exception ex)
            {
                // Any failure in the steps above lands here. The user gets the message, Back is
                // re-enabled, and the wizard returns to the configuration page to retry.
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                wpInitialization.AllowBack = true;
                wizardControl1.SetPreviousPage();
            }
        }

        private void wizardControl1_CancelClick(object sender, CancelEventArgs e)
        {
            // Cancels any awaited database or agent operation that was given this token.
            m_cts.Cancel();
        }

        private void sqlConnectionControl1_ConnectionStringChanged(object sender, EventArgs e)
        {
            // Any edit to the connection forces repository validation to run again on the next
            // Forward click.
            m_crdConnectionIsValid = false;
        }

        /// <summary>
        /// Shows the wizard modally and returns its DialogResult. Only an OK result saves the
        /// application settings and the repository connection.
        /// </summary>
        public static DialogResult Run(bool firstTime)
        {
            using (var wnd = new ConfigurationWizard())
            {
                wnd.ShowSmtpSettings = !firstTime;
                wnd.m_FirstTime = firstTime;

                if (wnd.ShowDialog() == DialogResult.OK)
                {
                    Program.Services.Settings.Save(true);
                    Program.Services.RepositoryConnection.Save();
                }

                return wnd.DialogResult;
            }
        }

        private void wizardControl1_CustomizeCommandButtons(object sender, 
            DevExpress.XtraWizard.CustomizeCommandButtonsEventArgs e)
        {
            // Called for each page so the wizard's buttons can be adjusted per page.
            e.NextButton.Text = "Next >";

            if (e.Page == completionWizardPage1)
            {
                e.PrevButton.Visible = false;
                e.CancelButton.Visible = false;
                // On the completion page, Finish takes the position of the hidden Cancel button.
                e.FinishButton.Location = e.CancelButton.Location;
            }
            else if (e.Page == welcomeWizardPage1)
            {
                e.PrevButton.Visible = false;
                e.NextButton.Button.Focus();
            }
        }

        /// <summary>
        /// Kills the first process found with the agent's name, if any, and logs a failed kill
        /// instead of throwing. It works synchronously and returns an already completed task, so
        /// the caller can still await it.
        /// </summary>
        private Task KillAgentProcessIfRunning()
        {
            var process = Process.GetProcessesByName("SelsaRen.Defrag.Agent").FirstOrDefault();
            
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

            return Task.FromResult(0);
        }
    }
}
