/*
 * Constants identifying the [sys].[sysendpts] system table, its classification flags and the
 * ordinals of its twenty columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysendptsTraits
    {
        public const string FULL_NAME = "[sys].[sysendpts]";
        public const int ID = +0000000056;

        public const string SCHEMA = "sys";
        public const string NAME = "sysendpts";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals run 1 to 20 without gaps, so the last, AUTHTYPE_COLUMN_ID, equals the number of
        /// ordinals declared.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int PROTOCOL_COLUMN_ID = 3;
        /// <summary>
        /// TYPE_COLUMN_ID (4) is a column ordinal, while the class-level TYPE is the string "S" for
        /// the object kind; TYPEINT_COLUMN_ID at 9 is a separate column.
        /// </summary>
        public const int TYPE_COLUMN_ID = 4;
        public const int BSTAT_COLUMN_ID = 5;
        public const int AFFINITY_COLUMN_ID = 6;
        public const int PSTAT_COLUMN_ID = 7;
        public const int TSTAT_COLUMN_ID = 8;
        public const int TYPEINT_COLUMN_ID = 9;
        public const int PORT1_COLUMN_ID = 10;
        public const int PORT2_COLUMN_ID = 11;
        public const int SITE_COLUMN_ID = 12;
        public const int DFLTNS_COLUMN_ID = 13;
        public const int WSDLPROC_COLUMN_ID = 14;
        public const int DFLTDB_COLUMN_ID = 15;
        public const int AUTHREALM_COLUMN_ID = 16;
        public const int DFLTDM_COLUMN_ID = 17;
        public const int MAXCONN_COLUMN_ID = 18;
        public const int ENCALG_COLUMN_ID = 19;
        public const int AUTHTYPE_COLUMN_ID = 20;
    }
}
