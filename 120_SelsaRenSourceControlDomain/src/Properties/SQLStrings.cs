namespace SelsaRen.SourceControl.Domain.Properties
{
    /// <summary>
    /// Names of the in-database framework objects that the domain's own SQL names (see SQLScripts).
    /// </summary>
    internal static class SQLStrings
    {
        internal static string SHARED_SCHEMA_NAME => "SelsaRen_SourceControl";

        internal static string SHARED_OBJECTS_TABLE_NAME => "Objects";

        internal static string SHARED_LOG_TABLE_NAME => "ChangeLog";

        internal static string COL_OBJNAME => "ObjectName";

        internal static string COL_OBJTYPE => "ObjectType";

        internal static string COL_SCHEMANAME => "SchemaName";

        internal static string COL_DATABASENAME => "DatabaseName";
    }
}
