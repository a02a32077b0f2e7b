namespace SelsaRen.Comply.WebForms.Reports
{
    public partial class ReportViewerWrapper
    {
        protected global::System.Web.UI.UpdatePanel updatePanel1;
        protected global::System.Web.UI.WebControls.Button btnFirst;
        protected global::System.Web.UI.WebControls.Button btnPrevious;
        protected global::System.Web.UI.WebControls.TextBox txtPageNumber;
        protected global::System.Web.UI.WebControls.Button btnNext;
        protected global::System.Web.UI.WebControls.Button btnLast;
        protected global::System.Web.UI.WebControls.Button btnDownloadMenu;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img1;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img2;
        protected global::System.Web.UI.HtmlControls.HtmlImage Img3;
        protected global::System.Web.UI.WebControls.HiddenField hdnExportFormat;
        protected global::System.Web.UI.WebControls.Button btnDownload;
        protected global::Microsoft.Reporting.WebForms.ReportViewer reportViewer;
    }
}
