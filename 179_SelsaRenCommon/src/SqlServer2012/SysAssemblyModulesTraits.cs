/*
 * Gives [sys].[assembly_modules] constants for its names, ID, type code, flags and six 1-based
 * column numbers.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAssemblyModulesTraits
    {
        public const string FULL_NAME  = "[sys].[assembly_modules]";
        public const Int32  ID  = -417;
        public const string SCHEMA  = "sys";
        public const string NAME  = "assembly_modules";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// OBJECT_ID and ASSEMBLY_ID take 1 and 2, and ASSEMBLY_CLASS and ASSEMBLY_METHOD take 3
        /// and 4; the last two share names with the final two of SysAllSqlModulesTraits but not
        /// their numbers.
        /// </summary>
        public const Int32  OBJECT_ID_COLUMN_ID = 1;
        public const Int32  ASSEMBLY_ID_COLUMN_ID = 2;
        public const Int32  ASSEMBLY_CLASS_COLUMN_ID = 3;
        public const Int32  ASSEMBLY_METHOD_COLUMN_ID = 4;
        public const Int32  NULL_ON_NULL_INPUT_COLUMN_ID = 5;
        public const Int32  EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 6;

        #endregion
    }
}
