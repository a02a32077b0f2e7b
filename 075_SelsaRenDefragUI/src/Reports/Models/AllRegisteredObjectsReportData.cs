/*
 * One report row. FillData sets a single name per row, while FillReportData sets several and
 * leaves unset ones null.
 */
namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class AllRegisteredObjectsReportData
    {
        public string DatabaseName { get; set; }
        public string IndexName { get; set; }
        public string ServerName { get; set; }        
        public string TableName { get; set; }
    }
}
