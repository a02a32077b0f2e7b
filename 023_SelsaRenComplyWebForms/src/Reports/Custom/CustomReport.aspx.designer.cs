namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    using Common;

    public partial class CustomReport
    {
        protected global::System.Web.UI.UpdatePanel ReportBody;

        protected FilterEditor filterEditor;

        protected DisplaySelector displaySelector;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl customReportDebugView;

        protected global::System.Web.UI.WebControls.Button btnGenerate;

        protected global::System.Web.UI.WebControls.DropDownList ddlOrderByColumn;

        protected global::System.Web.UI.WebControls.RadioButtonList rblOrderByDescending;

        protected global::System.Web.UI.WebControls.Label lblDateInfo;

        protected global::System.Web.UI.WebControls.Button btnSaveReportDefinitionToFile;

        protected global::System.Web.UI.WebControls.FileUpload fuReportDefinition;

        protected global::System.Web.UI.WebControls.Button btnBrowse;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ServerSideErrors;

        protected ReportViewerWrapper reportViewer;
    }
}
