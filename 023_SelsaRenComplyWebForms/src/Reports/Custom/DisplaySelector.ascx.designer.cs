namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    public partial class DisplaySelector
    {
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnDisplayColumns;
    }
}
