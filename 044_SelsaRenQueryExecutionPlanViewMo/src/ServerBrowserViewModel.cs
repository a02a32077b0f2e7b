/*
 * Backs a dialog for picking a SQL Server instance from two tabs, local and network, each filled
 * by its own enumerator function. The dialog's defaults button is captioned Refresh and reloads
 * only the selected tab, while IsBusy keeps that button disabled during a load. Server reads the
 * chosen name from the selected tab.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SelsaRen.QueryExecutionPlan.Helpers;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;

// ReSharper disable LocalizableElement

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class ServerBrowserViewModel : DialogViewModelBase
    {
        #region FIELDS

        private bool m_isBusy;
        private ServersListViewModel m_selectedTab;

        #endregion

        #region CONSTRUCTORS

        public ServerBrowserViewModel()
        {
            IsDefaultsVisible = Visibility.Visible;
            CaptionDefaults = ViewModelStrings.Refresh;
            Tabs = new[]
            {
                new ServersListViewModel(ViewModelStrings.Local, SqlServerInstanceEnumerator.EnumerateLocalAsync),
                new ServersListViewModel(ViewModelStrings.Network, SqlServerInstanceEnumerator.EnumerateNetworkAsync)
            };
            SelectedTab = Tabs.FirstOrDefault();
        }

        #endregion

        #region PROPERTIES

        public bool IsBusy
        {
            get => m_isBusy;
            set
            {
                m_isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
                // Refresh is disabled through CanExecuteDefaults while a load runs, so a second
                // click cannot start an overlapping enumeration.
                CmdDefaults.RaiseCanExecuteChanged();
            }
        }

        public ServersListViewModel SelectedTab
        {
            // Falls back to the first tab when nothing is stored, for example if the view sets the
            // selection to null.
            get => m_selectedTab ?? Tabs.FirstOrDefault();
            set
            {
                m_selectedTab = value;
                RaisePropertyChanged(nameof(SelectedTab));
                CmdOK.RaiseCanExecuteChanged();
            }
        }

        public string Server => SelectedTab.SelectedServer;

        public ServersListViewModel[] Tabs { get; }
        #endregion

        #region METHODS

        public override bool CanExecuteCmdOK(object obj)
        {
            return true;
        }

        public override async void Defaults(object obj)
        {
            await RefreshAsync();
        }

        public async Task InitializeAsync()
        {
            // Loads a tab only the first time, because the tab's RefreshAsync sets Initialized
            // before enumerating, even if that enumeration then fails; later calls keep the
            // existing list.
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
                // Enumeration errors are swallowed, so the tab keeps whatever it already shows,
                // and the finally block clears IsBusy either way.
                await SelectedTab.RefreshAsync();
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <inheritdoc />
        protected override bool CanExecuteDefaults(object arg)
        {
            return !IsBusy;
        }
        #endregion
    }
}
