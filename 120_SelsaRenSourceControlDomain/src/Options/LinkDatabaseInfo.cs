using SelsaRen.SourceControl.Domain.DatabaseLayer;

namespace SelsaRen.SourceControl.Domain.Options
{
    /// <summary>
    /// One linked database: the database side, the source-control side and the comparison options of the link.
    /// </summary>
    public class LinkDatabaseInfo
    {
        public DatabaseInfo DatabaseInfo { get; set; } = new DatabaseInfo();

        public SourceControlConnectionInfo SourceControlConnectionInfo { get; set; } = new SourceControlConnectionInfo();

        public SelsaRen.Diff.Engine.Options.Options ComparisonOptions { get; set; }

        public string CustomScriptsPath { get; set; }

        public bool IsLinkedInOffline { get; set; }
    }
}
