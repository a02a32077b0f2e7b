namespace SelsaRen.Comply.WebForms.Reports.Exported
{
    
    
    public partial class ExportedReportsList
    {
        
        protected global::System.Web.UI.UpdatePanel updatePanel1;
        
        protected global::System.Web.UI.WebControls.GridView grdExportedReports;
        
        protected global::System.Web.UI.WebControls.Button btnRefresh;
    }
}
