namespace SelsaRen.Comply.Reports
{
    #region Usings

    using SelsaRen.Comply.Reports;

    #endregion

    /// <summary>
    /// Reporting initialization class
    /// </summary>
    public class Initializer
    {
        #region Methods

        /// <summary>
        /// Initializes reporting
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public static void Initialize(ReportingConfiguration configuration)
        {
            // The connection string is copied into SqlSettings and Export here, so changing ConnectionString
            // on Instance later does not update it.
            SqlSettings.CrdConnectionString = configuration.ConnectionString;
            Exporting.Export.ConnectionString = configuration.ConnectionString;
            // Instance is null until this runs.
            ReportingConfiguration.Instance = configuration;
        }
        #endregion
    }
}
