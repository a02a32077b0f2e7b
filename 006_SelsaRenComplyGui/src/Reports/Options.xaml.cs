using System;
using System.Windows;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Reports
{
    /// <summary>
    /// The reports' user options tab: the options of the user's UserOptionsViewModel, saved to the central.
    /// </summary>
    public partial class Options
    {
        public Options(UserOptionsViewModel userOptions)
        {
            InitializeComponent();
            quickExportFormat.ItemsSource = new[] { "PDF", "Word", "Excel", "CSV" };
            DataContext = userOptions;
        }

        private UserOptionsViewModel UserOptions
        {
            get { return DataContext as UserOptionsViewModel; }
        }

        public void SaveUserOptions(Action callback)
        {
            Home.CallAsyncWithReturnValue(GuiStrings.SavingUserOptions,
                parameters => ((UserOptionsViewModel)parameters[0]).Save(),
                replyMessage =>
                {
                    var reply = (ReplyMessage<CommReportUserOptionsSaveMessage>)replyMessage;
                    if (!reply.Success && !string.IsNullOrWhiteSpace(reply.Error))
                    {
                        Home.ShowError(reply.Error);
                    }

                    if (callback != null)
                    {
                        callback();
                    }
                }, UserOptions);
        }

        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            SaveUserOptions(null);
        }
    }
}
