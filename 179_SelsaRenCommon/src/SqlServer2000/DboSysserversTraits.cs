/*
 * Records as constants the bracketed name, ID, schema, name, type code, four kind flags and
 * fifteen column ordinals of [dbo].[sysservers].
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysserversTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", here [dbo].[sysservers]; each is a separate
        /// literal, so they must be edited together.
        /// </summary>
        public const string FULL_NAME = "[dbo].[sysservers]";
        public const int ID = 40;
        public const string SCHEMA = "dbo";
        public const string NAME = "sysservers";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Numbered 1 upward without gaps to QUERYTIMEOUT_COLUMN_ID at 15; a new column in the
        /// middle would shift every later value.
        /// </summary>
        public const int SRVID_COLUMN_ID = 1;
        public const int SRVSTATUS_COLUMN_ID = 2;
        public const int SRVNAME_COLUMN_ID = 3;
        public const int SRVPRODUCT_COLUMN_ID = 4;
        public const int PROVIDERNAME_COLUMN_ID = 5;
        public const int DATASOURCE_COLUMN_ID = 6;
        public const int LOCATION_COLUMN_ID = 7;
        public const int PROVIDERSTRING_COLUMN_ID = 8;
        public const int SCHEMADATE_COLUMN_ID = 9;
        public const int TOPOLOGYX_COLUMN_ID = 10;
        public const int TOPOLOGYY_COLUMN_ID = 11;
        public const int CATALOG_COLUMN_ID = 12;
        public const int SRVCOLLATION_COLUMN_ID = 13;
        public const int CONNECTTIMEOUT_COLUMN_ID = 14;
        public const int QUERYTIMEOUT_COLUMN_ID = 15;
    }
}
