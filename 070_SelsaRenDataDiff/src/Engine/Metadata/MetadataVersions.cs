namespace SelsaRen.DataDiff.Engine.Metadata
{
    /// <summary>
    /// Server and database versions as the scripting catalog reports them (major version times
    /// ten).
    /// </summary>
    public enum MetadataVersions
    {
        Sql7 = 70,
        Sql2000 = 80,
        Sql2005 = 90
    }
}
