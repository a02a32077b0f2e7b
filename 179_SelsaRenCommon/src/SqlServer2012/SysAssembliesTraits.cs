/*
 * Holds constants for [sys].[assemblies]: bracketed and split names, an ID, a type code, flags and
 * the numbers of its ten columns, starting at 1.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAssembliesTraits
    {
        public const string FULL_NAME  = "[sys].[assemblies]";
        public const Int32  ID  = -430;
        public const string SCHEMA  = "sys";
        public const string NAME  = "assemblies";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        public const Int32  NAME_COLUMN_ID = 1;
        public const Int32  PRINCIPAL_ID_COLUMN_ID = 2;
        /// <summary>
        /// ASSEMBLY_ID is 3 here, 1 in SysAssemblyFilesTraits and SysAssemblyReferencesTraits, 2 in
        /// SysAssemblyModulesTraits and 15 in SysAssemblyTypesTraits, so its number depends on
        /// which class supplies it.
        /// </summary>
        public const Int32  ASSEMBLY_ID_COLUMN_ID = 3;
        public const Int32  CLR_NAME_COLUMN_ID = 4;
        public const Int32  PERMISSION_SET_COLUMN_ID = 5;
        public const Int32  PERMISSION_SET_DESC_COLUMN_ID = 6;
        public const Int32  IS_VISIBLE_COLUMN_ID = 7;
        public const Int32  CREATE_DATE_COLUMN_ID = 8;
        public const Int32  MODIFY_DATE_COLUMN_ID = 9;
        public const Int32  IS_USER_DEFINED_COLUMN_ID = 10;

        #endregion
    }
}
