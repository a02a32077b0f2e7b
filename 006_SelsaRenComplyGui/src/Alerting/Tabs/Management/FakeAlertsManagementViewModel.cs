/*
 * Fills an alerts management view with three monitors built in memory: a disk space monitor, a CRD
 * size monitor and an audit event monitor. Each monitor is wrapped in an AlertViewModel. The
 * constructor creates the monitors, fills the observable list and then builds a collection view
 * grouped by AlertBaseType. The visibility properties are fixed so that the grid shows and the
 * loading indicator stays hidden.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Management
{
    public class FakeAlertsManagementViewModel : BaseAlertingModel
    {
        private AlertsCollection m_alertsCollection = new AlertsCollection();
        private ObservableCollection<AlertViewModel> m_allAlerts = new ObservableCollection<AlertViewModel>();
        public FakeAlertsManagementViewModel()
        {
            Initialize();
        }

        #region Overridden Props
        public ICollectionView AllAlertsView { get; set; }
        /// <summary>
        /// Reads index 0, so it relies on the list having been filled by Initialize in the
        /// constructor.
        /// </summary>
        public AlertViewModel CurrentAlert => m_allAlerts[0];
        /// <summary>
        /// Gives null when there is no current alert; otherwise it trims the alert's description.
        /// </summary>
        public string Description => CurrentAlert?.Description.Trim();
        /// <summary>
        /// Reflects the monitor collection, not the wrapped view-model list.
        /// </summary>
        public bool HasAlerts => m_alertsCollection.AlertsCount > 0;
        public Visibility VisibilityAlertsGrid => Visibility.Visible;
        public Visibility VisibilityAlertsManagementLoading => Visibility.Collapsed;
        #endregion
        
        private IEnumerable<AlertViewModel> BuildAllAlertModels()
        {
            IEnumerable<AlertsMonitor> alertModels = m_alertsCollection.GetAllAlerts();

            List<AlertViewModel> result =
                alertModels.Select(a => new AlertViewModel(a)).ToList();

            return result;
        }

        private void CreateFakeAlerts()
        {
            // The object initializer sets AlertType after the constructor has run.
            var diskSpaceAlert = new DiskSpaceMonitor(100, DiskSpaceUnit.GB) { AlertType = AlertType.ErrorLogProblem};
            var crdSizeAlert = new CrdSizeMonitor(100, DiskSpaceUnit.GB);
            var eventsAlert = new AuditEventMonitor();

            m_alertsCollection.AddAlert(diskSpaceAlert);
            m_alertsCollection.AddAlert(crdSizeAlert);
            m_alertsCollection.AddAlert(eventsAlert);
        }

        private void Initialize()
        {
            CreateFakeAlerts();

            UpdateAllAlertsCollection();

            // The default view is taken after the list is filled and wraps that same list
            // instance. Grouping by AlertBaseType and then sorting by base type and Name gives
            // ordered groups with alphabetical names inside each group.
            AllAlertsView = CollectionViewSource.GetDefaultView(m_allAlerts);
            AllAlertsView.GroupDescriptions.Add(new PropertyGroupDescription(_<AlertViewModel>.GetName(p => p.AlertBaseType)));
            AllAlertsView.SortDescriptions.Add(new SortDescription(_<AlertViewModel>.GetName(p => p.AlertBaseType), ListSortDirection.Ascending));
            AllAlertsView.SortDescriptions.Add(new SortDescription(_<AlertViewModel>.GetName(p => p.Name), ListSortDirection.Ascending));
        }

        private void UpdateAllAlertsCollection()
        {
            // Clearing and refilling keeps the same ObservableCollection instance, which the
            // default view depends on.
            m_allAlerts.Clear();

            foreach (AlertViewModel item in BuildAllAlertModels())
            {
                m_allAlerts.Add(item);
            }

            // The notified name is taken from AlertsManagementViewModel's AllAlertsView property.
            // On the first call, AllAlertsView is still unset, because Initialize assigns it
            // afterwards.
            OnPropertyChanged(_<AlertsManagementViewModel>.GetName(p => p.AllAlertsView));
        }
    }
}
