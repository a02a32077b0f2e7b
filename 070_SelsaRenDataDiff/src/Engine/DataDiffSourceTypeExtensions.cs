/*
 * Maps each DataDiffSourceType value to the display name used for that kind of compared source,
 * such as "Script folder".
 */
namespace SelsaRen.DataDiff.Engine
{
    public static class DataDiffSourceTypeExtensions
    {
        public static string AsDataSourceTypeName(this DataDiffSourceType type)
        {
            switch (type)
            {
                case DataDiffSourceType.Database:
                    return "Database";

                case DataDiffSourceType.Snapshot:
                    return "Snapshot";

                case DataDiffSourceType.Backup:
                    return "Backup";

                case DataDiffSourceType.SourceControl:
                    return "Source control";

                case DataDiffSourceType.ScriptFolder:
                    return "Script folder";

                // Values not listed, such as casts of undefined integers, map to an empty string
                // instead of throwing.
                default:
                    return "";
            }
        }
    }
}
