namespace SelsaRen.Comply.WebForms.Reports.Custom {
    
    
    public partial class FilterEditor {
        
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnAvailableColumnsMode;
        
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hdnCompleteExpression;
    }
}
