/*
 * Describes [sys].[via_endpoints] at compile time: its name parts, ID -229, type "V" with all four
 * flags false, and eleven column ordinals.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysViaEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[via_endpoints]";
        /// <summary>
        /// ID -229 is one below the -228 used by SysTcpEndpointsTraits.
        /// </summary>
        public const Int32 ID = -229;
        public const string SCHEMA = "sys";
        public const string NAME = "via_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 NAME_COLUMN_ID = 1;
        public const Int32 ENDPOINT_ID_COLUMN_ID = 2;
        public const Int32 PRINCIPAL_ID_COLUMN_ID = 3;
        public const Int32 PROTOCOL_COLUMN_ID = 4;
        public const Int32 PROTOCOL_DESC_COLUMN_ID = 5;
        public const Int32 TYPE_COLUMN_ID = 6;
        public const Int32 TYPE_DESC_COLUMN_ID = 7;
        public const Int32 STATE_COLUMN_ID = 8;
        public const Int32 STATE_DESC_COLUMN_ID = 9;
        public const Int32 IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        /// <summary>
        /// DISCRIMINATOR takes 11, the ordinal that SysTcpEndpointsTraits gives to PORT. Code
        /// shared between the two endpoint classes can therefore rely only on ordinals 1 to 10.
        /// </summary>
        public const Int32 DISCRIMINATOR_COLUMN_ID = 11;
    }
}
