/*
 * Shows a checklist of compatible SQL Servers on an alert wizard page and keeps it in step with a
 * shared AlertSetupViewModel. InitializeViewModel subscribes to three view model events, then
 * loads servers on a background task. The loaded handler fills the list, pre-checking servers
 * already in AffectedServers. The saved and settings handlers copy the checked InstanceId values
 * back into the alert or into AffectedServers. Each handler re-enters itself on the UI thread
 * through Invoke when raised from another thread.
 */
#region

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

#endregion

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard
{
    public partial class AlertServerSelection : AlertWizardBaseControl
    {
        #region Fields

        /// <summary>
        /// Unset until InitializeViewModel gets past its page check; every handler and validation
        /// read it.
        /// </summary>
        private AlertSetupViewModel m_alertSetupViewModel;

        #endregion

        #region Constructors and Destructor

        public AlertServerSelection()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        public override void InitializeViewModel(AlertSetupViewModel alertSetupViewModel)
        {
            // Pages not shown for this setup skip subscription and loading, leaving the field
            // unset.
            if(!alertSetupViewModel.ShowWizardPage(SetupWizardPage.ServerSelectionPage))
            {
                return;
            }

            m_alertSetupViewModel = alertSetupViewModel;

            // Handlers are attached before loading starts so the loaded event cannot be raised
            // before anyone listens.
            m_alertSetupViewModel.CompatibleServersLoaded += AlertViewModel_CompatibleServersLoaded;
            m_alertSetupViewModel.AlertSaved += AlertViewModel_AlertSaved;
            m_alertSetupViewModel.LoadCurrentAlertSettings += AlertViewModel_LoadCurrentAlertSettings;

            // Loading runs off the UI thread, so the handlers below may be raised on a worker
            // thread.
            Task.Run(() => m_alertSetupViewModel.LoadCompatibleServer());
        }

        protected override void PerformValidating(ref bool isValid)
        {
            string validationMessage = string.Empty;

            try
            {
                // Validate server selection
                validationMessage = m_alertSetupViewModel.ValidateServerSelection(lstServers.CheckedItemsCount);
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
                validationMessage = "An error occurred during validation proces.";
            }
            finally
            {
                // A blank or whitespace message counts as valid; an exception always fails because
                // the catch sets a message.
                isValid = string.IsNullOrWhiteSpace(validationMessage);
                if(!isValid)
                {
                    MetroMessage.Warning(FindForm(), validationMessage, MessageBoxButtons.OK);
                }
            }
        }

        private void AlertViewModel_AlertSaved(AlertsMonitor alert)
        {
            if(InvokeRequired)
            {
                // Re-invokes on the UI thread and returns, so the list is only read on the thread
                // that owns it.
                Invoke(new Action<AlertsMonitor>(AlertViewModel_AlertSaved), new object[] {alert});
                return;
            }

            // Update server list
            alert.Servers.Clear();
            // Servers is replaced, not merged: with nothing checked the alert ends up with an
            // empty server list.
            foreach(CheckedListBoxItem checkedItem in lstServers.CheckedItems)
            {
                alert.Servers.Add((InstanceId) checkedItem.Value);
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch on each load; with two compatible servers of which one is
        /// in AffectedServers, one item ends up checked.
        /// </summary>
        private void AlertViewModel_CompatibleServersLoaded(Dictionary<InstanceId, string> compatibleServerList)
        {
            if(InvokeRequired)
            {
                Invoke(new Action<Dictionary<InstanceId, string>>(AlertViewModel_CompatibleServersLoaded), new object[] {compatibleServerList});
                return;
            }

            // Clear server list 
            lstServers.Items.Clear();

            // Add items
            foreach(KeyValuePair<InstanceId, string> compatibleServer in compatibleServerList)
            {
                // Add server item
                lstServers.Items.Add(new CheckedListBoxItem(compatibleServer.Key, compatibleServer.Value));

                // Set server selected if it is affected
                lstServers.Items[compatibleServer.Key].CheckState =
                    m_alertSetupViewModel.AffectedServers.Contains(compatibleServer.Key) ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        private void AlertViewModel_LoadCurrentAlertSettings()
        {
            if(InvokeRequired)
            {
                Invoke(new Action(AlertViewModel_LoadCurrentAlertSettings));
                return;
            }

            // Save affected server 
            m_alertSetupViewModel.AffectedServers.Clear();
            // AffectedServers is cleared first so unchecked servers drop out and the set mirrors
            // the current checks exactly.
            foreach(CheckedListBoxItem item in lstServers.CheckedItems)
            {
                m_alertSetupViewModel.AffectedServers.Add((InstanceId) item.Value);
            }
        }
    }

    #endregion
}
