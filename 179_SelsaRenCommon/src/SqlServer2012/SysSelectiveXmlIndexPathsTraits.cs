using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[selective_xml_index_paths] object
    /// </summary>
    public static class SysSelectiveXmlIndexPathsTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME; code may look the view up by either
        /// form.
        /// </summary>
        public const string FULL_NAME = "[sys].[selective_xml_index_paths]";
        /// <summary>
        /// A negative system object id, baked into callers at compile time.
        /// </summary>
        public const Int32 ID = (Int32)(-528);
        public const String SCHEMA = "sys";
        public const String NAME = "selective_xml_index_paths";
        /// <summary>
        /// "V" view type; the four flags below must stay false for a view.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// The 20 column ids run 1 to 20 without gaps. NAME_COLUMN_ID is 5 here, not 1, so name
        /// constants from other traits classes cannot be reused for this view. For example, with
        /// columns read in catalog order, is_singleton (20) is reader ordinal 19.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for object_id column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for index_id column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 INDEX_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for path_id column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 PATH_ID_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for path column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 PATH_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for name column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 NAME_COLUMN_ID = 5;

        /// <summary>
        /// Column ID for path_type column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 PATH_TYPE_COLUMN_ID = 6;

        /// <summary>
        /// Column ID for path_type_desc column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 PATH_TYPE_DESC_COLUMN_ID = 7;

        /// <summary>
        /// Column ID for xml_component_id column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 XML_COMPONENT_ID_COLUMN_ID = 8;

        /// <summary>
        /// Column ID for xquery_type_description column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 XQUERY_TYPE_DESCRIPTION_COLUMN_ID = 9;

        /// <summary>
        /// Column ID for is_xquery_type_inferred column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 IS_XQUERY_TYPE_INFERRED_COLUMN_ID = 10;

        /// <summary>
        /// Column ID for xquery_max_length column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 XQUERY_MAX_LENGTH_COLUMN_ID = 11;

        /// <summary>
        /// Column ID for is_xquery_max_length_inferred column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 IS_XQUERY_MAX_LENGTH_INFERRED_COLUMN_ID = 12;

        /// <summary>
        /// Column ID for is_node column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 IS_NODE_COLUMN_ID = 13;

        /// <summary>
        /// Column ID for system_type_id column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 SYSTEM_TYPE_ID_COLUMN_ID = 14;

        /// <summary>
        /// Column ID for user_type_id column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 USER_TYPE_ID_COLUMN_ID = 15;

        /// <summary>
        /// Column ID for max_length column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 MAX_LENGTH_COLUMN_ID = 16;

        /// <summary>
        /// Column ID for precision column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 PRECISION_COLUMN_ID = 17;

        /// <summary>
        /// Column ID for scale column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 SCALE_COLUMN_ID = 18;

        /// <summary>
        /// Column ID for collation_name column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 COLLATION_NAME_COLUMN_ID = 19;

        /// <summary>
        /// Column ID for is_singleton column of [sys].[selective_xml_index_paths]
        /// </summary>
        public const Int32 IS_SINGLETON_COLUMN_ID = 20;
    }
}
