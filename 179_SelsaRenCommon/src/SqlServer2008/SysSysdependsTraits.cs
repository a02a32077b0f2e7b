/*
 * Constants identifying the [sys].[sysdepends] view and numbering its eleven columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysdependsTraits
    {
        public const string FULL_NAME = "[sys].[sysdepends]";
        /// <summary>
        /// Decimal -130, between syscomments at -129 and sysforeignkeys at -131.
        /// </summary>
        public const int ID = -0000000130;

        public const string SCHEMA = "sys";
        public const string NAME = "sysdepends";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// ID and DEPID take ordinals 1 and 2 while NUMBER and DEPNUMBER take 3 and 4; mixing up
        /// the pairs reads the wrong column.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int DEPID_COLUMN_ID = 2;
        public const int NUMBER_COLUMN_ID = 3;
        public const int DEPNUMBER_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int DEPTYPE_COLUMN_ID = 6;
        public const int DEPDBID_COLUMN_ID = 7;
        public const int DEPSITEID_COLUMN_ID = 8;
        public const int SELALL_COLUMN_ID = 9;
        public const int RESULTOBJ_COLUMN_ID = 10;
        public const int READOBJ_COLUMN_ID = 11;
    }
}
