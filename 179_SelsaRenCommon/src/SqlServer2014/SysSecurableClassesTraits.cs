/*
 * Lists const metadata for sys.securable_classes, including the positions of its two columns, for
 * callers to read with no setup.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[securable_classes] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysSecurableClassesTraits
    {
        public const string FULL_NAME = "[sys].[securable_classes]";

        public const int ID = -595552097;

        public const string SCHEMA = "sys";
        public const string NAME = "securable_classes";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The description column comes first at 1 and the code column second at 2, the reverse of
        /// the CLASS then CLASS_DESC order in the permission traits.
        /// </summary>
        public const int CLASS_DESC_COLUMN_ID = 1;
        public const int CLASS_COLUMN_ID = 2;
    }

}
