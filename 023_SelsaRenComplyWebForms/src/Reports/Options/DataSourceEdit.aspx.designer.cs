namespace SelsaRen.Comply.WebForms.Reports.Options
{
    public partial class DataSourceEdit
    {
        protected global::System.Web.UI.UpdatePanel up1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContents;
        protected global::System.Web.UI.WebControls.Label Label9;
        protected global::System.Web.UI.WebControls.TextBox txtDataSourceName;
        protected global::System.Web.UI.WebControls.Label Label4;
        protected global::System.Web.UI.WebControls.TextBox txtServerName;
        protected global::System.Web.UI.WebControls.Label Label6;
        protected global::System.Web.UI.WebControls.TextBox txtDatabaseName;
        protected global::System.Web.UI.WebControls.CheckBox chkIntegratedSecurity;
        protected global::System.Web.UI.WebControls.Label Label8;
        protected global::System.Web.UI.WebControls.TextBox txtUsername;
        protected global::System.Web.UI.WebControls.Label Label5;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.LinkButton btnTestConnection;
        protected global::System.Web.UI.WebControls.Repeater rptErrors;
        protected global::System.Web.UI.WebControls.Repeater rptMessages;
        protected global::System.Web.UI.WebControls.Button btnDataSourceEditorApply;
    }
}
