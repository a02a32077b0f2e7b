/*
 * Lets the user pick a SQL Server instance from Model.Servers and set the central-instance
 * options. The audit and firewall checkboxes bind straight to Model.InstallerOptions. The port
 * text goes through PortAsString, which copies only valid ports into CentralInstancePort. LoadData
 * fills Model.Servers according to the install type, SaveData writes the chosen name into the
 * session, and ValidateData checks the selection, login, server version, repository, port and disk
 * space in that order. m_dontSave is raised around jumps to the Login step so this screen neither
 * validates nor saves while it is being left.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Base;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared.Helpers.Sql;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    public partial class ServerListControl : BaseInstallControl
    {
        /// <summary>
        /// While true, ValidateData returns true and SaveData does nothing; it is set only for the
        /// length of a GoToStep call.
        /// </summary>
        private bool m_dontSave;
        private string m_portAsString;
        /// <summary>
        /// Holds the parsed port and is written by both the PortAsString setter and ValidateData
        /// through TryParse, which leaves 0 after a failed parse.
        /// </summary>
        private int m_portAsInt;
        public ServerData CurrentServer
        {
            get
            {
                if (cboSqlServerInstance.SelectedItem != null)
                {
                    // Yields null when nothing is selected or when the selected item's row is not
                    // a ServerData.
                    return cboSqlServerInstance.SelectedItem.DataRow as ServerData;
                }

                return null;
            }
        }

        public string PortAsString
        {
            //we do this so we can bind to production.
            get { return m_portAsString;  }
            set
            {
                m_portAsString = value;
                // The raw text is always kept, so the bound text box shows what was typed.
                // CentralInstancePort changes only for an integer in 1024..65535: "50000" sets it,
                // while "80" or "abc" leave the previous value for ValidateData to reject.
                if (!m_portAsString.IsNullOrWhiteSpace() && int.TryParse(m_portAsString, out m_portAsInt))
                {
                    //check the range
                    if (m_portAsInt >= 1024 && m_portAsInt <= 65535)
                    {
                        //got everything, alls good
                        Model.InstallerOptions.CentralInstancePort = m_portAsInt;
                    }
                }             
            }
        }

        #region Constructors
        public ServerListControl()
        {
            InitializeComponent();
        }
        #endregion Constructors


        #region Private functions
        #endregion Private functions

        #region Public Functions
        public override bool ValidateData()
        {
            if (m_dontSave)
            {
                return true;
            }

            if (CurrentServer == null)
            {
                MessageBox.Show(ParentForm, InstallerStrings.PleaseSelectAServer, InstallerStrings.MissingReferenceToAddedServer);
                cboSqlServerInstance.Focus();
                return false;
            }
            //check some more
            var error = Model.ValidateLogin();
            // On a login error the user is sent to the Login step. m_dontSave stops this control
            // from validating or saving again if the step change calls back into it, and the
            // method still reports failure.
            if (!string.IsNullOrEmpty(error))
            {
                //we must not save
                m_dontSave = true;
                //and send to the login screen
                Form.GoToStep(InstallStep.Login, false);
                //now turn on saving again.
                m_dontSave = false;
                return false;
            }

            var sqlVersionError = Model.ValidateSqlServerVersion();
            if (!string.IsNullOrEmpty(sqlVersionError))
            {
                MetroMessage.Warning(sqlVersionError, MessageBoxButtons.OK);
                return false;
            }

            error = Model.ValidateCrd();
            if (!string.IsNullOrEmpty(error))
            {
                MetroMessage.Warning(error, MessageBoxButtons.OK);
                return false;
            }

            // This requires that the text parses as an integer in the same range that the
            // PortAsString setter accepts.
            if (m_portAsString.IsNullOrWhiteSpace() || !int.TryParse(m_portAsString, out m_portAsInt)
                || m_portAsInt < 1024 || m_portAsInt > 65535)
            {
                // Uses the same bounds as the setter, so text that never reached
                // CentralInstancePort, such as "1023", fails here and focus moves to the port box.
                MetroMessage.Warning(InstallerStrings.CaPortMustBeANumber.With(64561), MessageBoxButtons.OK);
                txtCentralInstancePort.Focus();
                return false;
            }

            if (Model.NotEnoughDiskSpaceForCrd())
            {
                // The paths are read only to build the message; Path.GetPathRoot turns a data path
                // such as C:\SQL\Data into its drive C:\.
                var paths = DefaultSqlServerPaths.GetDefaultSqlServerPaths(Model.InstallerOptions.Session.ConnectionString);
                MetroMessage.Warning(
                    "Drive {0} doesn't have enough free space for installing the repository database. At least 5GB is required.\n\nDefault data path for database files: {1}".With(Path.GetPathRoot(paths.DefaultData), paths.DefaultData),
                    MessageBoxButtons.OK);
                cboSqlServerInstance.Focus();
                return false;
            }
            
            return true;
        }
        #endregion

        #region Internal functions
        internal override void LoadData()
        {
            // The flags are tested in order, so an install type carrying both the auditing and
            // central flags takes the first branch.
            if (Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallAuditing))
            {
                Model.LoadAvailableInstances(false);
            }
            else if (Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallCentral))
            {
                Model.LoadAvailableInstances(true);
            }
            else if (Model.InstallerOptions.InstallType.HasFlag(InstallType.InstallAuditing))
            {
                Model.LoadInstalledInstances(false);
            }
            else
            {
                throw new ArgumentException("wrong parameter Install Type");
            }


            // After reloading, the previous selection is kept if its name is still listed;
            // otherwise the first server is chosen. For example, a previous "SRV2" with the list
            // {SRV1, SRV3} becomes SRV1. The Count check keeps First() from throwing.
            if (Model.Servers.Count > 0)
            {
                if (cboSqlServerInstance.SelectedValue == null)
                {
                    cboSqlServerInstance.SelectedValue = Model.Servers.FirstOrDefault().ServerName;
                }
                else
                {
                    cboSqlServerInstance.SelectedValue = (Model.Servers.FirstOrDefault(
                        s => s.ServerName == cboSqlServerInstance.SelectedValue.ToString()) ?? Model.Servers.First()).ServerName;
                }
            }
        }
        #endregion

        internal override void SaveData()
        {
            // Nothing is written when no server is selected or while the screen is being left for
            // the Login step.
            if (CurrentServer == null || m_dontSave)
            {
                return;
            }

            Model.InstallerOptions.Session.ServerName = CurrentServer.ServerName;
        }

        protected override void ApplyUILanguage()
        {
            chkAuditCentral.Text = InstallerStrings.AuditCentralComplyInstance;
            lblLocalSqlServerInstance.Text = InstallerStrings.LocalSqlServerInstance;
            lblCentralInstancePort.Text = InstallerStrings.CentralInstancePort;
            chkAddFirewallException.Text = InstallerStrings.AddFirewallException;
            //add the tooltip explaining what this does
            var t = new ToolTip
            {
                AutoPopDelay = 60000,
                InitialDelay = 1000,
                ReshowDelay = 500,
                // Force the ToolTip text to be displayed whether or not the form is active.
                ShowAlways = true
            };
            // Set up the ToolTip text
            t.SetToolTip(chkAddFirewallException, InstallerStrings.FirewallWarningTooltip);

        }

        protected override void ControlInitialize()
        {
            cboSqlServerInstance.DataSource = Model.Servers;
            
            chkAuditCentral.AddBinding(p => p.Checked, Model.InstallerOptions, p => p.AuditCentralComplyInstance);      
      
            // Setting PortAsString before binding gives the text box the stored port as its first
            // value, and every later edit flows back through the setter.
            PortAsString = Model.InstallerOptions.CentralInstancePort.ToString();
            txtCentralInstancePort.AddBinding(p => p.Text, this, p => p.PortAsString);
            chkAddFirewallException.AddBinding(p => p.Checked, Model.InstallerOptions, p => p.ShouldAddFirewallException);
        }

        private void lnkAddCustom_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_dontSave = true;
            Model.InstallerOptions.Session.ServerName = string.Empty;
            Form.GoToStep(InstallStep.Login, false);
            m_dontSave = false;
        }

        internal override void CustomFocus()
        {
            ActiveControl = cboSqlServerInstance;
        }
    }
}
