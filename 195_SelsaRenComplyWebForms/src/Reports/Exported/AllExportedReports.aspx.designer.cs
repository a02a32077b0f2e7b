namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    
    
    public partial class AllExportedReports
    {
        
        protected global::System.Web.UI.UpdatePanel up1;

        protected global::SelsaRen.Comply.WebForms.Reports.Exported.ExportedReportsList exportedReportsList;

        protected global::System.Web.UI.WebControls.Label lblInfo;

        protected global::System.Web.UI.WebControls.LinkButton btnRemoveAll;
    }
}
