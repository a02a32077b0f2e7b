/*
 * Code-behind for a report view that delegates to its embedded eventsView: before each preview or
 * generate, it copies the current report's parameters into the shared definition, and Enter in the
 * parameters starts a preview.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Gui.Reports.Classes;

namespace SelsaRen.Comply.Gui.Reports
{
    public partial class CommonReport
    {
        public event EventHandler NavigateToExportedReports;

        private ReportsModel Model
        {
            get
            {
                // Yields null when DataContext is unset or is not a ReportsModel.
                return DataContext as ReportsModel;
            }
        }

        public CommonReport()
        {
            InitializeComponent();
            eventsView.PreviewOrGenerateClicked += eventsView_PreviewOrGenerateClicked;
        }

        private void eventsView_PreviewOrGenerateClicked(object sender, PreviewOrGenerateClickedEventArgs e)
        {
            // Clearing first keeps repeated clicks from piling up duplicate parameters.
            Model.CommonDefinition.Parameters.Clear();
            // The cast throws InvalidCastException if Model.CommonReport holds another report
            // type.
            Model.CommonDefinition.Parameters.AddRange(((SelsaRen.Comply.Reports.Common.CommonReport)Model.CommonReport).Parameters);
        }

        public void Init()
        {
            eventsView.Init();
        }

        private void parameters_EnterKeyPressed(object sender, EventArgs e)
        {
            eventsView.GeneratePreview();
        }

        public Guid CurrentExportedReportId
        {
            // The view holds no id of its own; it reads it from eventsView.
            get { return eventsView.CurrentExportedReportId; }
        }
    }
}
