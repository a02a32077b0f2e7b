namespace SelsaRen.Comply.WebForms.Reports.Options
{
    public partial class UserOptions
    {
        protected global::System.Web.UI.UpdatePanel up1;
        protected global::System.Web.UI.WebControls.Label lblDateTimeFormat;
        protected global::System.Web.UI.WebControls.TextBox txtDateTimeFormat;
        protected global::System.Web.UI.WebControls.LinkButton btnResetDateTimeFormat;
        protected global::System.Web.UI.WebControls.CheckBox chkShowTimeAsUtc;
        protected global::System.Web.UI.WebControls.LinkButton btnResetShowTimeAsUtc;
        protected global::System.Web.UI.WebControls.CheckBox chkCaseSensitiveSearch;
        protected global::System.Web.UI.WebControls.LinkButton btnResetCaseSensitiveSearch;
        protected global::System.Web.UI.WebControls.Repeater rptErrors;
        protected global::System.Web.UI.WebControls.Repeater rptMessages;
        protected global::System.Web.UI.WebControls.Button btnSave;
    }
}
