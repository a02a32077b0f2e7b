/*
 * Report data for a single index view model, with fragmentation and space usage series filled in
 * by the caller.
 */
using SelsaRen.Defrag.UI.Annotations;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class IndexReportModel
    {
        public IndexReportModel([NotNull] IndexViewModel index)
        {
            // The check runs before any field is read, so a null argument throws
            // ArgumentNullException instead of a NullReferenceException from Index.Server.
            if(index ==null)
            {
                throw new System.ArgumentNullException("index");
            }

            Index = index;
            // The names are copied once at construction, so later reassignments on the view model
            // are not reflected here.
            ServerName = Index.Server;
            DatabaseName = Index.Database;
            TableName = Index.Table;
            IndexName = Index.Name;
            SpaceUsageUnit = Resources.Kilobytes;
        }

        public IndexViewModel Index
        {
            get;
            private set;
        }
        public StatisticsEntryModel[] FragmentationStatistics { get; set; }
        public StatisticsEntryModel[] SpaceUsageStatistics { get; set; }
        public string SpaceUsageUnit { get; set; }
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
        public string IndexName { get; set; }
    }
}
