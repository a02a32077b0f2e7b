/*
 * Code-behind for the alerts management tab that passes button clicks to an
 * AlertsManagementViewModel and shows the user feedback around them. InitializeFromModel must run
 * first: it sets the DataContext, which is where Model reads the view model from, and it
 * subscribes to the model's update-status and property-change events. Creating data alerts is
 * guarded by checks on the main view model's auditing servers, and deletion asks for confirmation.
 * A failed update shows one reusable error notification, which a later successful update clears.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Alerting.Shared;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Gui.Shared.Helpers;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Management
{
    public partial class TabAlertsManagement : UserControl
    {
        #region Private fields

        private readonly NotificationItem m_retryNotification;

        #endregion

        #region Constructor

        public TabAlertsManagement()
        {
            InitializeComponent();
            pictureBoxLoading.Image = Images.progress2;
            // Built once here and shown again on every failed update.
            m_retryNotification = new NotificationItem
            {
                Message = "Sending updated alert(s) failed. Please check connection.",
                NotificationType = NotificationType.Error
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns null before InitializeFromModel runs or when the DataContext is of another type,
        /// so the handlers rely on initialization having happened.
        /// </summary>
        public AlertsManagementViewModel Model
        {
            get
            {
                return DataContext as AlertsManagementViewModel;
            }
        }

        #endregion

        #region Methods

        public void InitializeFromModel(AlertsManagementViewModel alertsManagementModel)
        {
            // This has to come before the subscriptions, because Model reads the view model back
            // from the DataContext.
            DataContext = alertsManagementModel;

            Model.StatusOfAlertsUpdate += ModelStatusOfAlertsUpdate;
            Model.PropertyChanged += ModelOnPropertyChanged;
        }

        private void ButtonDeleteAlert_Click(object sender, RoutedEventArgs e)
        {
            var result = MetroMessage.Question("Are you sure you want to delete the selected alert(s)", System.Windows.Forms.MessageBoxButtons.YesNo);
            // Only an explicit Yes deletes, and any other answer leaves the alerts in place.
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                Model.DeleteSelectedAlerts();
            }
        }

        private void ButtonDisableAlert_Click(object sender, RoutedEventArgs e)
        {
            Model.EnableDisableSelectedAlerts(false);
        }

        private void ButtonEditAlert_Click(object sender, RoutedEventArgs e)
        {
            Model.EditCurrentAlert();
        }

        private void ButtonEnableAlert_Click(object sender, RoutedEventArgs e)
        {
            Model.EnableDisableSelectedAlerts(true);
        }

        private void ButtonNewCustomAlert_Click(object sender, RoutedEventArgs e)
        {
            Model.NewAlert(AlertType.CustomSql);
        }

        private void ButtonNewBADataAlert_Click(object sender, RoutedEventArgs e)
        {
            // Two checks run in order: at least one auditing server must exist, and at least one
            // must have IsBeingBAAudited set. Either failure shows a message and returns without
            // creating an alert.
            if (!Model.MainViewModel.AuditingServers.Any())
            {
                MetroMessage.Info("Please add auditing servers first.");
                return;
            }

            if (!Model.MainViewModel.AuditingServers.Any(s => s.IsBeingBAAudited))
            {
                MetroMessage.Info(this.GetWin32FromControl(),
                    String.Format("Detected that no servers have databases set up for before-after auditing{0}" +
                    "Please add databases to audit using before-after tab of the audited server",
                        Environment.NewLine));
                return;
            }

            Model.NewAlert(AlertType.BeforeAfterData);
        }

        private void ButtonNewDataAlert_Click(object sender, RoutedEventArgs e)
        {
            if (!Model.MainViewModel.AuditingServers.Any())
            {
                MetroMessage.Info(this.GetWin32FromControl(), "Please add auditing servers first.");
                return;
            }

            // Plain data alerts require a server with IsBeingAudited rather than IsBeingBAAudited.
            if (!Model.MainViewModel.AuditingServers.Any(s => s.IsBeingAudited))
            {
                MetroMessage.Info(this.GetWin32FromControl(), "Detected that no servers are set up for auditing. Please configure filters first.");
                return;
            }

            Model.NewAlert(AlertType.Data);
        }

        private void ButtonResetSystemAlerts_Click(object sender, RoutedEventArgs e)
        {
            Model.ResetSystemAlerts();
        }

        private void ModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == _<AlertsManagementViewModel>.GetName(p => p.AllAlertsView))
            {
                // When AllAlertsView changes and there are alerts in single-selection mode, the
                // first grid row is selected again.
                if (Model.HasAlerts && Model.SelectionType == SelectionType.Single)
                {
                    ManagementGrid.GridAlerts.SelectedIndex = 0;
                }
            }
        }

        private void ModelStatusOfAlertsUpdate(object sender, AlertsUpdateStatusEventArgs e)
        {
            // A failure shows the shared retry notification. A success clears all notifications,
            // including an earlier failure message.
            if (!e.Success)
            {
                NotifyControl.ShowNotification(m_retryNotification, 3000, false);
            }
            else
            {
                NotifyControl.ClearNotifications();
            }
        }

        #endregion
    }
}
