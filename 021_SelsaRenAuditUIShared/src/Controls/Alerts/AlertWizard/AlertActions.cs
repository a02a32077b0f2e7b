/*
 * Lets the user choose what an alert does: write to the Windows Event Log and/or e-mail the report
 * to recipient profiles picked in a checked list. InitializeViewModel must run first; it creates
 * the e-mail view models, subscribes to their events, starts background loading of the e-mail
 * account and profiles, and copies the stored flags into the checkboxes. Each list item's value is
 * a Variable whose Value is a profile Id as a GUID string, and check changes keep the alert
 * setup's EmailRecipientListForSending in step. When settings are collected the page writes its
 * choices back, and on save it either strips the e-mail flag or hands the sending list to the
 * report options.
 */
using SelsaRen.Audit.Crd.Api.Helpers;
using SelsaRen.Audit.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using SelsaRen.Audit.UI.Shared.Forms;
using SelsaRen.Audit.UI.Shared.Controls.Options;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.UI.Shared.Data.AR;
using SelsaRen.Audit.UI.Shared.Features.Alerts;
using SelsaRen.Common.Logging;
using System.Text.RegularExpressions;
using SelsaRen.Audit.Shared.Email;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Audit.UI.Shared.Features.Reports;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    public partial class AlertActions : AlertWizardBaseControl
    {
        #region Fields

        /// <summary>
        /// Shared alert state; handlers read and write its sending list and flags.
        /// </summary>
        AlertSetupViewModel m_alertSetupViewModel;
        EmailConfigurationViewModel m_emailConfigurationViewModel;
        EmailRecipientsProfilesViewModel m_emailRecipientsProfilesViewModel;
        /// <summary>
        /// Shows a loading indicator over this control while background loads run.
        /// </summary>
        IntegratedWait m_wait;

        #endregion
        
        #region Constructors

        /// <summary>
        /// Fields stay null until InitializeViewModel runs, so that call must come before any
        /// handler that uses the view models.
        /// </summary>
        public AlertActions()
        {
            InitializeComponent();
        }

        #endregion

        #region Public

        /// <summary>
        /// Reloads profiles and redraws the list; after marshalling to the UI thread it pushes the
        /// work onto a task, since the UI steps inside invoke back themselves.
        /// </summary>
        public void EmailRecipientsProfilesViewModel_Refreshed()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(EmailRecipientsProfilesViewModel_Refreshed));
                return;
            }

            Task.Run(() =>
            {
                m_wait.ShowWait(() =>
                {
                    LoadEmailRecipientList();
                    this.RefreshEmailRecipientList();
                }, GuiStrings.Loading, GuiStrings.PleaseWait);
            });
        }

        /// <summary>
        /// Handlers are subscribed before LoadAlertActions starts the background loads, so they are
        /// in place for any events those loads raise.
        /// </summary>
        public override void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
        {
            this.m_alertSetupViewModel = alertSetupViewModel;
            this.m_emailConfigurationViewModel = new EmailConfigurationViewModel();
            this.m_emailRecipientsProfilesViewModel = new EmailRecipientsProfilesViewModel();
            this.m_wait = new IntegratedWait(this);

            this.m_alertSetupViewModel.LoadCurrentAlertSettings += new Action(AlertSetupViewModel_LoadCurrentAlertSettings);
            this.m_emailConfigurationViewModel.EmailConfigurationLoaded += new Action(EmailConfigurationViewModel_EmailConfigurationLoaded);
            this.m_alertSetupViewModel.AlertSaved += new Action<global::SelsaRen.Audit.Shared.Alerts.AlertsMonitor>(AlertSetupViewModel_AlertSaved);
            this.m_emailRecipientsProfilesViewModel.ProfilesLoaded += new Action(EmailRecipientsProfilesViewModel_ProfilesLoaded);

            this.LoadAlertActions();
            this.InitializeControls();
        }

        /// <summary>
        /// Seeds the sending list from the alert's stored recipient list, then rebuilds the items
        /// so stored profiles show as checked.
        /// </summary>
        private void EmailRecipientsProfilesViewModel_ProfilesLoaded()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(EmailRecipientsProfilesViewModel_ProfilesLoaded));
                return;
            }

            // With no stored list nothing is seeded; the e-mail checkbox handler fills the list on
            // demand instead.
            if (m_alertSetupViewModel.EmailRecipientList == null)
            {
                return;
            }

            m_alertSetupViewModel.EmailRecipientListForSending = m_alertSetupViewModel.EmailRecipientList;
            RefreshEmailRecipientList();
        }

        protected override void InitializeControls()
        {
            this.chkSendByEmail.Checked = this.m_alertSetupViewModel.UseEmailSending;
            this.chkWriteToEventLog.Checked = this.m_alertSetupViewModel.WriteReportToEventLog;
        }

        /// <summary>
        /// Runs on save and makes the alert's e-mail option agree with the checkbox.
        /// </summary>
        private void AlertSetupViewModel_AlertSaved(global::SelsaRen.Audit.Shared.Alerts.AlertsMonitor alert)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<global::SelsaRen.Audit.Shared.Alerts.AlertsMonitor>(AlertSetupViewModel_AlertSaved), new object[] { alert });
                return;
            }

            if (!this.m_alertSetupViewModel.UseEmailSending)
            {
                m_alertSetupViewModel.EmailRecipientListForSending.Clear();
                // If alert has email options and there is no mail to be sent then remove particular option
                if (alert.ReportOptions.NotificationOptions.HasFlag(global::SelsaRen.Audit.Shared.Alerts.InformMe.ByEmail))
                {
                    // AND with the complement clears only the ByEmail bit; any other notification
                    // flags stay set.
                    alert.ReportOptions.NotificationOptions &= ~global::SelsaRen.Audit.Shared.Alerts.InformMe.ByEmail;
                }
            }
            else
            {
                // E-mail stays on, so the current selection is copied into the report options.
                alert.ReportOptions.CreateEmailRecipientListForSending(this.m_alertSetupViewModel.EmailRecipientListForSending);
            }
        }

        private void EmailConfigurationViewModel_EmailConfigurationLoaded()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(EmailConfigurationViewModel_EmailConfigurationLoaded));
                return;
            }

            // A null or empty sender address leaves the existing prompt text on the link.
            this.hlcEmailAccount.Text = string.IsNullOrEmpty(m_emailConfigurationViewModel.EmailFrom) ? this.hlcEmailAccount.Text : m_emailConfigurationViewModel.EmailFrom;
        }

        /// <summary>
        /// Pulls checkbox state into the view model; SendViaEmail also rebuilds the sending list as
        /// a side effect.
        /// </summary>
        private void AlertSetupViewModel_LoadCurrentAlertSettings()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(AlertSetupViewModel_LoadCurrentAlertSettings));
                return;
            }

            this.m_alertSetupViewModel.WriteReportToEventLog = this.chkWriteToEventLog.Checked;
            this.m_alertSetupViewModel.UseEmailSending = this.SendViaEmail();
        }

        #endregion

        #region Events

        private void btnEmailRecipientList_Click(object sender, EventArgs e)
        {
            ShowSelectedOption(global::SelsaRen.Audit.UI.Shared.Controls.Options.Options.OptionPage.EmailRecipientList);
        }

        /// <summary>
        /// Runs before the new value is committed, so the options group is shown or hidden to match
        /// the value being set.
        /// </summary>
        private void chkSendByEmail_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            ShowEmailOptions((bool)e.NewValue);

            // The list is filled lazily the first time e-mail is turned on for an alert with no
            // stored recipient list, using the profiles loaded by LoadAlertActions.
            if (m_alertSetupViewModel.EmailRecipientList == null && (bool)e.NewValue)
            {
                Task.Run(() =>
               {
                   m_wait.ShowWait(() =>
                   {
                       this.InitializeVariables();
                       this.IncludeEmailRecipientListForSending();
                   }, GuiStrings.Loading, GuiStrings.PleaseWait);

               });
            }
        }

        /// <summary>
        /// Configuration is reloaded after the options call returns, so the account link can pick
        /// up a changed sender address.
        /// </summary>
        private void hlcEmailAccount_Click(object sender, EventArgs e)
        {
            ShowSelectedOption(global::SelsaRen.Audit.UI.Shared.Controls.Options.Options.OptionPage.EmailConfiguration);
            this.LoadEmailConfiguration();
        }

        #endregion

        #region Private

        /// <summary>
        /// Sets each item's check state from whether its profile Id is present in the sending list.
        /// </summary>
        private void IncludeEmailRecipientListForSending()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(IncludeEmailRecipientListForSending));
                return;
            }

            if (m_alertSetupViewModel.EmailRecipientListForSending == null)
            {
                return;
            }
          
            // ToList takes a snapshot before check states change; each item is then addressed by
            // its Variable value, and Guid.Parse throws if a Value is not a GUID.
            foreach (var profile in this.lstEmailRecipientsProfiles.Items.OfType<CheckedListBoxItem>().Select(p => p.Value as Variable).ToList())
            {
                this.lstEmailRecipientsProfiles.Items[profile].CheckState = m_alertSetupViewModel.EmailRecipientListForSending.Exists(p => p.Id.Equals(Guid.Parse(profile.Value))) ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Turns the loaded profiles into Variable-to-text pairs and puts them into the list.
        /// </summary>
        private void InitializeVariables()
        {
            var variables = m_alertSetupViewModel.GetEmailRecipientsProfilesVariables(m_emailRecipientsProfilesViewModel.EmailRecipientList);
            this.SetVariables(variables);
        }

        /// <summary>
        /// Not awaited, so InitializeViewModel returns while the account and profiles are still
        /// loading, one after the other.
        /// </summary>
        private void LoadAlertActions()
        {
            Task.Run(() =>
            {
                this.LoadEmailConfiguration();
                this.LoadEmailRecipientList();
            });
        }

        private void LoadEmailConfiguration()
        {
            m_emailConfigurationViewModel.LoadConfigurationSettings();
        }

        private void LoadEmailRecipientList()
        {
            m_emailRecipientsProfilesViewModel.LoadRecipientProfiles();
        }

        private void lstEmailRecipientsProfiles_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            var selectedVariable = (this.lstEmailRecipientsProfiles.Items[e.Index] as CheckedListBoxItem).Value as Variable;
            var profile = m_emailRecipientsProfilesViewModel.EmailRecipientList.Find(p => p.Id.Equals(Guid.Parse(selectedVariable.Value)));
            // Any entry with the same profile Id is removed before the profile is added again, so
            // one check toggle never leaves the same Id in the sending list twice. The profile is
            // added only when the item was checked; the list is rebuilt from the
            // checked items in SendViaEmail.
            m_alertSetupViewModel.EmailRecipientListForSending.RemoveAll(p => p.Id.Equals(Guid.Parse(selectedVariable.Value)));
            if (e.State == CheckState.Checked)
                m_alertSetupViewModel.EmailRecipientListForSending.Add(profile);
            // Reorders the items so the checked profiles move to the top.
            SortVariables();
        }

        private void lstEmailRecipientsProfiles_MouseMove(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the pointer is over no item, which hides the tooltip.
            int index = lstEmailRecipientsProfiles.IndexFromPoint(e.Location);

            if (index == -1)
            {
                infoToolTip.HideHint();
                return;
            }

            ShowInfoToolTip(index);
        }

        /// <summary>
        /// Pads every digit run to ten characters so numbers sort by value: "Profile 2" becomes
        /// "Profile 0000000002" and sorts before "Profile 0000000010" from "Profile 10". Runs
        /// longer than ten digits stay unchanged.
        /// </summary>
        private string MixedValueComparer(string value)
        {
            return Regex.Replace(value, @"[0-9]+", match => match.Value.PadLeft(10, '0'));
        }

        /// <summary>
        /// Subscribed in ShowSelectedOption, so edits made on the options recipient page reload
        /// this list.
        /// </summary>
        private void Options_EmailRecipientListUpdated()
        {
            Task.Run(() =>
            {
                m_wait.ShowWait(() =>
                {
                    LoadEmailRecipientList();
                    this.RefreshEmailRecipientList();
                }, GuiStrings.Loading, GuiStrings.PleaseWait);
            });
        }

        /// <summary>
        /// Builds one merged recipient from all checked profiles and refills the sending list with
        /// exactly those profiles. With profiles A (To "ta") and B (To "tb") checked, Name becomes
        /// "A, B, " and the To text "ta; tb; " goes to RebuildSendEmailRecipientList.
        /// </summary>
        private EmailRecipient RebuildEmailRecipientListForSending()
        {
            string name = string.Empty;
            string sendTo = string.Empty;
            string sendCc = string.Empty;
            string sendBcc = string.Empty;
            // Cleared first so no earlier entry survives next to the checked items.
            m_alertSetupViewModel.EmailRecipientListForSending.Clear();

            EmailRecipient emailRecipient = new EmailRecipient();

            foreach (Variable profile in this.lstEmailRecipientsProfiles.Items.GetCheckedValues().Cast<Variable>().ToList())
            {
                var emailRecipientsProfile = m_emailRecipientsProfilesViewModel.EmailRecipientList.Find(p => p.Id.Equals(Guid.Parse(profile.Value)));
                name += string.Format("{0}, ", emailRecipientsProfile.Name);
                sendTo += string.Format("{0}; ", emailRecipientsProfile.SendTo);
                sendCc += string.Format("{0}; ", emailRecipientsProfile.SendCc);
                sendBcc += string.Format("{0}; ", emailRecipientsProfile.SendBcc);
                m_alertSetupViewModel.EmailRecipientListForSending.Add(emailRecipientsProfile);
            }

            emailRecipient.Name = name;
            emailRecipient.SendTo = m_alertSetupViewModel.RebuildSendEmailRecipientList(sendTo);
            emailRecipient.SendCc = m_alertSetupViewModel.RebuildSendEmailRecipientList(sendCc);
            emailRecipient.SendBcc = m_alertSetupViewModel.RebuildSendEmailRecipientList(sendBcc);
            
            return emailRecipient;
        }

        /// <summary>
        /// Order matters: SetVariables clears the items, so check states are applied after the
        /// items are rebuilt.
        /// </summary>
        private void RefreshEmailRecipientList()
        {
            this.InitializeVariables();
            this.IncludeEmailRecipientListForSending();
        }

        /// <summary>
        /// Returns false, without rebuilding, while the e-mail config is new, the box is unchecked
        /// or nothing is selected. An exception from the rebuild is logged and also counts as not
        /// sending.
        /// </summary>
        private bool SendViaEmail()
        {
            if (this.m_emailConfigurationViewModel.IsNewEmailConfig || !this.chkSendByEmail.Checked || 
                (this.m_alertSetupViewModel.EmailRecipientListForSending.Count == 0))
            {
                return false;
            }
            try
            {
                this.m_alertSetupViewModel.CreateSendEmailRecipientList(RebuildEmailRecipientListForSending());
                return true;
                
            }
            catch (Exception ex)
            {
                Logger.Info("There was an error while creating a sending list of email recipient profiles.");
                Logger.Exception(ex);
                return false;
            }
            
        }

        /// <summary>
        /// An empty dictionary leaves the current items alone; the check comes before Invoke, so it
        /// runs on the calling thread. Each key becomes an item value and each string its
        /// description, which SortVariables sorts on.
        /// </summary>
        private void SetVariables(Dictionary<Variable, string> variables)
        {
            if (variables.Count() == 0)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                this.Invoke(new Action<Dictionary<Variable, string>>(SetVariables), new object[] { variables });
                return;
            }

            this.lstEmailRecipientsProfiles.Items.Clear();

            foreach (KeyValuePair<Variable, string> variable in variables)
            {
                this.lstEmailRecipientsProfiles.Items.Add(new CheckedListBoxItem(variable.Key, variable.Value));
            }
        }

        private void ShowEmailOptions(bool visible)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(ShowEmailOptions), new object[] { visible });
                return;
            }

            // The designer starts this group hidden, so it appears only after e-mail sending is
            // turned on.
            this.lcgEmailOptions.Visibility = visible == true ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Builds a SuperTip from the hovered Variable's title, image and tooltip text and shows it
        /// at the cursor; MouseMove calls it on every move over an item.
        /// </summary>
        private void ShowInfoToolTip(int itemIndex)
        {
            var selectedVariable = (this.lstEmailRecipientsProfiles.Items[itemIndex] as CheckedListBoxItem).Value as Variable;
            var superToolTipArgs = new SuperToolTipSetupArgs();
            superToolTipArgs.Title.Text = selectedVariable.Title;
            superToolTipArgs.Title.Image = selectedVariable.Image;
            superToolTipArgs.Contents.LeftIndent = 2;
            superToolTipArgs.Contents.Text = selectedVariable.Tooltip;
            var args = new ToolTipControllerShowEventArgs();
            args.ToolTipType = ToolTipType.SuperTip;
            args.SuperTip.Setup(superToolTipArgs);
            infoToolTip.ShowHint(args, Cursor.Position);
        }

        /// <summary>
        /// The form is disposed once the call returns; the subscription lets recipient-list edits
        /// made there refresh this page.
        /// </summary>
        private void ShowSelectedOption(global::SelsaRen.Audit.UI.Shared.Controls.Options.Options.OptionPage selectedOption)
        {
            using (OptionsForm optionsForm = new OptionsForm())
            {
                optionsForm.Options.EmailRecipientListUpdated += new Action(Options_EmailRecipientListUpdated);
                optionsForm.ShowSelectedOption(this.FindForm(), selectedOption);
            }
        }

        private void SortVariables()
        {
            // Descending on the bool puts checked items (true) first, then natural order by
            // description; ToArray snapshots the items before Clear.
            var sortedVariables = this.lstEmailRecipientsProfiles.Items.OrderByDescending(p => p.CheckState == CheckState.Checked).ThenBy(p => MixedValueComparer(p.Description)).ToArray();
            this.lstEmailRecipientsProfiles.Items.Clear();
            this.lstEmailRecipientsProfiles.Items.AddRange(sortedVariables);
        }

        #endregion
    }
}
