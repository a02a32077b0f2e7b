/*
 * Holds constants for [sys].[assembly_references]: its names, ID, type code and flags, and just
 * two column numbers, 1 and 2.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAssemblyReferencesTraits
    {
        public const string FULL_NAME  = "[sys].[assembly_references]";
        public const Int32  ID  = -432;
        public const string SCHEMA  = "sys";
        public const string NAME  = "assembly_references";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// ASSEMBLY_ID is 1 and REFERENCED_ASSEMBLY_ID is 2, so REFERENCED_ASSEMBLY_ID_COLUMN_ID is
        /// also the column count.
        /// </summary>
        public const Int32  ASSEMBLY_ID_COLUMN_ID = 1;
        public const Int32  REFERENCED_ASSEMBLY_ID_COLUMN_ID = 2;

        #endregion
    }
}
