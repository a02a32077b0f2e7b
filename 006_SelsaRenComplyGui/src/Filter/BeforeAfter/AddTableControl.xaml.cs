/*
 * Loads the list of tables that can still be added and shows it in a list view. On initialization
 * it binds the model as data context, asks the model to refresh from the server while a progress
 * notice is scheduled, then cancels that notice and shows the tables, an empty-list notice or an
 * error.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    public partial class AddTableControl : AddTableControlImp
    {

        public AddTableControl()
        {
            InitializeComponent();
        }

        protected override async void ControlInitialize()
        {
            DataContext = Model;

            System.Threading.CancellationTokenSource progressTokenSource =
                Helper.CallTimeout(1500, () => notifyControl.ShowProgress("Getting tables list form the server"));

            bool refresh = await Model.Refresh();

            // Runs after the refresh on both outcomes, so the scheduled progress notice is
            // cancelled whether the refresh succeeded or failed.
            progressTokenSource.Cancel();

            if (refresh)
            {
                // An empty result still falls through to set the items source, so the list shows
                // nothing alongside the info message.
                if (Model.TableNames.Count() == 0)
                {
                    notifyControl.ShowInfo("There are no more tables left to add");
                }

                tableListView.ItemsSource = Model.TableNames;
            }
            else
            {
                notifyControl.ShowError("Error retrieving list of tables from the server");
            }
        }
    }
}
