namespace SelsaRen.Comply.WebForms.Reports
{
	public partial class CommonReportParameters
	{
		/// <summary>
		/// divContainer control.
		/// </summary>
		protected global::System.Web.UI.HtmlControls.HtmlGenericControl divContainer;

		/// <summary>
		/// ParametersContainer control.
		/// </summary>
		protected global::System.Web.UI.HtmlControls.HtmlTableRow ParametersContainer;

		/// <summary>
		/// operationFilter control.
		/// </summary>
		protected global::SelsaRen.Comply.WebForms.Reports.Common.OperationFilter operationFilter;
	}
}
