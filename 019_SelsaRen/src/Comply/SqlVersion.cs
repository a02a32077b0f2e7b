/*
 * Lists SQL Server releases with numeric values that increase by release, so they can be compared
 * numerically.
 */
namespace SelsaRen.Comply
{
    public enum SqlVersion
    {
        Unknown = 0,
        Sql7 = 70,
        Sql2000 = 80,
        Sql2005 = 90,
        Sql2008 = 100,
        Sql2008R2 = 105,
        Sql2012 = 110,
        Sql2014 = 120,
        Sql2016 = 130
    }
}
