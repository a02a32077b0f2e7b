/*
 * Holds two filter name and value string pairs for one row of ParameterSource report data.
 */
namespace SelsaRen.Comply.Reports
{
    public class FilterReportItem
    {
        public string FilterName1 { get; set; }
        public string FilterValue1 { get; set; }
        public string FilterName2 { get; set; }
        public string FilterValue2 { get; set; }
    }
}
