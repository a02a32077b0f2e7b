/*
 * One row of a top-N index table. IndexType is a plain int here, unlike the typed property in
 * StatisticsInfoModel.
 */
namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class TopN_Report_Model
    {
        public string IndexName { get; set; }
        public int IndexType { get; set; }
        public double IndexFragmentation { get; set; }
        public double IndexFillFactor { get; set; }
        public double IndexSize { get; set; }
        public int IndexPages { get; set; }
    }
}
