/*
 * Backs the alert reports tab. It requests one page of reports for the selected servers and fills
 * a lock-protected observable collection, which WPF shows through a sorted, grouped view. Pager,
 * selection and panel-visibility properties are derived from that state. Fetches start from
 * PagerIndex changes, explicit calls or incoming CommAlertsReceived messages, and a version
 * counter lets only the newest response replace the list. A private PropertyChanged handler passes
 * changes of PagerIndex, PagerTotalReports and IsFetchingFromDatabase on to the properties derived
 * from them, so those setters raise only their own name.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Alerting.Models.Base;
using SelsaRen.Comply.Gui.Alerting.Shared;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Messages;

using System.Windows.Data;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Reports
{
    public class AlertReportsViewModel: BaseAlertingModel
    {
        private readonly ObservableCollection<AlertReportViewModel> m_alertReports = new ObservableCollection<AlertReportViewModel>();
        /// <summary>
        /// Static, so every instance shares one lock. It is registered with WPF in Initialize, and
        /// each change to m_alertReports here happens while holding it.
        /// </summary>
        private static readonly object collectionLocker = new object();
        private bool m_isFetchingFromDatabase;
        /// <summary>
        /// Incremented by each fetch; a response is applied only if no later fetch has started
        /// since.
        /// </summary>
        private int m_fetchVersion;
        /// <summary>
        /// Pages are 1-based, and the value is passed unchanged as the request's page index.
        /// </summary>
        private int m_pagerIndex = 1;
        private readonly int m_pagerSize = 100;
        private int m_pagerTotalReports;
        private ObservableCollection<AlertReportViewModel> m_selectedReports = new ObservableCollection<AlertReportViewModel>();
        private HashSet<AlertServerViewModel> m_selectedServers = new HashSet<AlertServerViewModel>();

        public AlertReportsViewModel(MainViewModel mainModel)
        {
            var currentServer = mainModel.CurrentServer;

            if (currentServer != null)
            {
                // Seeds the server filter with the current server, so fetches are limited to its
                // instance; with no current server the filter set starts empty.
                SelectedServers.Add(new AlertServerViewModel(currentServer.ServerId, currentServer.Configuration));
            }

            Initialize();
        }

        #region Properties

        public ICollectionView AlertReportsView { get; set; }

        public AlertReportViewModel CurrentReport
        {
            get
            {
                // Holds a report only while exactly one is selected and is null otherwise.
                // PreviewHeader and PreviewSubHeader avoid the null by checking SelectionType
                // first.
                return SelectionType == SelectionType.Single ? m_selectedReports[0] : null;
            }
        }

        public bool HasReports
        {
            get
            {
                bool hasLocked = false;

                try
                {
                    // Takes the same lock as the writers, so the check does not race with Clear or
                    // Add on another thread. Monitor is reentrant, so this also works when called
                    // from the CollectionChanged handler, which runs inside those locked writes.
                    System.Threading.Monitor.Enter(collectionLocker, ref hasLocked);

                    return m_alertReports.Any();
                }
                finally
                {
                    if (hasLocked)
                    {
                        System.Threading.Monitor.Exit(collectionLocker);
                    }
                }
            }
        }

        public bool IsEnabledPagerFirstButton { get { return PagerIndex != 1; } }

        /// <summary>
        /// With zero reports PagerTotalPages is 0, so at PagerIndex 1 this is true while the other
        /// three are false.
        /// </summary>
        public bool IsEnabledPagerLastButton { get { return PagerIndex != PagerTotalPages; } }

        public bool IsEnabledPagerNextButton { get { return PagerIndex < PagerTotalPages; } }

        public bool IsEnabledPagerPreviousButton { get { return PagerIndex > 1; } }

        public bool IsFetchingFromDatabase
        {
            get
            {
                return m_isFetchingFromDatabase;
            }
            set
            {
                m_isFetchingFromDatabase = value;

                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsFetchingFromDatabase));
            }
        }

        public int PagerIndex
        {
            get
            {
                return m_pagerIndex;
            }
            set
            {
                // Out-of-range values are ignored silently. With zero total pages every value is
                // rejected, since even 1 is greater than 0.
                if (value > PagerTotalPages || value < 1)
                {
                    return;
                }

                if (m_pagerIndex != value)
                {
                    m_pagerIndex = value;

                    // Raised before fetching so the private handler refreshes the four pager
                    // button states; then the new page is requested.
                    OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.PagerIndex));

                    GetAlertReportsFromDatabase();
                }
            }
        }

        public int PagerSize { get { return m_pagerSize; } }

        public int PagerTotalPages
        {
            get
            {
                // Ceiling division: 250 reports at 100 per page gives 2 with remainder 50, so 3
                // pages, while exactly 200 gives 2.
                int pages = PagerTotalReports / PagerSize;

                if (PagerTotalReports % PagerSize != 0)
                {
                    pages++;
                }

                return pages;
            }
        }

        public int PagerTotalReports
        {
            get
            {
                return m_pagerTotalReports;
            }
            set
            {
                m_pagerTotalReports = value;

                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.PagerTotalReports));
            }
        }

        public string PreviewHeader
        {
            get
            {
                return SelectionType == SelectionType.Single ? CurrentReport.AlertName : SelectionType == SelectionType.Multi ? "Multiple reports" : "No reports selected";
            }
        }

        public string PreviewSubHeader
        {
            get
            {
                return SelectionType == SelectionType.Single ? CurrentReport.UserTitle : SelectionType == SelectionType.Multi ? string.Format("{0} reports selected", SelectedReports.Count()) : string.Empty;
            }
        }

        public ObservableCollection<AlertReportViewModel> SelectedReports
        {
            get
            {
                return m_selectedReports;
            }
            set
            {
                // Copies the given items into a new collection, so later edits to the caller's
                // collection do not change the selection. It then raises every property derived
                // from the selection.
                m_selectedReports = new ObservableCollection<AlertReportViewModel>(value);

                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.SelectedReports));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.CurrentReport));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.SelectionType));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.VisibilityNoSelectionPreview));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.VisibilitySinglePreview));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.VisibilityMultiPreview));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.PreviewHeader));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.PreviewSubHeader));
            }
        }

        public HashSet<AlertServerViewModel> SelectedServers
        {
            get
            {
                return m_selectedServers;
            }
            set
            {
                m_selectedServers = value;
            }
        }

        public SelectionType SelectionType
        {
            get
            {
                if (!SelectedReports.Any())
                {
                    return SelectionType.None;
                }

                if (SelectedReports.Count() > 1)
                {
                    return SelectionType.Multi;
                }

                if (SelectedReports.Count() == 1)
                {
                    return SelectionType.Single;
                }

                throw new InvalidOperationException("Selected reports are in invalid state");
            }
        }

        public Visibility VisibilityAlertReportsPanel
        {
            get
            {
                return HasReports ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility VisibilityLoadingPanel
        {
            get
            {
                // The loading panel shows only while fetching with an empty list, and the
                // empty-state panel only when idle and empty. A refetch over existing reports
                // keeps the list visible.
                return !HasReports && IsFetchingFromDatabase ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility VisibilityMultiPreview
        {
            get
            {
                return SelectionType == SelectionType.Multi ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility VisibilityNoReportsPanel
        {
            get
            {
                return !HasReports && !IsFetchingFromDatabase ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Visibility VisibilityNoSelectionPreview
        {
            get
            {   
                return m_selectedReports.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public Visibility VisibilitySinglePreview
        {
            get
            {
                return SelectionType == SelectionType.Single ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion

        /// <summary>
        /// Clears all triggered alerts
        /// </summary>
        public bool ClearAlertReportsFromDatabase()
        {
            // The local list is cleared only after the service reports success; on failure the
            // displayed reports stay and false is returned.
            if (!(CommunicationModel.SendMessage(new CommRemoveAlertActivity(), 30000)).Success)
            {
                return false;
            }

            bool hasLocked = false;

            try
            {
                System.Threading.Monitor.Enter(collectionLocker, ref hasLocked);

                m_alertReports.Clear();
            }
            finally
            {
                if (hasLocked)
                {
                    System.Threading.Monitor.Exit(collectionLocker);
                }
            }

            // Raising IsFetchingFromDatabase, although its value is unchanged, makes the private
            // handler re-evaluate the loading, list and empty-state panels for the now empty list.
            OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsFetchingFromDatabase));

            return true;
        }

        public void GetAlertReportsFromDatabase()
        {
            GetAlertReportsFromDatabase(PagerIndex, PagerSize);
        }

        /// <summary>
        /// Gets one page of saved reports
        /// </summary>
        public async void GetAlertReportsFromDatabase(int pageIndex, int pageSize)
        {
            // Set before the request so the loading panel can show; raising it also refreshes the
            // panels through the private handler.
            IsFetchingFromDatabase = true;

            // Each call claims a new version. If another fetch starts while this one awaits, the
            // stale response is dropped below and the newer fetch is left to clear
            // IsFetchingFromDatabase.
            int fetchVersion = System.Threading.Interlocked.Increment(ref m_fetchVersion);

            // Runs the blocking SendMessage on the thread pool, filtered by the InstanceId of each
            // selected server.
            var response = await Task.Run(() => CommunicationModel.SendMessage(new CommRequestAlertReports(pageIndex, pageSize, SelectedServers.Select(p => p.InstanceId)), 30000));

            if (fetchVersion != System.Threading.Volatile.Read(ref m_fetchVersion))
            {
                return;
            }

            if (response.Success)
            {
                // Built outside the lock and sorted newest first, so the first item added, which
                // the CollectionChanged handler may auto-select, is the most recent report.
                var items = response.Message.AlertReports.OrderByDescending(a => a.TriggeredOn).Select(r => new AlertReportViewModel(r)).ToList();

                bool hasLocked = false;

                try
                {
                    System.Threading.Monitor.Enter(collectionLocker, ref hasLocked);

                    // Clear and refill happen within one lock hold, so HasReports on another
                    // thread cannot read between them.
                    m_alertReports.Clear();

                    items.Foreach(m_alertReports.Add);
                }
                finally
                {
                    if (hasLocked)
                    {
                        System.Threading.Monitor.Exit(collectionLocker);
                    }
                }

                // Stored as the total report count, which drives PagerTotalPages and, through the
                // private handler, the pager button states.
                PagerTotalReports = response.Message.TotalRows;
            }
            else
            {
                bool hasLocked = false;

                try
                {
                    System.Threading.Monitor.Enter(collectionLocker, ref hasLocked);

                    // On failure the list is emptied rather than left showing a stale page, and
                    // the error is logged; PagerTotalReports keeps its previous value.
                    m_alertReports.Clear();
                }
                finally
                {
                    if (hasLocked)
                    {
                        System.Threading.Monitor.Exit(collectionLocker);
                    }
                }

                LogHelper.Log(response.Error);
            }

            IsFetchingFromDatabase = false;
        }

        public void Process(CommAlertsReceived message)
        {
            // A notification that arrives mid-fetch is dropped; only when idle does it trigger a
            // reload of the current page.
            if (IsFetchingFromDatabase)
            {
                return;
            }

            GetAlertReportsFromDatabase();
        }

        private void AlertReportsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Fires on every change, including each Add during a refill. It only fills an empty
            // selection, picking the first item in m_alertReports, and never clears one, so a
            // Clear leaves the previous selection in place.
            if (HasReports && SelectionType == SelectionType.None)
            {
                SelectedReports = new ObservableCollection<AlertReportViewModel> { m_alertReports[0] };
            }
        }

        private void CommunicationManager_MessageReceived(object sender, SendMessageEventArgs e)
        {
            if (e.Message is CommAlertsReceived)
            {
                Process(e.Message as CommAlertsReceived);
            }
        }

        private void Initialize()
        {
            // Without a communication manager no push notifications arrive, so reloads happen only
            // through explicit calls and PagerIndex changes.
            if (MainProgram.CommunicationManager != null)
            {
                MainProgram.CommunicationManager.MessageReceived += CommunicationManager_MessageReceived;
            }

            // Lets WPF take collectionLocker when it reads m_alertReports, so the collection can
            // be changed off the UI thread while it is bound.
            BindingOperations.EnableCollectionSynchronization(m_alertReports, collectionLocker);

            AlertReportsView = CollectionViewSource.GetDefaultView(m_alertReports);
            // Sorting and grouping apply to the view only; m_alertReports keeps the order in which
            // items were added.
            AlertReportsView.SortDescriptions.Add(new SortDescription("TriggeredOn", ListSortDirection.Descending));
            AlertReportsView.GroupDescriptions.Add(new PropertyGroupDescription("ComplyInstanceName"));

            // Subscribes the class to its own PropertyChanged so dependent properties are raised
            // from one place.
            PropertyChanged += OnPropertyChanged;

            m_alertReports.CollectionChanged += AlertReportsOnCollectionChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // PagerIndex changes affect only the button states, because PagerTotalPages depends on
            // PagerTotalReports alone.
            if (propertyChangedEventArgs.PropertyName == _<AlertReportsViewModel>.GetName(p => p.PagerIndex))
            {
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerFirstButton));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerLastButton));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerNextButton));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerPreviousButton));
            }

            if (propertyChangedEventArgs.PropertyName == _<AlertReportsViewModel>.GetName(p => p.PagerTotalReports))
            {
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.PagerTotalPages));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerFirstButton));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerLastButton));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerNextButton));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.IsEnabledPagerPreviousButton));
            }

            if (propertyChangedEventArgs.PropertyName == _<AlertReportsViewModel>.GetName(p => p.IsFetchingFromDatabase))
            {
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.VisibilityLoadingPanel));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.VisibilityAlertReportsPanel));
                OnPropertyChanged(_<AlertReportsViewModel>.GetName(p => p.VisibilityNoReportsPanel));
            }
        }
    }
}
