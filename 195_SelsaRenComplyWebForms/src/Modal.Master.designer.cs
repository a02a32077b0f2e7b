namespace SelsaRen.Comply.WebForms {
    
    
    public partial class Modal {
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder cphHead;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected global::System.Web.UI.ScriptManager SM;
        
        protected global::System.Web.UI.WebControls.ContentPlaceHolder cphMain;
    }
}
