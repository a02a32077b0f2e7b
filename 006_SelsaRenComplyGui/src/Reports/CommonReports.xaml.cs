using System;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Reports.Common;

namespace SelsaRen.Comply.Gui.Reports
{
    /// <summary>
    /// The common reports tab: the reports by category, and the one opened with its parameters and events.
    /// </summary>
    public partial class CommonReports
    {
        public CommonReports()
        {
            InitializeComponent();
        }

        private ReportsModel Model
        {
            get { return DataContext as ReportsModel; }
        }

        public void Init()
        {
            commonReport.Init();
        }

        private void OpenReportClick(object sender, RoutedEventArgs e)
        {
            // Each report button's DataContext is the definition it was templated from.
            Model.SelectCommonDefinition((CommonDefinition)((Button)sender).DataContext);
        }

        public Guid CurrentExportedReportId
        {
            get { return commonReport.CurrentExportedReportId; }
        }
    }
}
