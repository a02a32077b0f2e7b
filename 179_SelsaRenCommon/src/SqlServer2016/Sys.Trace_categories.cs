/*
 * Identifies [sys].[trace_categories] with constants and gives the 1-based ordinals of its three
 * columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTraceCategoriesTraits
    {
        public const string FULL_NAME = "[sys].[trace_categories]";
        /// <summary>
        /// ID is a large negative value, yet it lies well inside the Int32 range, so the declared
        /// type holds it without overflow.
        /// </summary>
        public const Int32 ID = -255560655;
        public const string SCHEMA = "sys";
        public const string NAME = "trace_categories";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 CATEGORY_ID_COLUMN_ID = 1;
        public const Int32 NAME_COLUMN_ID = 2;
        public const Int32 TYPE_COLUMN_ID = 3;
    }
}
