namespace SelsaRen.Comply.Web.Reports
{
    public partial class CommonReportListSingleColumn
    {
        protected global::System.Web.UI.WebControls.Repeater rptrCategory;
    }
}
