namespace SelsaRen.Comply.Reports
{
    #region Usings


    #endregion

    /// <summary>
    /// Reporting configuration settings
    /// </summary>
    public class ReportingConfiguration
    {
        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value>
        /// The size of the page.
        /// </value>
        public int PageSize { get; set; }

        /// <summary>
        /// Gets or sets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static ReportingConfiguration Instance { get; set; }
    }
}
