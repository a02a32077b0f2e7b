/*
 * Holds one list of server names, loaded on demand from an injected asynchronous function, and
 * tracks which name is selected. RefreshAsync replaces the list and keeps the current selection if
 * the new list still contains it, ignoring case; otherwise it selects the first entry, or null
 * when the list is empty. Each assignment to SelectedServer raises both a property change and
 * SelectedServerChanged, including the one made during a refresh.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class ServersListViewModel : ViewModelBase
    {
        private readonly Func<Task<System.Collections.Generic.IEnumerable<string>>> _func;
        private string _selectedServer;
        public ObservableCollection<string> Servers { get; } = new ObservableCollection<string>();

        public ServersListViewModel(string name, Func<Task<System.Collections.Generic.IEnumerable<string>>> func)
        {
            Name = name;
            _func = func;
        }

        public event EventHandler SelectedServerChanged;
        public bool Initialized { get; private set; }

        public string Name { get; set; }

        public string SelectedServer
        {
            get => _selectedServer;
            set
            {
                _selectedServer = value;
                RaisePropertyChanged(nameof(SelectedServer));
                SelectedServerChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public async Task RefreshAsync()
        {
            // Set before the await, so a call that throws still leaves the list marked as loaded.
            Initialized = true;
            var instances = await _func();

            Servers.Clear();
            foreach (var instance in instances)
            {
                Servers.Add(instance);
            }


            if (string.IsNullOrEmpty(SelectedServer) ||
                !Servers.Contains(SelectedServer, StringComparer.OrdinalIgnoreCase))
            {
                SelectedServer = Servers.FirstOrDefault();
            }
        }
    }
}
