/*
 * Maps an SSAS object type to three text forms: a directory name for output files, a plural name
 * for the tree, and a singular label for page headers. Each method handles the same six types and
 * returns "Unknown" for any other value.
 */
using SelsaRen.Common.Documenter.Enums;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// SSAS object utility methods
    /// </summary>
    public class SsasObjectUtil
    {
        /// <summary>
        /// Returns the name of the directory to put object dump files in
        /// </summary>
        public static string GetSsasObjectTypeDirectoryString(SsasObjectType objectType)
        {
            // For example, MiningStructure gives "MiningStructures". Any value outside the six
            // cases gives "Unknown", so such types would share one directory name.
            switch (objectType)
            {
                case SsasObjectType.DataSource:
                    return "DataSources";
                case SsasObjectType.DataSourceView:
                    return "DataSourceViews";
                case SsasObjectType.Cube:
                    return "Cubes";
                case SsasObjectType.Dimension:
                    return "Dimensions";
                case SsasObjectType.MiningStructure:
                    return "MiningStructures";
                case SsasObjectType.Role:
                    return "Roles";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Returns the plural name of the object type as shown in the tree
        /// </summary>
        public static string GetSsasObjectTypePluralString(SsasObjectType objectType)
        {
            // For every listed type this returns the same string as
            // GetSsasObjectTypeDirectoryString. Changing one method without the other makes the
            // tree and directory names differ.
            switch (objectType)
            {
                case SsasObjectType.DataSource:
                    return "DataSources";
                case SsasObjectType.DataSourceView:
                    return "DataSourceViews";
                case SsasObjectType.Cube:
                    return "Cubes";
                case SsasObjectType.Dimension:
                    return "Dimensions";
                case SsasObjectType.MiningStructure:
                    return "MiningStructures";
                case SsasObjectType.Role:
                    return "Roles";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Converts a type @ objectType to its string representation
        /// </summary>
        public static string GetSsasObjectTypeString(SsasObjectType objectType)
        {
            // Gives the singular label used in page headers and footers. For example, Role gives
            // "Role" and DataSourceView gives "Data source view".
            switch (objectType)
            {
                case SsasObjectType.DataSource:
                    return "Data source";
                case SsasObjectType.DataSourceView:
                    return "Data source view";
                case SsasObjectType.Cube:
                    return "Cube";
                case SsasObjectType.Dimension:
                    return "Dimension";
                case SsasObjectType.MiningStructure:
                    return "Mining structure";
                case SsasObjectType.Role:
                    return "Role";
                default:
                    return "Unknown";
            }
        }
    }
}
