/*
 * Constants identifying the [sys].[sysdbfiles] system table (ID 20, type S, all flags true) and
 * ordinals 1 to 4 for its listed columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysdbfilesTraits
    {
        public const string FULL_NAME="[sys].[sysdbfiles]";
        public const int ID=20;
        public const string SCHEMA="sys";
        public const string NAME="sysdbfiles";
        public const string TYPE="S";
        public const bool IS_SYSTEM_TABLE=true;
        public const bool IS_TABLE=true;
        public const bool IS_FAKE_TABLE=true;
        public const bool IS_TABLE_FUNCTION=true;

        public const int DBFRAGID_COLUMN_ID=1;
        /// <summary>
        /// FILEID is 2 here but 4 in SysSysbrickfilesTraits.
        /// </summary>
        public const int FILEID_COLUMN_ID=2;
        public const int FILEGUID_COLUMN_ID=3;
        public const int PNAME_COLUMN_ID=4;
    }
}
