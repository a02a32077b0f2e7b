/*
 * Binds a browser of server objects to its model and reports loading progress. ControlInitialize
 * subscribes to database changes, loading errors and additions to the object list, then selects
 * the first server. Those handlers share one cancellation source: a database change arms a delayed
 * progress notice, and an error or a ranged addition of names cancels it. Filter edits and the
 * insert button forward user input to the model and to ValueInserted subscribers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Filter
{
    /// <summary>
    /// Interaction logic for ObjectBrowserControl.xaml
    /// </summary>
    public partial class ObjectBrowserControl : BaseObjectBrowserControl
    {
        public event EventHandler<EventArgs<string>> ValueInserted;

        public ObjectBrowserControl()
            : base()
        {

            InitializeComponent();
        }

        protected override void ControlInitialize()
        {
            DataContext = Model;

            // Shared by the handlers below, so each one can cancel whichever delayed notice is
            // currently pending.
            System.Threading.CancellationTokenSource cancelSource = null;

            Model.Property(p => p.CurrentDatabaseName).WhenChangedExecute((a, b) =>
            {
                // We need a timeout because we don't know remote server's response speed
                // It will be canceled from the ObjectNames HashSetChanged handler, before the timeout
                if (cancelSource != null)
                    cancelSource.Cancel();
                cancelSource = Helper.CallTimeout(1000, () => notifyControl.ShowProgress("Getting objects list form the server"));
            }, false);

            Model.Property(p => p.LoadingError).WhenChangedExecute((a, b) =>
            {
                // Cancel the timeout when loading error is firsed
                cancelSource.Cancel();
                notifyControl.ShowInfo(Model.LoadingError);
            }, false);

            Model.ObjectNames.HashSetChanged += (s, e) =>
            {
                if (e.Reason == HashSetChangedReason.AddedRange)
                {
                    cancelSource.Cancel();
                    notifyControl.ClearNotifications();

                    // An empty result still ends the load, so the user sees a message instead of a
                    // blank grid.
                    if (Model.ObjectNames.Count() == 0)
                    {
                        notifyControl.ShowInfo("There are no objects to load");
                    }
                }
            };

            Model.CurrentServerId = Model.Servers.FirstOrDefault();

            // Schema filters hide the schema and object type columns.
            if (Model.IsSchemaFilter)
            {
                schemaColumn.Visibility = Visibility.Collapsed;
                objectTypeColumn.Visibility = Visibility.Collapsed;
            }
        }

        private void filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each filter box passes all three current texts, so the model always filters on the
            // combined criteria.
            Model.ApplyFilter(
                    objectFilterComboBox.Text,
                    schemaFilterComboBox.Text,
                    nameFilterTextBox.Text
                );
        }

        private void insertButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is raised without a subscriber and a selected row.
            if (ValueInserted != null && sourceDataGrid.SelectedItem != null)
            {
                ValueInserted(this, new EventArgs<string>((sourceDataGrid.SelectedItem as SqlObjectNameEx).Name));
            }
        }
    }
}
