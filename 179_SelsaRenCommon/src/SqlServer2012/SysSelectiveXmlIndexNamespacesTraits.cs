using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[selective_xml_index_namespaces] object
    /// </summary>
    public static class SysSelectiveXmlIndexNamespacesTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[selective_xml_index_namespaces]";
        /// <summary>
        /// This negative id sits next to the one for selective_xml_index_paths (-528). The two
        /// views are separate objects and their ids must not be swapped.
        /// </summary>
        public const Int32 ID = (Int32)(-529);
        public const String SCHEMA = "sys";
        public const String NAME = "selective_xml_index_namespaces";
        /// <summary>
        /// View type code. All four flags stay false to match it.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 5 are contiguous. object_id and index_id together identify the index that owns
        /// each namespace row.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for object_id column of [sys].[selective_xml_index_namespaces]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for index_id column of [sys].[selective_xml_index_namespaces]
        /// </summary>
        public const Int32 INDEX_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for is_default_uri column of [sys].[selective_xml_index_namespaces]
        /// </summary>
        public const Int32 IS_DEFAULT_URI_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for uri column of [sys].[selective_xml_index_namespaces]
        /// </summary>
        public const Int32 URI_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for prefix column of [sys].[selective_xml_index_namespaces]
        /// </summary>
        public const Int32 PREFIX_COLUMN_ID = 5;
    }
}
