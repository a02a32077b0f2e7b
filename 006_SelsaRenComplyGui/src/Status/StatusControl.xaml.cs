/*
 * Status panel that sets a view model as its data context, attaches a handler to its Loaded event
 * and then starts its message loop. Each reply hides the spinner and shows either a green or a
 * warning image. Model reads the view model back from DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Status
{
    /// <summary>
    /// Interaction logic for StatusControl.xaml
    /// </summary>
    public partial class StatusControl : UserControl
    {
        public StatusControl()
        {
            InitializeComponent();
        }
        public void ControlInitialize(StatusControlViewModel model)
        {
            this.DataContext = model;

            model.Loaded += delegate(object sender, ReplyMessage<CommGetStatusDataMessage> result)
            {

                loadingSpinner.Visibility = Visibility.Hidden;

                // If the reply failed, the code never reads Message and shows the warning image. A
                // successful reply counts as OK only when its system status reports OK.
                bool isOK = result.Success && result.Message.SystemStatus.IsOK();

                statusImageGreen.Visibility = isOK ? Visibility.Visible : Visibility.Collapsed;
                statusImageWarning.Visibility = (!isOK) ? Visibility.Visible : Visibility.Collapsed;
            };

            //clear current values
            model.ClearData(false, "");
            // The handler is attached before the loop starts.
            model.StartMessageLoop();
        }

        public StatusControlViewModel Model
        {
            get
            {
                return (StatusControlViewModel)this.DataContext;
            }
        }
    }
}
