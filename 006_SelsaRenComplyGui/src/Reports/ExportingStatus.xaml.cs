using System;
using System.Windows;

namespace SelsaRen.Comply.Gui.Reports
{
    /// <summary>
    /// The export's progress beside the export buttons: shown while an export runs (with a cancel button), then the file written.
    /// </summary>
    public partial class ExportingStatus
    {
        public event EventHandler CancelExporting;

        public ExportingStatus()
        {
            InitializeComponent();
        }

        public void WhenStarted()
        {
            statusText.Text = GuiStrings.ExportingReport;
            cancelButton.Visibility = Visibility.Visible;
            Visibility = Visibility.Visible;
        }

        public void Finish(string fileName)
        {
            statusText.Text = string.Format(GuiStrings.ReportExportedTo, fileName);
            cancelButton.Visibility = Visibility.Collapsed;
        }

        public void Hide()
        {
            Visibility = Visibility.Collapsed;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (CancelExporting != null)
            {
                CancelExporting(this, EventArgs.Empty);
            }
        }
    }
}
