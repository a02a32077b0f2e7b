namespace SelsaRen.Trigger.Core
{
    public enum SqlVersion
    {
        Sql7,
        Sql2000,
        Sql2005,
        Sql2008,
        Sql2011,
        Sql2014,
        SqlAzure
    }
}
