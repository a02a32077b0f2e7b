/*
 * Provides const metadata for sys.selective_xml_index_namespaces: quoted and split names, an ID, a
 * type code, kind flags set to false and five column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[selective_xml_index_namespaces] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysSelectiveXmlIndexNamespacesTraits
    {
        public const string FULL_NAME = "[sys].[selective_xml_index_namespaces]";

        public const int ID = -550;

        public const string SCHEMA = "sys";
        public const string NAME = "selective_xml_index_namespaces";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// OBJECT_ID at 1 and INDEX_ID at 2 hold the same positions in the selective XML index
        /// paths traits, while the remaining positions differ between the two classes.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int INDEX_ID_COLUMN_ID = 2;
        public const int IS_DEFAULT_URI_COLUMN_ID = 3;
        public const int URI_COLUMN_ID = 4;
        public const int PREFIX_COLUMN_ID = 5;
    }

}
