namespace SelsaRen.Comply.WebForms.Reports.Custom
{
    public partial class ExpressionEditor
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl OperationParameterContainer;

        protected global::SelsaRen.Comply.WebForms.Reports.Common.OperationFilter operationFilter;
    }
}
