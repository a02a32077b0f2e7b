namespace SelsaRen.Comply.Reports.Custom
{
    /// <summary>
    /// The central's reports handler (011's ReportsActor) loads a page of the custom report, as CommonReportModel.Load does.
    /// </summary>
    public partial class CustomReport
    {
        public void Load()
        {
            InitializeDbManager();
            PrepareFiltersAndData(false, false);
        }
    }
}
