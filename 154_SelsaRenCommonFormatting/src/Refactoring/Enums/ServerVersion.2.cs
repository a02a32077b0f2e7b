namespace SelsaRen.Common.Formatting.Refactoring.Enums
{
    /// <summary>
    /// Server version
    /// </summary>
    internal enum ServerVersion
    {
        /// <summary>
        /// SQL Server 2000
        /// </summary>
        Sql2000,
        /// <summary>
        /// SQL Server 2005
        /// </summary>
        Sql2005,
        /// <summary>
        /// SQL Server 2008
        /// </summary>
        Sql2008,
        /// <summary>
        /// SQL Server 2012
        /// </summary>
        Sql2012,
        /// <summary>
        /// SQL Server 2014
        /// </summary>
        Sql2014,
        /// <summary>
        /// SQL Server 2016
        /// </summary>
        Sql2016,
        /// <summary>
        /// SQL Server 2017
        /// </summary>
        Sql2017,
        /// <summary>
        /// SQL Server 2019
        /// </summary>
        Sql2019,
        /// <summary>
        /// Azure 11
        /// </summary>
        Azure11,
        /// <summary>
        /// Azure 12
        /// </summary>
        Azure12
    }
}
