/*
 * Hosts the before-after filter settings panel and uses an inline notification bar to drive
 * saving. When the model becomes dirty, a prompt with Apply and Cancel links appears. Apply asks
 * for confirmation when the database copy is empty, then validates and saves asynchronously. On
 * failure it shows a retry or a validation error notification. Cancel rolls the model back, and a
 * FilterOpen routed event from a nested database control opens the advanced filter dialog.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using SelsaRen.Comply.Gui.Filter.DatabasesContainer;
using SelsaRen.Comply.Gui.Filter.DatabasesContainer.ServerDatabaseTree;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Gui.Shared.Controls.CustomMessageBox;


namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
    /// <summary>
    /// Interaction logic for BeforeAfterControl.xaml
    /// </summary>
    public partial class BeforeAfterControl : BeforeAfterControlImpl
    {
        /// <summary>
        /// The four notification items are built once in the constructor, and the same instances
        /// are shown again each time they are needed.
        /// </summary>
        private NotificationItem m_progressNotification;
        private NotificationItem m_retryNotification;
        private NotificationItem m_saveNotification;
        private NotificationItem m_validationNotification;

        public BeforeAfterControl()
        {
            InitializeComponent();

            // Its link offsets point into the GuiStrings text, so changing that text means
            // updating Start and Length here as well.
            m_saveNotification = new NotificationItem();
            m_saveNotification.Message = GuiStrings.FilterSettingsHasBeenChanged;
            var apply = new NotificationLink { Data = 1, Start = 26, Length = 5 };
            // All three actionable notifications share these two handlers, so Retry and Apply both
            // run the same save path.
            apply.LinkClicked += applyLink_LinkClicked;
            var cancel = new NotificationLink { Data = 2, Start = 35, Length = 6 };
            cancel.LinkClicked += cancelLink_LinkClicked;
            m_saveNotification.Links = new[] { apply, cancel };

            m_retryNotification = new NotificationItem();
            // Start and Length give character ranges in the message: index 42 with length 5 is
            // "Retry", and 51 with length 6 is "Cancel". Rewording the message means recomputing
            // both.
            m_retryNotification.Message = "Saving filter failed due to server error. Retry or Cancel";
            m_retryNotification.NotificationType = NotificationType.Error;
            apply = new NotificationLink { Data = 1, Start = 42, Length = 5 };
            apply.LinkClicked += applyLink_LinkClicked;
            cancel = new NotificationLink { Data = 2, Start = 51, Length = 6 };
            cancel.LinkClicked += cancelLink_LinkClicked;
            m_retryNotification.Links = new[] { apply, cancel };

            m_validationNotification = new NotificationItem();
            // Here "Retry" starts at index 38, and "Cancel" at 47, which is 38 plus the 9
            // characters of "Retry or ".
            m_validationNotification.Message = "Enter value(s) in empty condition(s). Retry or Cancel";
            m_validationNotification.NotificationType = NotificationType.Error;
            apply = new NotificationLink { Data = 1, Start = 38, Length = 5 };
            apply.LinkClicked += applyLink_LinkClicked;
            cancel = new NotificationLink { Data = 2, Start = 47, Length = 6 };
            cancel.LinkClicked += cancelLink_LinkClicked;
            m_validationNotification.Links = new[] { apply, cancel };

            // Has no links and is only shown while a save is pending.
            m_progressNotification = new NotificationItem();
            m_progressNotification.Message = "Committing settings to server...";
            m_progressNotification.NotificationType = NotificationType.Progress;

            upgradeButton.Click += UpgradeButton_Click;

            // Registering on this control catches FilterOpenEvent raised by the database controls
            // inside it.
            AddHandler(DatabaseControl.FilterOpenEvent, new RoutedEventHandler(FilterOpen));
        }

        /// <summary>
        /// Requires Model to be assigned already, because it sets the DataContext and subscribes to
        /// Model's IsDirty.
        /// </summary>
        protected override void ControlInitialize()
        {
            // Builds a new database view model with a null table list from just the name and
            // server id.
            Func<DatabaseObjectViewModel,DatabaseControlViewModel> dbModel = 
                database => new DatabaseControlViewModel(database.DatabaseName, database.ServerId, null);
            // The cast throws InvalidCastException unless the object is a
            // DatabaseControlViewModel, which is what dbModel produces.
            Func<DatabaseObjectViewModel, TabItem> tabItem =
                database => new DatabaseControlTabItem((DatabaseControlViewModel) database);
            DataContext = Model;
            databasesFilterControl.ControlInitialize(Model.DatabasesModel, tabItem, dbModel);
            // Runs on every IsDirty change, but only a change to true shows the save prompt; the
            // link handlers clear it.
            Model.Property(p => p.IsDirty).WhenChangedExecute((model, propertyName) =>
            {
                if (model.IsDirty)
                {
                    notifyControl.ShowNotification(m_saveNotification);
                }
            });
        }

        async void applyLink_LinkClicked(object sender, EventArgs e)
        {
            // An empty database copy triggers a warning about server side effects, and any answer
            // other than Ok abandons the save without changing the notification.
            if (!Model.DatabasesModel.DatabasesModelCopy.Databases.Any())
            {
                var result = CustomMessageBox.Warning(GetWarningMessage(), "More information", "http://knowledgebase.example/installation-faqs/");
                if (result != ContainerButton.Ok)
                {
                    return;
                }
            }

            if (Model.Validate())
            {
                // Disabling the control blocks further edits and clicks while the save is awaited.
                IsEnabled = false;
                var delay = 1000;
                // OnProgress is handed to a 1000 ms timeout, and the returned object is cancelled
                // as soon as Save returns, whether it succeeded or failed.
                var cts = Helper.CallTimeout((uint)delay, OnProgress);

                var result = await Model.Save();
                cts.Cancel();
                IsEnabled = true;
                // Item1 of the returned tuple is treated as the success flag; the other item is
                // not used here.
                if (result.Item1)
                {
                    notifyControl.ClearNotifications();
                }
                else
                {
                    notifyControl.ShowNotification(m_retryNotification);
                }
            }
            else
            {
                // Nothing is saved; the Retry link re-runs validation through this same handler.
                notifyControl.ShowNotification(m_validationNotification);
            }
        }

        void cancelLink_LinkClicked(object sender, EventArgs e)
        {
            // Restores the model's state and removes whichever prompt is currently shown.
            Model.RollbackState();
            notifyControl.ClearNotifications();
        }

        void FilterOpen(object sender, RoutedEventArgs e)
        {
            OpenAdvancedFilterDialog();
        }

        /// <summary>
        /// Text for the confirmation warning shown when the database copy is empty.
        /// </summary>
        private string GetWarningMessage()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Turning on before-after feature will affect the audited server by:");
            sb.AppendLine();
            sb.AppendLine("       - Creating a temporary database ('SelsaRenAuditBeforeAfter')");
            sb.AppendLine("       - Automatically enabling CLR user code execution");
            sb.AppendLine("       - Creating a set of triggers on each audited database");

            return sb.ToString();
        }

        private void OpenAdvancedFilterDialog()
        {
            var control = new AdvancedFilterBeforeAfterControl();
            // The dialog receives this control's own Model instance.
            control.ControlInitialize(Model);

            control.ShowInContainerForm(f =>
            {
                f.ShowMinAndMaxButtons = false;
                f.ResizeMode = ResizeMode.CanResize;
                f.Buttons = new[] { ContainerButton.Close, ContainerButton.Ok };
                f.Title = "Advanced filter";
                f.MinWidth = 1000;
                f.MinHeight = 600;
                // Owning the dialog by the main window lets CenterOwner place it over that window.
                f.Owner = Application.Current.MainWindow;
                f.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            });
        }

        private void OnProgress()
        {
            notifyControl.ShowNotification(m_progressNotification);
        }

        private void UpgradeButton_Click(object sender, RoutedEventArgs e)
        {
            Model.UpgradeBeforeAfter();
        }
    }

    public class BeforeAfterControlImpl : BaseComplyControl<BeforeAfterControlViewModel>
    {
    }
}
