namespace SelsaRen.Comply.WebForms.Reports {
    
    
    public partial class Common {
        
        protected global::SelsaRen.Comply.Web.Reports.CommonReportListSingleColumn CommonReportListSingleColumn1;
        
        protected global::System.Web.UI.UpdatePanel ReporddtBody;
        
        protected global::System.Web.UI.HtmlControls.HtmlTableCell requiredParametersCell;
        
        protected global::SelsaRen.Comply.WebForms.Reports.CommonReportParameters requiredParameters;
        
        protected global::SelsaRen.Comply.WebForms.Reports.CommonReportParameters optionalParameters;
        
        protected global::System.Web.UI.WebControls.Panel pnlGenerate;
        
        protected global::System.Web.UI.WebControls.Button btnGenerate;
        
        protected global::System.Web.UI.WebControls.DropDownList ddlOrderByColumn;
        
        protected global::System.Web.UI.WebControls.RadioButtonList rblOrderByDescending;
        
        protected global::System.Web.UI.WebControls.CheckBox chkCaseSensitive;
        
        protected global::System.Web.UI.WebControls.Label lblDateInfo;
        
        protected global::System.Web.UI.WebControls.Panel pnlNoSelection;
        
        protected global::System.Web.UI.WebControls.Label lblStartMessage;
        
        protected global::System.Web.UI.WebControls.Repeater rptErrors;
        
        protected global::SelsaRen.Comply.WebForms.Reports.ReportViewerWrapper reportViewer;
    }
}
