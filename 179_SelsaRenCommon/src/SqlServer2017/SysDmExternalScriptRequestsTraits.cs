/*
 * Constants for the view [sys].[dm_external_script_requests], giving its bracketed and split
 * names, type "V", four flags set to false and four 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExternalScriptRequestsTraits
    {
        public const string FULL_NAME = "[sys].[dm_external_script_requests]";

        public const int ID = -611131535;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_external_script_requests";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The request id comes first at ordinal 1, which pushes LANGUAGE to 2, unlike the stats
        /// class where LANGUAGE is 1.
        /// </summary>
        public const Int32 EXTERNAL_SCRIPT_REQUEST_ID_COLUMN_ID = 1;

        public const Int32 LANGUAGE_COLUMN_ID = 2;

        public const Int32 DEGREE_OF_PARALLELISM_COLUMN_ID = 3;

        public const Int32 EXTERNAL_USER_NAME_COLUMN_ID = 4;
    }
}
