namespace SelsaRen.Comply.WebForms
{
    public partial class Site
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder cphHead;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager SM;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor reportLinkCommon;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor reportLinkCustom;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor reportLinkOptions;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor reportLinkHelp;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl activationWarning;

        protected global::System.Web.UI.WebControls.Label lblActivationWarning;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder cphMain;
    }
}
