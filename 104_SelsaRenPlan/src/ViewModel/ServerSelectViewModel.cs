/*
 * Lets the user pick a SQL Server instance from one of two tabs, Local or Network, each filled by
 * its own async enumeration function. The Refresh button (the Defaults command) and
 * InitializeAsync both reload only the currently selected tab. IsBusy is set while that load runs,
 * which disables Refresh. Each tab keeps its own server list and selection, and Server reads the
 * selection of whichever tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SelsaRen.Plan.Helpers;

namespace SelsaRen.Plan.ViewModel
{
    public class ServerBrowserViewModel : DialogViewModelBase
    {
        private bool m_isBusy;

        /// <summary>
        /// Setting IsBusy re-evaluates the Refresh command, which CanExecuteDefaults enables only
        /// when not busy, so a second refresh cannot start mid-load.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return m_isBusy;
            }
            set
            {
                m_isBusy = value;
                RaisePropertyChanged("IsBusy");
                CmdDefaults.RaiseCanExecuteChanged();
            }
        }

        private ServersListViewModel m_selectedTab;

        public ServersListViewModel[] Tabs { get; }

        public ServersListViewModel SelectedTab
        {
            get
            {
                // Falls back to the first tab when none has been assigned, so Server and
                // RefreshAsync have a tab to work on.
                return m_selectedTab ?? Tabs.FirstOrDefault();
            }
            set
            {
                m_selectedTab = value;
                RaisePropertyChanged("SelectedTab");
                CmdOK.RaiseCanExecuteChanged();
            }
        }

        public string Server
        {
            get
            {
                return SelectedTab.SelectedServer;
            }
        }

        public ServerBrowserViewModel()
        {
            IsDefaultsVisible = Visibility.Visible;
            CaptionDefaults = "Refresh";

            Tabs = new[]
            {
                new ServersListViewModel("Local", SqlServerInstanceEnumerator.EnumerateLocalAsync),
                new ServersListViewModel("Network", SqlServerInstanceEnumerator.EnumerateNetworkAsync),
            };

            SelectedTab = Tabs.FirstOrDefault();
        }

        public override bool CanExecuteCmdOK(object obj)
        {
            return true;
        }

        public async override void Defaults(object obj)
        {
            await RefreshAsync();
        }

        protected override bool CanExecuteDefaults(object arg)
        {
            return !IsBusy;
        }

        public async Task InitializeAsync()
        {
            // Only a tab that has never been refreshed gets loaded, so a tab that already has a
            // list keeps it.
            if (!SelectedTab.Initialized)
            {
                await RefreshAsync();
            }
        }

        public async Task RefreshAsync()
        {
            IsBusy = true;

            try
            {
                await SelectedTab.RefreshAsync();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs whether the refresh succeeds or throws, so Refresh is always re-enabled
                // afterwards.
                IsBusy = false;
            }
        }
    }

    public class ServersListViewModel : ViewModelBase
    {
        private readonly Func<Task<IEnumerable<string>>> _func;

        private string _selectedServer;

        public bool Initialized { get; private set; }

        public string Name { get; set; }

        public string SelectedServer
        {
            get
            {
                return _selectedServer;
            }
            set
            {
                _selectedServer = value;
                RaisePropertyChanged("SelectedServer");
                SelectedServerChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ObservableCollection<string> Servers { get; } = new ObservableCollection<string>();

        public ServersListViewModel(string name, Func<Task<IEnumerable<string>>> func)
        {
            Name = name;

            _func = func;
        }

        public async Task RefreshAsync()
        {
            // Set before the await, so the tab counts as initialized even if the enumeration
            // throws.
            Initialized = true;

            var servers = await _func();

            Servers.Clear();

            foreach (var server in servers)
            {
                Servers.Add(server);
            }

            // Keeps the previous choice if it is still listed, ignoring case: "HOST\SQL" matches
            // "host\sql". Otherwise the first entry is selected, or null when the list is empty.
            if (string.IsNullOrEmpty(SelectedServer) || !Servers.Contains(SelectedServer, StringComparer.OrdinalIgnoreCase))
            {
                SelectedServer = Servers.FirstOrDefault();
            }
        }

        public event EventHandler SelectedServerChanged;
    }
}
