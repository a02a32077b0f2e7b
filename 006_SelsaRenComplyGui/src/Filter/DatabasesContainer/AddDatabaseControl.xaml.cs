using System;
using System.Linq;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Filter.DatabasesContainer
{
    /// <summary>
    /// Interaction logic for AddDatabaseControl.xaml
    /// </summary>
    public partial class AddDatabaseControl
    {
        public AddDatabaseControl()
        {
            InitializeComponent();

            
        }

        protected override void ControlInitialize()
        {
            // Bindings resolve against Model, so it must be set before any handler runs.
            DataContext = Model;

            //show the progress only if the list takes a while to arrive
            var cancelSource = Helper.CallTimeout(1500, () => notifyControl.ShowProgress(GuiStrings.GettingDatabasesListFormTheServer, 0));

            //take the available databases list
            Model.AvailableDatabasessToAdd.ListChanged += (a, b) =>
            {
                // Stops the delayed progress note from appearing once the list arrives; if it
                // already appeared, the ClearNotifications below removes it.
                cancelSource.Cancel(); //delayed progress cancel
                databaseListView.ItemsSource = Model.AvailableDatabasessToAdd;
                notifyControl.ClearNotifications();

                // An empty list still raises ListChanged, so this is where the user learns nothing
                // is left to add.
                if (Model.AvailableDatabasessToAdd.Count() == 0)
                {
                    notifyControl.ShowInfo(GuiStrings.ThereAreNoMoreLeftDatabasesToAddForAuditing, 0);
                }
            };

            Model.RefreshExisitingDatabasesList((ReplyMessage<CommRequestDatabaseList> reply) => {
                // The callback only covers the error path; success is reported through ListChanged
                // above.
                cancelSource.Cancel(); //delayed progress cancel

                //error occurs
                notifyControl.ClearNotifications();
                notifyControl.ShowError("Error retrieving list of databases from the server", 0);
            });
        }
    }
}
