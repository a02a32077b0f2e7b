namespace SelsaRen.Comply.WebForms.Reports
{
    public partial class CommonReportListInCategory
    {
        protected global::System.Web.UI.WebControls.Repeater rptrReports;
    }
}
