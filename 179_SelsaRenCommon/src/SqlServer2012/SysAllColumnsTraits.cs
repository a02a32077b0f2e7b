/*
 * Holds constants for [sys].[all_columns]: its bracketed name and name parts, an ID, a type code,
 * four flags and a 1-based number for each of its 25 columns. The class has no methods or state,
 * and callers read the fields directly. Each const is inlined into the calling code at compile
 * time, so a value changed here reaches other assemblies only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAllColumnsTraits
    {
        public const string FULL_NAME  = "[sys].[all_columns]";
        /// <summary>
        /// A small negative literal, unlike the large negative IDs of the INFORMATION_SCHEMA
        /// classes; the code gives no rule that derives either kind.
        /// </summary>
        public const Int32  ID  = -103;
        public const string SCHEMA  = "sys";
        public const string NAME  = "all_columns";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// OBJECT_ID comes first here, while all_objects puts NAME at 1 and OBJECT_ID at 2, so the
        /// same constant name can hold a different number from class to class.
        /// </summary>
        public const Int32  OBJECT_ID_COLUMN_ID = 1;
        public const Int32  NAME_COLUMN_ID = 2;
        /// <summary>
        /// This is the number of the column whose values are themselves column numbers; that column
        /// sits at position 3.
        /// </summary>
        public const Int32  COLUMN_ID_COLUMN_ID = 3;
        public const Int32  SYSTEM_TYPE_ID_COLUMN_ID = 4;
        public const Int32  USER_TYPE_ID_COLUMN_ID = 5;
        public const Int32  MAX_LENGTH_COLUMN_ID = 6;
        public const Int32  PRECISION_COLUMN_ID = 7;
        public const Int32  SCALE_COLUMN_ID = 8;
        public const Int32  COLLATION_NAME_COLUMN_ID = 9;
        public const Int32  IS_NULLABLE_COLUMN_ID = 10;
        public const Int32  IS_ANSI_PADDED_COLUMN_ID = 11;
        public const Int32  IS_ROWGUIDCOL_COLUMN_ID = 12;
        public const Int32  IS_IDENTITY_COLUMN_ID = 13;
        public const Int32  IS_COMPUTED_COLUMN_ID = 14;
        public const Int32  IS_FILESTREAM_COLUMN_ID = 15;
        public const Int32  IS_REPLICATED_COLUMN_ID = 16;
        public const Int32  IS_NON_SQL_SUBSCRIBED_COLUMN_ID = 17;
        public const Int32  IS_MERGE_PUBLISHED_COLUMN_ID = 18;
        public const Int32  IS_DTS_REPLICATED_COLUMN_ID = 19;
        public const Int32  IS_XML_DOCUMENT_COLUMN_ID = 20;
        public const Int32  XML_COLLECTION_ID_COLUMN_ID = 21;
        public const Int32  DEFAULT_OBJECT_ID_COLUMN_ID = 22;
        public const Int32  RULE_OBJECT_ID_COLUMN_ID = 23;
        public const Int32  IS_SPARSE_COLUMN_ID = 24;
        public const Int32  IS_COLUMN_SET_COLUMN_ID = 25;

        #endregion
    }
}
