/*
 * Gives [sys].[availability_databases_cluster] its name, ID, type code, flags and three column
 * numbers as compile-time constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAvailabilityDatabasesClusterTraits
    {
        public const string FULL_NAME  = "[sys].[availability_databases_cluster]";
        /// <summary>
        /// A large negative literal like those of the INFORMATION_SCHEMA classes, rather than the
        /// small ones of the sys.all_ and assembly classes; nothing derives it.
        /// </summary>
        public const Int32  ID  = -427423982;
        public const string SCHEMA  = "sys";
        public const string NAME  = "availability_databases_cluster";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        public const Int32  GROUP_ID_COLUMN_ID = 1;
        public const Int32  GROUP_DATABASE_ID_COLUMN_ID = 2;
        public const Int32  DATABASE_NAME_COLUMN_ID = 3;

        #endregion
    }
}
