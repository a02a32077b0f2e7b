namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Non-Azure values are version number times ten, e.g. Sql2008 = 100; Azure uses negative
    /// values, so ordered comparisons put Azure below every on-premises version.
    /// </summary>
    public enum SqlVersion
    {
        /// <summary>
        /// Represents SQL Azure v12 (a.k.a SQL Database, DBaaS)
        /// </summary>
        SqlAzureV12 = -120,
        /// <summary>
        /// Represents SQL Azure v11 (a.k.a SQL Azure)
        /// </summary>
        SqlAzure = -110,
        Sql7 = 70,
        Sql2000 = 80,
        Sql2005 = 90,
        Sql2008 = 100,
        Sql2011 = 110,
        Sql2014 = 120,
        Sql2016 = 130,
        Sql2017 = 140,
        SqlVnext = 150,
        Sql80 = Sql2000,
        Sql09 = Sql2005,
        Sql90 = Sql2005,
        Sql100 = Sql2008,
        Sql110 = Sql2011,
        Sql2012 = Sql2011,
        Sql120 = Sql2014,
        Sql130 = Sql2016,
        Sql140 = Sql2017
    }
}
