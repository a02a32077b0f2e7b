using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Reports;
using SelsaRen.Defrag.UI.Reports.Controllers;
using SelsaRen.Defrag.UI.Reports.Models;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// The reports view: builds the report chosen for the target object (StatisticsController.ChooseReport) over the time
    /// range txtFrom..txtTo (an open end when null), shows its statistics control and exports it.
    /// </summary>
    internal class ReportControl : XtraUserControl
    {
        private IStatisticsController m_controller;
        private Control m_statisticsControl;

        public ReportControl()
        {
            Dock = DockStyle.Fill;
            Size = new Size(700, 548);
        }

        public event ProgressChangedEventHandler ProgressChanged;

        public SqlObjectInfo TargetObjectInfo { get; set; }

        public DateTime? txtFrom { get; set; }

        public DateTime? txtTo { get; set; }

        /// <summary>False while a refresh runs.</summary>
        public bool RefreshEnded { get; private set; } = true;

        /// <summary>The server report's view chosen by the server-view toggle (0 or 1).</summary>
        public int ServerView { get; private set; }

        public async Task RefreshAsync(ScanDensity scanDensity)
        {
            if (TargetObjectInfo == null)
                return;
            RefreshEnded = false;
            OnProgressChanged(new ProgressChangedEventArgs(0, null));
            try
            {
                var controller = StatisticsController.Create(TargetObjectInfo);
                var range = new DateTimeOffsetRange
                {
                    From = txtFrom.HasValue ? new DateTimeOffset(txtFrom.Value) : DateTimeOffset.MinValue,
                    To = txtTo.HasValue ? new DateTimeOffset(txtTo.Value) : DateTimeOffset.MaxValue
                };
                await controller.RefreshDataAsync(range, CancellationToken.None);
                m_controller = controller;

                var statisticsControl = controller.CreateStatisticsControl();
                statisticsControl.Dock = DockStyle.Fill;
                SuspendLayout();
                if (m_statisticsControl != null)
                {
                    Controls.Remove(m_statisticsControl);
                    m_statisticsControl.Dispose();
                }
                m_statisticsControl = statisticsControl;
                Controls.Add(statisticsControl);
                ResumeLayout();
            }
            finally
            {
                RefreshEnded = true;
                OnProgressChanged(new ProgressChangedEventArgs(100, null));
            }
        }

        public void exportToCSV() => Export(ExportFormat.CSV);

        public void exportToHtml() => Export(ExportFormat.Html);

        public void exportToImg() => Export(ExportFormat.Image);

        public void exportToPDF() => Export(ExportFormat.Pdf);

        public void exportToXML() => Export(ExportFormat.XML);

        /// <summary>Sets the time range of the next refresh.</summary>
        public void setAlertTimes(DateTime? dateTimeFrom, DateTime? dateTimeTo)
        {
            txtFrom = dateTimeFrom;
            txtTo = dateTimeTo;
        }

        public void ChangeViewServer(int i)
        {
            ServerView = i;
        }

        private void Export(ExportFormat format)
        {
            m_controller?.ExportReport(format, FindForm());
        }

        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }
    }
}
