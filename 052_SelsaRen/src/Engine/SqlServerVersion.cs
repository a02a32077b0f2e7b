namespace SelsaRen.Engine
{
    /// <summary>
    /// Values are the internal version numbers multiplied by ten, for example 2008 R2 is 105 and
    /// 2019 is 150. Keep new members in ascending order so that numeric comparisons between
    /// versions stay valid.
    /// </summary>
    public enum SqlServerVersion
    {
        /// <summary>
        /// Unknown version
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// SQL Server 7
        /// </summary>
        Sql7 = 70,

        /// <summary>
        /// SQL Server 2000
        /// </summary>
        Sql2000 = 80,

        /// <summary>
        /// SQL Server 2005
        /// </summary>
        Sql2005 = 90,

        /// <summary>
        /// SQL Server 2008
        /// </summary>
        Sql2008 = 100,

        /// <summary>
        /// SQL Server 2008 R2
        /// </summary>
        Sql2008R2 = 105,

        /// <summary>
        /// SQL Server 2012
        /// </summary>
        Sql2012 = 110,

        /// <summary>
        /// SQL Server 2014
        /// </summary>
        Sql2014 = 120,

        /// <summary>
        /// SQL Server 2016
        /// </summary>
        Sql2016 = 130,

        /// <summary>
        /// SQL Server 2017
        /// </summary>
        Sql2017 = 140,

        /// <summary>
        /// SQL Server 2019
        /// </summary>
        Sql2019 = 150
    }
}
