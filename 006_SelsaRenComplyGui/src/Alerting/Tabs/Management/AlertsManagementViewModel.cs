using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using SelsaRen.Comply.Gui.Alerting.AlertEditor;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using SelsaRen.Comply.Gui.Alerting.Shared;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.DotNet;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Management
{
    public class AlertsManagementViewModel : BaseAlertingModel
    {
        private AlertsCollection m_alertsCollection = new AlertsCollection();
        private ObservableCollection<AlertViewModel> m_allAlerts = new ObservableCollection<AlertViewModel>();
        private ObservableCollection<AlertViewModel> m_selectedAlerts = new ObservableCollection<AlertViewModel>();
        private HashSet<AlertServerViewModel> m_selectedServers = new HashSet<AlertServerViewModel>();
        private bool m_isConfigurationInitializing  = false;

        public AlertsManagementViewModel(MainViewModel mainModel)
        {
            //Adds current server
            var currentServer = mainModel.CurrentServer;
            if (currentServer != null)
            {
                // Runs before MainViewModel is assigned, so it uses the constructor argument
                // directly. With no current server, SelectedServers stays empty.
                SelectedServers.Add(new AlertServerViewModel(currentServer.ServerId, currentServer.Configuration));
            }

            // Must be set before Initialize, which subscribes to events on MainViewModel and reads
            // AllServers.
            MainViewModel = mainModel;

            Initialize();
        }

        public event EventHandler<AlertEditingEventArgs> AlertEditing;
        public event EventHandler<AlertsUpdateStatusEventArgs> StatusOfAlertsUpdate;

        /// <summary>
        /// Gets or sets the ICollectionView which is used by the tree view for data binding of the alerts
        /// </summary>
        public ICollectionView AllAlertsView
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the current alert shown in the preview when single selection
        /// </summary>
        public AlertViewModel CurrentAlert
        {
            // Index 0 is valid here because SelectionType is Single only when exactly one alert is
            // selected.
            get
            {
                if (SelectionType == SelectionType.Single)
                {
                    return m_selectedAlerts[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the description from the current alert shown in the preview. Used for Tooltip propery
        /// </summary>
        public string Description
        {
            get
            {
                if (CurrentAlert == null)
                {
                    return null;
                }
                return CurrentAlert.Description.Trim();
            }
        }

        /// <summary>
        /// Gets whether there are any alerts
        /// </summary>
        public bool HasAlerts
        {
            get
            {
                // Reads the count from the collection, not from m_allAlerts, so it does not depend
                // on the list having been refreshed.
                return m_alertsCollection.AlertsCount > 0;
            }
        }

        public bool IsConfigurationInitializing
        {
            get { return m_isConfigurationInitializing; }
            set
            {
                m_isConfigurationInitializing = value;
                // Both visibilities depend on this flag, so both are raised together; they always
                // hold opposite values.
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => VisibilityAlertsGrid));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => VisibilityAlertsManagementLoading));
            }
        }

        /// <summary>
        /// Gets whether the "Delete" button is enabled 
        /// </summary>
        public bool IsEnabled_DeleteButton
        {
            get
            {
                return SelectionType != SelectionType.None;
            }
        }

        /// <summary>
        /// Gets whether the "Disable" button is enabled 
        /// </summary>
        public bool IsEnabled_DisableButton
        {
            get
            {
                if (SelectionType == SelectionType.None)
                {
                    return false;
                }
                // The Disable button is enabled while at least one selected alert is enabled, so a
                // mixed selection enables both buttons.
                return SelectedAlerts.Any(a => a.Enabled);
            }
        }

        /// <summary>
        /// Gets whether the "Edit" button is enabled
        /// </summary>
        public bool IsEnabled_EditButton
        {
            get
            {
                return SelectionType == SelectionType.Single;
            }
        }

        /// <summary>
        /// Gets whether the "Enable" button is enabled 
        /// </summary>
        public bool IsEnabled_EnableButton
        {
            get
            {
                if (SelectionType == SelectionType.None)
                {
                    return false;
                }
                // The Enable button is enabled while at least one selected alert is disabled.
                return SelectedAlerts.Any(a => !a.Enabled);
            }
        }

        /// <summary>
        /// Gets or sets the main view model
        /// </summary>
        public MainViewModel MainViewModel { get; set; }

        /// <summary>
        /// Gets the header of the preview which contains the name of alert and/or the amount of selected alerts
        /// </summary>
        public string PreviewHeader
        {
            get
            {
                if (SelectionType == SelectionType.Single)
                {
                    return CurrentAlert.Name;
                }
                if (SelectionType == SelectionType.Multi)
                {
                    return "Multiple alerts";
                }
                return "No alerts selected";
            }
        }

        /// <summary>
        /// Gets the subheader of the preview which contains whether the type of the alert (when single selection) or
        /// the amount of selected alerts
        /// </summary>
        public string PreviewSubHeader
        {
            get
            {
                if (SelectionType == SelectionType.Single)
                {
                    // Add " alert" to keep it consistent with the display title of the alert editor
                    return CurrentAlert.AlertBaseType + " alert";
                }
                if (SelectionType == SelectionType.Multi)
                {
                    // For example, three selected alerts give "3 alerts selected".
                    return string.Format("{0} alerts selected", SelectedAlerts.Count());
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the selected alerts
        /// </summary>
        public ObservableCollection<AlertViewModel> SelectedAlerts
        {
            get { return m_selectedAlerts; }
            set
            {
                // The incoming sequence is copied into a new collection, so later changes to the
                // caller's list are not seen here. Every property derived from the selection is
                // then raised so bindings re-read them.
                m_selectedAlerts = new ObservableCollection<AlertViewModel>(value);
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.SelectedAlerts));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.CurrentAlert));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.SelectionType));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.VisibilityNoSelectionPreview));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.VisibilitySinglePreview));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.VisibilityMultiPreview));

                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.IsEnabled_EditButton));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.IsEnabled_EnableButton));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.IsEnabled_DisableButton));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.IsEnabled_DeleteButton));

                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.PreviewHeader));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.PreviewSubHeader));
                OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.Description));
            }
        }

        public HashSet<AlertServerViewModel> SelectedServers
        {
            get { return m_selectedServers; }
            set
            {
                m_selectedServers = value;
            }
        }

        /// <summary>
        /// Gets the selection type of the alerts tree view
        /// </summary>
        public SelectionType SelectionType
        {
            get
            {
                if (!SelectedAlerts.Any())
                {
                    return SelectionType.None;
                }

                if (SelectedAlerts.Count() > 1)
                {
                    return SelectionType.Multi;
                }

                if (SelectedAlerts.Count() == 1)
                {
                    return SelectionType.Single;
                }

                // Cannot be reached, since a count is never negative and the checks above cover
                // zero, one and more than one.
                throw new InvalidOperationException("Selected alerts are in invalid state");
            }
        }

        public SystemSettings SystemSettings
        {
            get
            {
                return MainViewModel.SystemSettingsModel.SystemSettings;
            }

        }

        /// <summary>
        /// Gets whether the alerts grid is visible
        /// </summary>
        public Visibility VisibilityAlertsGrid
        {
            get
            {

                if (IsConfigurationInitializing)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility VisibilityAlertsManagementLoading
        {
            get
            {

                if (IsConfigurationInitializing)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets whether the multi preview is visible
        /// </summary>
        public Visibility VisibilityMultiPreview
        {
            get
            {                
                if (SelectionType == SelectionType.Multi)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets whether the no selection preview is visible
        /// </summary>
        public Visibility VisibilityNoSelectionPreview
        {
            get
            {
                if (SelectionType == SelectionType.None)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets whether the single preview is visible
        /// </summary>
        public Visibility VisibilitySinglePreview
        {
            get
            {
                if (SelectionType == SelectionType.Single)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Delete all selected alerts
        /// </summary>
        public void DeleteSelectedAlerts()
        {
            if (SelectionType == SelectionType.None)
            {
                return;
            }

            // Deferred projection, enumerated when RemoveAlerts consumes it.
            var alertsMonitors = SelectedAlerts.Select(a => a.Alert);

            // Returns the ids of the servers whose alert sets changed; only those are sent an
            // update.
            var serversToUpdate = m_alertsCollection.RemoveAlerts(alertsMonitors);

            UpdateModels(serversToUpdate);
        }

        /// <summary>
        /// Edits the current alert
        /// </summary>
        public void EditCurrentAlert()
        {
            if (CurrentAlert == null)
            {
                return;
            }
            EditAlert(CurrentAlert);
        }

        /// <summary>
        /// Enables/Disables all selected alerts
        /// </summary>
        /// <param name="shouldEnable">whether the selected alerts should be enabled</param>
        public void EnableDisableSelectedAlerts(bool shouldEnable)
        {
            if (SelectionType == SelectionType.None)
            {
                return;
            }

            var alertsMonitors = SelectedAlerts.Select(a => a.Alert);
            // As with delete, only the servers that are affected are updated.
            var serversToUpdate = m_alertsCollection.EnableDisableAlerts(alertsMonitors, shouldEnable);

            UpdateModels(serversToUpdate);
        }

        /// <summary>
        /// Creates a new alert
        /// </summary>
        public void NewAlert(AlertType alertType)
        {
            var alertEditor = new AlertEditorViewModel(alertType, MainViewModel);
            OnAlertEditing(alertEditor);
        }

        /// <summary>
        /// Removes the specified audit/comply server from all alerts
        /// </summary>
        /// <param name="serverId">the server to remove</param>
        public void RemoveServer(InstanceId serverId)
        {
            var serversToUpdate = m_alertsCollection.RemoveServerFromAlerts(serverId);
            UpdateModels(serversToUpdate);
        }

        /// <summary>
        /// Resets the system alerts on all servers (and updates the UI afterwards)
        /// </summary>
        public void ResetSystemAlerts()
        {
            // All known servers are passed, so system alerts are reset on every server and not
            // only on those that currently have alerts.
            var allServerIds = MainViewModel.AllServers.Select(s => s.ServerId);
            var serversToUpdate = m_alertsCollection.ResetSystemAlerts(allServerIds);
            UpdateModels(serversToUpdate);
        }

        /// <summary>
        /// Updates the alert
        /// </summary>
        /// <param name="alertViewModel">the updated alert</param>
        public void UpdateAlert(AlertViewModel alertViewModel)
        {
            var serversToUpdate = m_alertsCollection.UpdateAlert(alertViewModel.Alert);
            UpdateModels( serversToUpdate);
        }

        /// <summary>
        /// Sends the alert configurations to all servers (updates the alert configs on the servers and reloads them). Will also update the local configurations. Updates the UI afterwards.
        /// </summary>
        /// <param name="serversToUpdate">the servers to send the updated configuration to</param>
        public async void UpdateModels(IEnumerable<InstanceId> serversToUpdate)
        {
            bool success = true;
            List<string> errorMessages = new List<string>();

            // The local list is rebuilt before anything is sent, so the tree shows the change even
            // while the servers are still being updated or if sending fails.
            UpdateAllAlertsCollection();
            
            // Stops at the first server that fails, so servers later in AllServers are not sent
            // the new configuration.
            success = await UpdateAlertsInAllServerModels(serversToUpdate);
            if (!success)
            {
                success = false;
                errorMessages.Add("Could not update alerts on all servers.");
                // Awaited before the status event is raised, so listeners receive the failure only
                // after this call has completed.
                await MainViewModel.GetConfiguration();
            }            

            // Raised for success too, with an empty message list.
            OnAlertsUpdateStatus(success, errorMessages);
        }

        private void AuditingServers_RemovedItem(object sender, ObjectActionEventArgs<AuditingManageContainerViewModel> e)
        {
            RemoveServer(e.CurrentObject.ServerId);
        }

        private IEnumerable<AlertViewModel> BuildAllAlertModels()
        {
            var alerts = m_alertsCollection.GetAllAlerts();

            return alerts.Select(a => new AlertViewModel(a)).ToList();
        }

        private void EditAlert(AlertViewModel currentAlert)
        {
            // The editor works on a clone, so edits do not change the alert shown in the tree
            // unless they are applied through UpdateAlert.
            var newViewModel = (AlertViewModel)currentAlert.Clone();
            var alertEditor = new AlertEditorViewModel(newViewModel, MainViewModel);

            OnAlertEditing(alertEditor);
        }

        private void Initialize()
        {
            // Keeps alerts in step with the server list: a server removed there is also removed
            // from every alert.
            MainViewModel.AuditingServers.RemovingItem += AuditingServers_RemovedItem;

            UpdateAllAlertsCollection();

            // The default view is bound to this collection instance. Refreshes must therefore
            // Clear and Add on m_allAlerts and not replace it, or the view would keep pointing at
            // the old collection.
            AllAlertsView = CollectionViewSource.GetDefaultView(m_allAlerts);

            // Groups the tree by alert base type.
            AllAlertsView.GroupDescriptions.Add(new PropertyGroupDescription(_<AlertViewModel>.GetName(p => p.AlertBaseType)));

            // Sorting by base type first keeps the groups in order; sorting by name then orders
            // the alerts inside each group.
            AllAlertsView.SortDescriptions.Add(new SortDescription(_<AlertViewModel>.GetName(p => p.AlertBaseType), ListSortDirection.Ascending));
            AllAlertsView.SortDescriptions.Add(new SortDescription(_<AlertViewModel>.GetName(p => p.Name), ListSortDirection.Ascending));
            // Subscribed after the view is set up so that an update always finds AllAlertsView
            // ready.
            MainViewModel.ConfigurationsUpdated += MainViewModelOnConfigurationsUpdated;
            
            // With no servers yet, the grid stays hidden and the loading indicator is shown until
            // ConfigurationsUpdated arrives.
            if (!MainViewModel.AllServers.Any())
            {
                IsConfigurationInitializing = true;
            }
        }

        private void MainViewModelOnConfigurationsUpdated(object sender, ConfigurationsUpdatedEventArgs configurationsUpdatedEventArgs)
        {
            UpdateFromConfigurations(configurationsUpdatedEventArgs.Configurations);
        }

        private void OnAlertEditing(AlertEditorViewModel editorViewModel)
        {
            if (AlertEditing != null)
            {
                AlertEditing(this, new AlertEditingEventArgs(editorViewModel));
            }
        }

        private void OnAlertsUpdateStatus(bool success, IEnumerable<string> errorMessages)
        {
            if (StatusOfAlertsUpdate != null)
            {
                StatusOfAlertsUpdate(this, new AlertsUpdateStatusEventArgs(success, errorMessages));
            }
        }

        /// <summary>
        /// Send updated configuration to the server
        /// </summary>
        /// <param name="server">the server to send the configuration to</param>
        private async Task<bool> TryToUpdateConfiguration(ManageContainerViewModel server)
        {            
            //Sends the configuration and waits for a result.
            ReplyMessage<CommUpdateConfigurationMessage> result = await Task.Factory.StartNew(() => CommunicationModel.SendMessage(new CommUpdateConfigurationMessage
                                                                                            {
                                                                                                Configuration = server.Configuration,
                                                                                                InstanceId = server.ServerId,
                                                                                                Username = string.Concat(Environment.UserDomainName, @"\", Environment.UserName)
                                                                                            }));
            // A failed reply is logged and reported as false instead of being thrown, so the
            // caller can decide what to do next.
            if (!result.Success)
            {
                LogHelper.Warn("Failed to save configuration on server. Error: {0}", result.FailureReason);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates all server models (in the AllServers collection) by replacing their AlertingConfiguration with the AlertsCollection. If specified, will also send the configurations to the servers
        /// </summary>
        /// <param name="serversToUpdate">the servers to update</param>
        /// <param name="sendUpdate">whether the configuration should be sent to the servers</param>
        private async Task<bool> UpdateAlertsInAllServerModels(IEnumerable<InstanceId> serversToUpdate, bool sendUpdate = true)
        {
            // Materialized once so the Contains check for each server does not re-enumerate the
            // caller's sequence.
            var serversToUpdateList = serversToUpdate.ToList();
            foreach (var server in MainViewModel.AllServers)
            {
                // Only servers named in serversToUpdate are touched; other servers in AllServers
                // keep their current alerts.
                if (serversToUpdateList.Contains(server.ServerId))
                {
                    var oldAlertConfiguration = server.Configuration.AlertingConfiguration;
                    // Each server receives only the alerts that the collection holds for its own
                    // id.
                    var alertsList = m_alertsCollection.GetAlertsForServer(server.ServerId).ToList();
                    server.Configuration.AlertingConfiguration.Alerts = alertsList;

                    if (sendUpdate)
                    {
                        var success = await TryToUpdateConfiguration(server);
                        if (!success)
                        {
                            server.Configuration.AlertingConfiguration = oldAlertConfiguration;
                            // Returns immediately, so no further servers are processed after a
                            // failure.
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        private void UpdateAllAlertsCollection()
        {
            // Cleared and refilled in place, so the bound view keeps working; see the note in
            // Initialize.
            m_allAlerts.Clear();
            foreach (var alert in BuildAllAlertModels())
            {
                m_allAlerts.Add(alert);
            }

            // Raised so the tree re-reads the view after the refill.
            OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.AllAlertsView));
        }

        /// <summary>
        /// Updates the alerts collection with all alerts from all configurations. Also updates the alert models in the server model
        /// </summary>
        /// <param name="configurations"></param>
        private void UpdateFromConfigurations(IEnumerable<ConfigurationInfo> configurations)
        {
            var serversToUpdate = m_alertsCollection.LoadAlertsFromConfigs(configurations).ToList();

            UpdateAllAlertsCollection();
            // sendUpdate is false because these alerts were just loaded from the configurations,
            // so only the local server models are changed. With sendUpdate false the method never
            // awaits, so it completes synchronously even though the returned task is not awaited.
            UpdateAlertsInAllServerModels(serversToUpdate, false);
            // Clears the loading state that Initialize sets when no servers were known, once the
            // first configurations have been loaded.
            IsConfigurationInitializing = false;

        }
    }
}
