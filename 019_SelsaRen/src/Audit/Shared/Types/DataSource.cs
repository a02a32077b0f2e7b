using System;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// A report data source (a repository database or an archive) as the messages carry it.
    /// </summary>
    [Serializable]
    public class DataSource
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ConnectionString { get; set; }
        public string DisplayName { get; set; }
        public string DatabaseName { get; set; }
    }
}
