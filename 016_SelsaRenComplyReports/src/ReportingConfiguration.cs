namespace SelsaRen.Comply.Reports
{
    // A configuration for reporting
    public class ReportingConfiguration
    {
        // Connection string to Audit database
        public string ConnectionString { get; set; }

        // Records per page
        public int PageSize { get; set; }

        /// <summary>
        /// Shared by all reporting code; starts null until assigned, and setting it replaces it
        /// everywhere.
        /// </summary>
        public static ReportingConfiguration Instance { get; set; }
    }
}
