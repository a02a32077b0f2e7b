/*
 * Contract for report editing controls: each holds a ReportsViewModel, rebuilds its GUI from it,
 * and raises FilterDataChanged.
 */
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using System;

namespace SelsaRen.Audit.UI.Shared.Controls.Reports.ReportEditControl
{
    public interface IReportEdit
    {
        event Action FilterDataChanged;

        ReportsViewModel ReportModel { get; set; }

        void SetReportGUI();

        void SetReportModel(ReportsViewModel model);
    }
}
