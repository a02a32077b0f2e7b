/*
 * Provides constants for [sys].[all_parameters]: its names, ID, type code, flags and the 1-based
 * numbers of its fifteen columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAllParametersTraits
    {
        public const string FULL_NAME  = "[sys].[all_parameters]";
        public const Int32  ID  = -104;
        public const string SCHEMA  = "sys";
        public const string NAME  = "all_parameters";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Numbers 1 to 8 follow the same order as in SysAllColumnsTraits (OBJECT_ID, NAME, an id
        /// column, SYSTEM_TYPE_ID, USER_TYPE_ID, MAX_LENGTH, PRECISION, SCALE), but position 3 is
        /// PARAMETER_ID here and COLUMN_ID there.
        /// </summary>
        public const Int32  OBJECT_ID_COLUMN_ID = 1;
        public const Int32  NAME_COLUMN_ID = 2;
        public const Int32  PARAMETER_ID_COLUMN_ID = 3;
        public const Int32  SYSTEM_TYPE_ID_COLUMN_ID = 4;
        public const Int32  USER_TYPE_ID_COLUMN_ID = 5;
        public const Int32  MAX_LENGTH_COLUMN_ID = 6;
        public const Int32  PRECISION_COLUMN_ID = 7;
        public const Int32  SCALE_COLUMN_ID = 8;
        public const Int32  IS_OUTPUT_COLUMN_ID = 9;
        public const Int32  IS_CURSOR_REF_COLUMN_ID = 10;
        public const Int32  HAS_DEFAULT_VALUE_COLUMN_ID = 11;
        public const Int32  IS_XML_DOCUMENT_COLUMN_ID = 12;
        /// <summary>
        /// DEFAULT_VALUE is 13, two places after HAS_DEFAULT_VALUE at 11, with IS_XML_DOCUMENT
        /// between them; the list ends at IS_READONLY, 15.
        /// </summary>
        public const Int32  DEFAULT_VALUE_COLUMN_ID = 13;
        public const Int32  XML_COLLECTION_ID_COLUMN_ID = 14;
        public const Int32  IS_READONLY_COLUMN_ID = 15;

        #endregion
    }
}
