/*
 * Names [sys].[assembly_files] and numbers its four columns from 1 in compile-time constants,
 * alongside the usual ID, type code and flags.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAssemblyFilesTraits
    {
        public const string FULL_NAME  = "[sys].[assembly_files]";
        public const Int32  ID  = -431;
        public const string SCHEMA  = "sys";
        public const string NAME  = "assembly_files";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// Numbers are contiguous from 1 to 4; CONTENT_COLUMN_ID = 4 is the last one and equals the
        /// column count.
        /// </summary>
        public const Int32  ASSEMBLY_ID_COLUMN_ID = 1;
        public const Int32  NAME_COLUMN_ID = 2;
        public const Int32  FILE_ID_COLUMN_ID = 3;
        public const Int32  CONTENT_COLUMN_ID = 4;

        #endregion
    }
}
