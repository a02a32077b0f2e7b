/*
 * Runs an archive from a button. The click handler disables the button, shows progress, raises
 * ArchivingStarted, and hands the view model's StartArchiving to Helper.CallAsync. The callback
 * treats a null or empty string as success, which shows the success message and reloads report
 * options. Any other string is shown as the error text. Both outcomes then re-enable the button
 * and raise ArchivingCompleted.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Shared.Controls;

namespace SelsaRen.Comply.Gui.Archive
{
    public class BaseArchivingControl : BaseComplyControl<ArchivingViewModel>
    {

    }

    /// <summary>
    /// Interaction logic for ArchivingControl.xaml
    /// </summary>
    public partial class ArchivingControl : BaseArchivingControl
    {
        public event EventHandler ArchivingStarted;
        public event EventHandler ArchivingCompleted;
        /// <summary>
        /// <see cref="ArchivingControl"/>.ctor
        /// </summary>
        public ArchivingControl()
        {
            InitializeComponent();
            SetGui(true);
        }

        private void SetGui(bool enabled)
        {
            archiveButton.IsEnabled = enabled;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Disabling first stops a second click from starting another archive while one is
            // still running.
            SetGui(false);

            notifyControl.ShowProgress("Performing CRD archive. Please wait");

            if (ArchivingStarted != null)
            {
                ArchivingStarted(this, EventArgs.Empty);
            }

            Helper.CallAsync(Model.StartArchiving,
                    s =>
                    {
                        if (string.IsNullOrEmpty(s))
                        {
                            notifyControl.ShowInfo(GuiStrings.ArchivingSuccessfullyCompleted);

                            // The options reload is skipped when no main reports instance exists.
                            if (Reports.Home.MainInstance != null)
                                Reports.Home.MainInstance.LoadOptions(null);
                        }
                        else
                        {
                            notifyControl.ShowError(string.Format(
                                GuiStrings.ArchivingFailedToCompletePleaseSeeErrorLogErrorMessage, s),
                                10000u);
                        }

                        // This runs on success and on failure, so the button never stays disabled,
                        // and it runs before listeners hear of completion.
                        SetGui(true);

                        if (ArchivingCompleted != null)
                        {
                            ArchivingCompleted(this, EventArgs.Empty);
                        }
                    });
        }
    }
}
