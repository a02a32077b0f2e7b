/*
 * Holds constants for the [sys].[via_endpoints] view: its bracketed full name, object ID, schema,
 * bare name, view type code, flags and one-based ordinals for its 11 columns, numbered in column
 * order.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysViaEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[via_endpoints]";

        public const Int32 ID = -229;

        public const string SCHEMA = "sys";

        public const string NAME = "via_endpoints";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        public const int NAME_COLUMN_ID = 1;

        public const int ENDPOINT_ID_COLUMN_ID = 2;

        public const int PRINCIPAL_ID_COLUMN_ID = 3;

        /// <summary>
        /// Each coded column is followed at the next ordinal by its description column: protocol 4
        /// and 5, type 6 and 7, state 8 and 9.
        /// </summary>
        public const int PROTOCOL_COLUMN_ID = 4;

        public const int PROTOCOL_DESC_COLUMN_ID = 5;

        public const int TYPE_COLUMN_ID = 6;

        public const int TYPE_DESC_COLUMN_ID = 7;

        public const int STATE_COLUMN_ID = 8;

        public const int STATE_DESC_COLUMN_ID = 9;

        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;

        public const int DISCRIMINATOR_COLUMN_ID = 11;

    }

}
