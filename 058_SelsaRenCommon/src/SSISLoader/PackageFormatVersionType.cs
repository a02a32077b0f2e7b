namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// SSIS package format version.
    /// </summary>
    public enum PackageFormatVersionType
    {
        // comment in parentheses - corresponding ProductVersionType of SQL Server installation
        // which saves packages in the package format symbolized with this enumerator

        None = 0,

        /// <summary>
        /// Ssis2005 and Ssis2008 follow implicitly as 2 and 3. Ssis2012 is pinned at 5, so 4 is
        /// unused and each later member adds one.
        /// </summary>
        WrongVersion = 1,
        // SQL Server 2005 RTM: 3 (9.0.1399.06)
        // SQL Server 2005 SP1: 3 (9.1.8102.0)
        // SQL Server 2005 SP2: 3 (9.2.4035.0)
        // SQL Server 2005 SP2 CU4: 3 (9.2.5069.0)
        // SQL Server 2005 SP3: 3 (9.3.4226.00)
        // SQL Server 2005 SP3 CU10: 3 (9.3.5266.0)
        // SQL Server 2005 SP4: 3 (9.4.5000.0)
        Ssis2005,
        
        // SQL Server 2008 RTM: 4 (10.0.1600.22)
        // SQL Server 2008 SP1: 5 (10.1.2531.00)
        Ssis2008,

        // May 2012
        Ssis2012 = 5,

        // CTP Version #1 June 2013
        Ssis2014 = Ssis2012 + 1,

        // CTP Version #2
        Ssis2016 = Ssis2014 + 1,

        // CTP Version #3
        Ssis2017 = Ssis2016 + 1,

        // CTP Version #1
        Ssis2019 = Ssis2017 + 1
    }
}
