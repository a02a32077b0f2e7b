/*
 * Names the view [sys].[time_zone_info], with ID -580, and gives ordinals 1 to 3 for NAME,
 * CURRENT_UTC_OFFSET and IS_CURRENTLY_DST.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTimeZoneInfoTraits
    {
        public const string FULL_NAME = "[sys].[time_zone_info]";
        /// <summary>
        /// ID is the object's own number. The *_COLUMN_ID values below count columns within the
        /// object, starting from 1.
        /// </summary>
        public const Int32 ID = -580;
        public const string SCHEMA = "sys";
        public const string NAME = "time_zone_info";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 CURRENT_UTC_OFFSET_COLUMN_ID = 2;
        public const Int32 IS_CURRENTLY_DST_COLUMN_ID = 3;
    }
}
