namespace SelsaRen.Comply.Reports.Custom
{
    using SelsaRen.Comply.Reports.Shared;

    /// <summary>
    /// The console's custom report (006): its definition and pager; the rows come from the central.
    /// </summary>
    public partial class CustomReport
    {
        public CustomReport(ReportDefinition definition)
        {
            Definition = definition;
        }
    }
}
