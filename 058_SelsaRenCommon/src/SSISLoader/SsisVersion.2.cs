namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The members are in ascending release order. The file connection constructor probes them from
    /// newest to oldest.
    /// </summary>
    public enum SsisVersion
    {
        Incorrect,

        /// <summary>
        /// Load the packages from Microsoft SQL Server 2005.
        /// </summary>
        MsSql2005,

        /// <summary>
        /// Load the packages from Microsoft SQL Server Code Name Katmai.
        /// </summary>
        MsSql2008,

        /// <summary>
        /// Load the packages from Microsoft SQL Server 2012.
        /// </summary>
        MsSql2012,

        /// <summary>
        /// Load the packages from Microsoft SQL Server 2014.
        /// </summary>
        MsSql2014,

        /// <summary>
        /// Load the packages from Microsoft SQL Server 2016.
        /// </summary>
        MsSql2016,

        /// <summary>
        /// Load the packages from Microsoft SQL Server 2017.
        /// </summary>
        MsSql2017,

        /// <summary>
        /// Load the packages from Microsoft SQL Server 2019.
        /// </summary>
        /// <remarks>CTP</remarks>
        MsSql2019
    }
}
