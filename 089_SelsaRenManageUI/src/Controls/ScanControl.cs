/*
 * Collects the settings for a scan. These are the service types to include, plus either a domain
 * target with named credentials or an "Other" target made of an IP range, a port range and
 * discovery methods. Domain and Other are radio-style check edits that share RadioGroupIndex 1.
 * Their CheckedChanged handlers blank and enable or disable the opposite set of editors, and the
 * IP and Port handlers cascade further resets. Credentials live in the shared
 * ManageOptions.Instance.DomainCredentials list and appear by display name in a combo. Saving
 * validates the fields, updates or appends the credential, persists it and rebuilds the combo.
 * QuickScanViewModel moves all state in through LoadQucikScanViewModel and out through
 * GetQuickScanSettings.
 */
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.ViewModels.QuickOptionsViewModels;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace SelsaRen.Manage.UI.Controls
{
    public partial class ScanControl : axBaseControl
    {
        /// <summary>
        /// Placeholder entry that is always listed first in the combo. Selecting it blanks the
        /// credential editors, and ValidateForm refuses it as a display name.
        /// </summary>
        string m_NewCredential = "New credential";

        /// <summary>
        /// The combo is filled once, from the credential list as it is at construction. Later
        /// additions appear only after btnSaveDisplay_Click rebuilds the items.
        /// </summary>
        public ScanControl()
        {
            this.InitializeComponent();

            // The placeholder goes first, so index 0 is always it, and stored display names follow
            // in list order. A duplicate display name would be listed twice.
            var items = new List<string>();
            items.Add(m_NewCredential);

            foreach (CredentialsViewModel display in CredentialsViewModels)
            {
                items.Add(display.DisplayName);
            }

            foreach (var item in items)
            {
                cmbCredentials.Properties.Items.Add(item);
            }

            // Index -1 leaves nothing selected. cmbCredentials_SelectedValueChanged returns early
            // on a null item, so the editors are not filled.
            cmbCredentials.SelectedIndex = -1;
        }

        #region Properties

        /// <summary>
        /// Hidden keeps the designer from serializing this list. Both accessors go straight to
        /// ManageOptions.Instance, so every instance of this control reads and edits the same list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<CredentialsViewModel> CredentialsViewModels
        {
            get => ManageOptions.Instance.DomainCredentials;
            set => ManageOptions.Instance.DomainCredentials = value;
        }

        public bool SQLScanEnabled
        {
            get { return ceSQLServerFilter.Checked; }
            set { ceSQLServerFilter.Checked = value; }
        }

        public bool SSASScanEnabled
        {
            get { return ceSSASFilter.Checked; }
            set { ceSSASFilter.Checked = value; }
        }

        public bool SSISScanEnabled
        {
            get { return ceSSISFilter.Checked; }
            set { ceSSISFilter.Checked = value; }
        }

        public bool SSRSScanEnabled
        {
            get { return ceSSRSFilter.Checked; }
            set { ceSSRSFilter.Checked = value; }
        }

        /// <summary>
        /// Setting this to true unchecks chOther through the radio group. cbDomain_CheckedChanged
        /// then blanks the credential, IP and port editors.
        /// </summary>
        public bool DomainScanEnabled
        {
            get { return cbDomain.Checked; }
            set { cbDomain.Checked = value; }
        }

        public string DomainName
        {
            get { return teDomainName.Text; }
            set { teDomainName.Text = value; }
        }

        public string DomainUser
        {
            get { return teUser.Text; }
            set { teUser.Text = value; }
        }

        public string DomainPassword
        {
            get { return tePassword.Text; }
            set { tePassword.Text = value; }
        }

        /// <summary>
        /// Shares a radio group with cbDomain, so checking one unchecks the other. Only the checked
        /// side's handler does any work.
        /// </summary>
        public bool OtherScanEnable
        {
            get => chOther.Checked;
            set => chOther.Checked = value;
        }

        public bool IpScanEnabled
        {
            get { return ceIP.Checked; }
            set { ceIP.Checked = value; }
        }

        public string IpRangeFrom
        {
            get { return teIPFrom.Text; }
            set { teIPFrom.Text = value; }
        }

        public string IpRangeTo
        {
            get { return teIPTo.Text; }
            set { teIPTo.Text = value; }
        }

        public bool PortScanEnabled
        {
            get { return cePort.Checked; }
            set { cePort.Checked = value; }
        }

        /// <summary>
        /// The SpinEdit holds a decimal, and the cast drops any fraction. IsFloatValue false and
        /// MaxValue 65535 keep typed values whole and within the port range.
        /// </summary>
        public int PortRangeFrom
        {
            get { return (int)tePortFrom.Value; }
            set { tePortFrom.Value = value; }
        }

        public int PortRangeTo
        {
            get { return (int)tePortTo.Value; }
            set { tePortTo.Value = value; }
        }

        public bool ScmScanEnabled
        {
            get { return cbScmMethod.Checked; }
            set { cbScmMethod.Checked = value; }
        }

        public bool SsrpScanEnabled
        {
            get { return cbSsrpMethod.Checked; }
            set { cbSsrpMethod.Checked = value; }
        }

        public bool WmiScanEnabled
        {
            get { return cbWmiMethod.Checked; }
            set { cbWmiMethod.Checked = value; }
        }

        #endregion



        #region Methods

        /// <summary>
        /// Strips the layout down to the Include label, the Domain and Other radios, the credential
        /// fields and the IP range. Never-visibility removes items from the layout, and empty
        /// spaces 13 and 9 go too because they only padded rows that are now hidden. The hidden
        /// editors keep their values, so GetQuickScanSettings still reports them, for example
        /// IncludeSQLServer stays true from its designer default.
        /// </summary>
        public void SetAudtiControls()
        {
            lciSSASFilter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lciSSISFilter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lciSSRSFilter.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            lciCePort.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lclPortFrom.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lclPortTo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lciWmiMethod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lciScmMethod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            lciSQLServer.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            lciCeSsrpMethod.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            emptySpaceItem13.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            emptySpaceItem9.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        public void LoadQucikScanViewModel(QuickScanViewModel quickScanSettings)
        {
            ceSQLServerFilter.Checked = quickScanSettings.IncludeSQLServer;
            ceSSASFilter.Checked = quickScanSettings.IncludeSSAS;
            ceSSISFilter.Checked = quickScanSettings.IncludeSSIS;
            ceSSRSFilter.Checked = quickScanSettings.IncludeSSRS;
            // Order matters here because setting a radio fires a handler that wipes fields.
            // Checking cbDomain blanks the credential editors, so the stored values must be
            // written after it.
            if (quickScanSettings.IsDomainChecked == true)
            {
                cbDomain.Checked = true;
                chOther.Checked = false;

                // Setting SelectedItem raises cmbCredentials_SelectedValueChanged, which loads the
                // stored credential with that name. The next three lines then overwrite those
                // editors with the view model's own values. A null DomainDisplyName makes all four
                // values null.
                cmbCredentials.SelectedItem = quickScanSettings.DomainDisplyName?.DisplayName;
                teDomainName.Text = quickScanSettings.DomainDisplyName?.DNS;
                teUser.Text = quickScanSettings.DomainDisplyName?.Username;
                tePassword.Text = quickScanSettings.DomainDisplyName?.Password;
            }
            else
            {
                cbDomain.Checked = false;
                chOther.Checked = true;

                // Going through IpScanEnabled fires ceIP_CheckedChanged when the state changes.
                // That handler clears both IP texts and unchecks Port, so the IP and port values
                // below must come after it.
                IpScanEnabled = quickScanSettings.IPChecked;
                teIPFrom.Text = quickScanSettings.FromIP;
                teIPTo.Text = quickScanSettings.ToIP;
                cePort.Checked = quickScanSettings.Port;
                // This is set after cePort because cePort_CheckedChanged zeroes both spins
                // whenever Port toggles.
                tePortFrom.Value = quickScanSettings.PortFrom;
                tePortTo.Value = quickScanSettings.PortTo;
                cbWmiMethod.Checked = quickScanSettings.WMI;
                cbScmMethod.Checked = quickScanSettings.SCM;
                cbSsrpMethod.Checked = quickScanSettings.SSRP;
            }
        }

        /// <summary>
        /// Builds the result from the live editor state, not from the stored credentials, so
        /// unsaved edits are included. A credential object is created whenever any combo item is
        /// selected, including the placeholder.
        /// </summary>
        public QuickScanViewModel GetQuickScanSettings()
        {
            CredentialsViewModel displayView;
            if (cmbCredentials.SelectedItem != null)
            {
                displayView = new CredentialsViewModel(cmbCredentials.SelectedItem.ToString(),
                                                       teDomainName.Text,
                                                       teUser.Text,
                                                       tePassword.Text);
            }
            else
            {
                displayView = null;
            }

            // Every field is read whichever radio is on. In domain mode cbDomain_CheckedChanged
            // has already cleared the IP, port and method editors, so they come out empty, false
            // or 0.
            QuickScanViewModel quickScan = new QuickScanViewModel
            {
                IncludeSQLServer = ceSQLServerFilter.Checked,
                IncludeSSAS = ceSSASFilter.Checked,
                IncludeSSIS = ceSSISFilter.Checked,
                IncludeSSRS = ceSSRSFilter.Checked,
                SSRP = cbSsrpMethod.Checked,

                IsDomainChecked = cbDomain.Checked,

                IPChecked = ceIP.Checked,
                FromIP = teIPFrom.Text,
                ToIP = teIPTo.Text,
                Port = cePort.Checked,
                PortFrom = (int)tePortFrom.Value,
                PortTo = (int)tePortTo.Value,
                WMI = cbWmiMethod.Checked,
                SCM = cbScmMethod.Checked,

                DomainDisplyName = displayView
            };

            return quickScan;
        }

        public bool ValidateForm()
        {
            if (cmbCredentials.SelectedItem == null ||
                string.IsNullOrEmpty(cmbCredentials.SelectedItem.ToString()) ||
                cmbCredentials.SelectedItem.ToString().Equals(m_NewCredential))
            {
                MetroMessage.Info(this,
                                   SelsaRen.Manage.Shared.Properties.Resources.DisplayNameEmpty);
                return false;
            }
            else if (string.IsNullOrEmpty(teDomainName.Text))
            {
                MetroMessage.Info(this,
                                   SelsaRen.Manage.Shared.Properties.Resources.DNSEmpty);
                return false;
            }
            else if (!CheckIpAddress(teDomainName.Text))
            {
                MetroMessage.Info(this,
                                   SelsaRen.Manage.Shared.Properties.Resources.DnsNotInIpForm);
                return false;
            }
            else if (string.IsNullOrEmpty(teUser.Text))
            {
                MetroMessage.Info(this,
                                   SelsaRen.Manage.Shared.Properties.Resources.UserFiledEmpty);
                return false;
            }
            else if (string.IsNullOrEmpty(tePassword.Text))
            {
                MetroMessage.Info(this,
                                   SelsaRen.Manage.Shared.Properties.Resources.PasswordFieldEmpty);
                return false;
            }

            return true;
        }

        private bool CheckIpAddress(string ipString)
        {
            if (string.IsNullOrWhiteSpace(ipString))
            {
                return false;
            }

            string[] splitValues = ipString.Split('.');
            if (splitValues.Length != 4)
            {
                return false;
            }

            // An empty part, as in "1..2.3", fails because an empty string does not parse. A part
            // like "010" is accepted as 10.
            return splitValues.All(r => byte.TryParse(r, out byte tempForParsing));
        }


        #endregion



        #region Events Handler

        /// <summary>
        /// Runs on user choices and also when code sets SelectedItem or SelectedIndex. A null item,
        /// as at index -1, leaves the editors untouched.
        /// </summary>
        private void cmbCredentials_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBoxEdit item = sender as ComboBoxEdit;

            if (item.SelectedItem == null)
                return;
            string display = item.SelectedItem.ToString();

            if (display.Equals(m_NewCredential))
            {
                // Blanking the combo text lets the user type a new display name. AutoComplete is
                // off, so the typing is not completed to an existing name.
                cmbCredentials.Text = "";
                teDomainName.Text = "";
                teUser.Text = "";
                tePassword.Text = "";
            }
            else
            {

                // Takes the first entry whose display name matches exactly, so a duplicate name
                // resolves to the earliest entry. If no entry matches, the editors keep their
                // current contents.
                CredentialsViewModel view = CredentialsViewModels.Where(i => i.DisplayName.Equals(display)).FirstOrDefault();
                if (view != null)
                {
                    teDomainName.Text = view.DNS;
                    teUser.Text = view.Username;
                    tePassword.Text = view.Password;
                }

            }
        }

        /// <summary>
        /// Both branches reset the range to 0 and differ only in Enabled. Toggling Port therefore
        /// always discards any range that was entered.
        /// </summary>
        private void cePort_CheckedChanged(object sender, EventArgs e)
        {
            if (cePort.Checked == true)
            {
                tePortFrom.Enabled = true;
                tePortTo.Enabled = true;
                tePortFrom.Value = 0;
                tePortTo.Value = 0;
            }
            else
            {
                tePortFrom.Enabled = false;
                tePortTo.Enabled = false;
                tePortFrom.Value = 0;
                tePortTo.Value = 0;
            }
        }

        /// <summary>
        /// Toggling IP clears both addresses and unchecks Port. If Port was checked,
        /// cePort_CheckedChanged then zeroes and disables the port range. Port can be ticked only
        /// while IP is checked.
        /// </summary>
        private void ceIP_CheckedChanged(object sender, EventArgs e)
        {
            if (ceIP.Checked == true)
            {
                teIPFrom.Enabled = true;
                teIPFrom.Text = "";
                teIPTo.Enabled = true;
                teIPTo.Text = "";
                cePort.Enabled = true;
                cePort.Checked = false;
            }
            else
            {
                teIPFrom.Enabled = false;
                teIPFrom.Text = "";
                teIPTo.Enabled = false;
                teIPTo.Text = "";
                cePort.Enabled = false;
                cePort.Checked = false;
            }
        }

        /// <summary>
        /// Acts only on becoming checked, since unchecking happens when cbDomain is checked and
        /// that handler does the reset. The credential editors are blanked and disabled. IP and the
        /// three method boxes stay enabled but unchecked, and the range editors stay disabled until
        /// IP and Port are ticked.
        /// </summary>
        private void chOther_CheckedChanged(object sender, EventArgs e)
        {
            if (chOther.Checked == true)
            {
                btnSaveDisplay.Enabled = false;

                // The selection is cleared before the combo is disabled. The selection handler
                // ignores a null item, so the credential fields are not refilled.
                cmbCredentials.SelectedIndex = -1;
                cmbCredentials.Enabled = false;
                teDomainName.Text = "";
                teDomainName.Enabled = false;
                teUser.Text = "";
                teUser.Enabled = false;
                tePassword.Text = "";
                tePassword.Enabled = false;

                ceIP.Checked = false;
                ceIP.Enabled = true;
                teIPFrom.Enabled = false;
                teIPFrom.Text = "";
                teIPTo.Enabled = false;
                teIPTo.Text = "";
                cePort.Enabled = false;
                cePort.Checked = false;
                tePortFrom.Enabled = false;
                tePortFrom.Value = 0;
                tePortTo.Enabled = false;
                tePortTo.Value = 0;
                cbWmiMethod.Enabled = true;
                cbWmiMethod.Checked = false;
                cbScmMethod.Enabled = true;
                cbScmMethod.Checked = false;
                cbSsrpMethod.Enabled = true;
                cbSsrpMethod.Checked = false;

            }
        }

        /// <summary>
        /// The mirror of chOther_CheckedChanged. It enables blank credential editors, and it
        /// unchecks and disables every Other-mode editor with its range values zeroed.
        /// </summary>
        private void cbDomain_CheckedChanged(object sender, EventArgs e)
        {
            if (cbDomain.Checked == true)
            {
                btnSaveDisplay.Enabled = true;

                cmbCredentials.Enabled = true;
                cmbCredentials.SelectedIndex = -1;
                teDomainName.Text = "";
                teDomainName.Enabled = true;
                teUser.Text = "";
                teUser.Enabled = true;
                tePassword.Text = "";
                tePassword.Enabled = true;

                ceIP.Checked = false;
                ceIP.Enabled = false;
                teIPFrom.Enabled = false;
                teIPFrom.Text = "";
                teIPTo.Enabled = false;
                teIPTo.Text = "";
                cePort.Enabled = false;
                cePort.Checked = false;
                tePortFrom.Enabled = false;
                tePortFrom.Value = 0;
                tePortTo.Enabled = false;
                tePortTo.Value = 0;
                cbWmiMethod.Enabled = false;
                cbWmiMethod.Checked = false;
                cbScmMethod.Enabled = false;
                cbScmMethod.Checked = false;
                cbSsrpMethod.Enabled = false;
                cbSsrpMethod.Checked = false;
            }
        }

        /// <summary>
        /// Proceeds only when ValidateForm passes, so SelectedItem is non-null and not the
        /// placeholder, and the ToString calls below are sound. A stored credential with the same
        /// name is updated in place; otherwise a new one is appended.
        /// </summary>
        private void btnSaveDisplay_Click(object sender, EventArgs e)
        {
            if (ValidateForm())
            {
                string display = "";

                CredentialsViewModel view = CredentialsViewModels.Where(i => i.DisplayName.Equals(cmbCredentials.SelectedItem.ToString())).FirstOrDefault();
                if (view != null)
                {
                    view.DNS = teDomainName.Text;
                    view.Username = teUser.Text;
                    view.Password = tePassword.Text;
                    display = cmbCredentials.SelectedItem.ToString();
                }
                else
                {
                    CredentialsViewModel credentialsViewModel = new CredentialsViewModel(cmbCredentials.SelectedItem.ToString(),
                                                                  teDomainName.Text,
                                                                  teUser.Text,
                                                                  tePassword.Text);
                    CredentialsViewModels.Add(credentialsViewModel);
                    display = cmbCredentials.SelectedItem.ToString();
                }

                // Persists the whole options object, including the changed credential list.
                ManageOptions.Instance.Save();


                // The item list is rebuilt the same way as in the constructor, so a newly added
                // name appears. The name saved in display is selected again at the end, and that
                // selection loads the entry just saved back into the editors.
                var items = new List<string>();
                items.Add(m_NewCredential);
                foreach (CredentialsViewModel display2 in CredentialsViewModels)
                {
                    items.Add(display2.DisplayName);
                }

                cmbCredentials.Properties.Items.Clear();
                foreach (var item in items)
                {
                    cmbCredentials.Properties.Items.Add(item);
                }

                cmbCredentials.SelectedItem = display;
            }
        }

        #endregion
    }
}
