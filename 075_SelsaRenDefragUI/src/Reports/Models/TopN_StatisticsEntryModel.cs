/*
 * One index's fragmentation value, together with the server, database and table names that locate
 * it.
 */
namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class TopN_StatisticsEntryModel
    {
        public string IndexName { get; set; }
        public double IndexFragmentation { get; set; }
        public string ServerName { get; set; }
        public string DBName { get; set; }
        public string TableName { get; set; }
    }
}
