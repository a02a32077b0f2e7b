/*
 * String constants naming the source-control, data, database-script and migration-script folders
 * and the static-data script location.
 */
namespace SelsaRen.SourceControl.Domain
{
    public static class Paths
    {
        public const string SOURCE_CONTROL = "SourceControl";
        public const string DATA_FOLDER = "Data";
        public const string DATABASE_SCRIPTS = "DatabaseScripts";
        public const string MIGRATION_SCRIPTS = "MigrationScripts";
        public const string STATIC_DATA_SCRIPT_LOCATION = "StaticDataScriptLocation";
    }
}
