/*
 * Holds the identity of [sys].[sysxsrvs], with ID 43 and type "S", together with constant ordinals
 * for its ten columns, from ID at 1 to QUERYTIMEOUT at 10.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxsrvsTraits
    {
        public const string FULL_NAME = "[sys].[sysxsrvs]";
        public const Int32 ID = 43;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxsrvs";
        /// <summary>
        /// Every S-typed traits class here has all four boolean flags true, and every V-typed one
        /// has them all false.
        /// </summary>
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const Int32 ID_COLUMN_ID = 1;
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 PRODUCT_COLUMN_ID = 3;
        public const Int32 PROVIDER_COLUMN_ID = 4;
        public const Int32 STATUS_COLUMN_ID = 5;
        public const Int32 MODATE_COLUMN_ID = 6;
        public const Int32 CATALOG_COLUMN_ID = 7;
        public const Int32 CID_COLUMN_ID = 8;
        public const Int32 CONNECTTIMEOUT_COLUMN_ID = 9;
        public const Int32 QUERYTIMEOUT_COLUMN_ID = 10;
    }
}
