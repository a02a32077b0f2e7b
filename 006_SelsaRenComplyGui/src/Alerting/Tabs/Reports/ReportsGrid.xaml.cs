/*
 * Shows the alert reports grid and opens a details dialog for a report. Grid selection is mirrored
 * into the model's SelectedReports. A double-click opens the selected report in a fixed-size
 * container window with only an Ok button.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelsaRen.Comply.Gui.Alerting.Dialogs;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Resources;

namespace SelsaRen.Comply.Gui.Alerting.Tabs.Reports
{
    /// <summary>
    /// Interaction logic for ReportsGrid.xaml
    /// </summary>
    public partial class ReportsGrid : UserControl
    {
        private RoutedUICommand m_indexChangedCommand;
        
        public ReportsGrid()
        {
            InitializeComponent();
            GridAlertReports.SelectionChanged += GridAlertReports_SelectionChanged;
        }

        public AlertReportsViewModel Model
        {
            get { return DataContext as AlertReportsViewModel; }
        }

        private void AlertReportsGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ShowReport(GridAlertReports.SelectedItem as AlertReportViewModel);
        }

        private void GridAlertReports_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Model == null)
            {
                return;
            }
            // When reports exist but nothing is selected, the first row is selected. Setting
            // SelectedIndex raises SelectionChanged again, and that nested call copies the new
            // selection.
            if (Model.HasReports && GridAlertReports.SelectedItem == null)
            {
                GridAlertReports.SelectedIndex = 0;
            }
            Model.SelectedReports = new ObservableCollection<AlertReportViewModel>(GridAlertReports.SelectedItems.Cast<AlertReportViewModel>().ToList());
        }

        private void ShowReport(AlertReportViewModel report)
        {
            // Double-clicking with no selected row passes null, which is ignored.
            if (report == null)
            {
                return;
            }

            var control = new AlertReportDetails();

            control.ControlInitialize(report);

            ContainerFormHelper.ShowInContainerForm(control,
                (f) =>
                {
                    // Opens at 700 by 500 and cannot be resized below 500 by 300.
                    f.Width = 700;
                    f.Height = 500;
                    f.MinWidth = 500;
                    f.MinHeight = 300;

                    f.Owner = Application.Current.MainWindow;
                    f.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    f.Buttons = new[] { ContainerButton.Ok };
                    // The title inserts the report's alert name into the localized format string.
                    f.Title = string.Format(AlertingGuiStrings.AlertDetails_Title, report.AlertName);
                });
        }
    }
}
