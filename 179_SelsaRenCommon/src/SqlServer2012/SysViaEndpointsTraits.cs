/*
 * Holds compile-time constants for the view [sys].[via_endpoints]: its quoted full name, schema,
 * name, type code, object id, kind flags, and the 1-based ordinals of its eleven columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysViaEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[via_endpoints]";
        public const int ID = -229;
        public const string SCHEMA = "sys";
        public const string NAME = "via_endpoints";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int NAME_COLUMN_ID = 1;
        public const int ENDPOINT_ID_COLUMN_ID = 2;
        public const int PRINCIPAL_ID_COLUMN_ID = 3;
        public const int PROTOCOL_COLUMN_ID = 4;
        public const int PROTOCOL_DESC_COLUMN_ID = 5;
        /// <summary>
        /// TYPE_COLUMN_ID is ordinal 6 within the view, not the view's TYPE code "V"; each code
        /// column here is followed by its matching _DESC column.
        /// </summary>
        public const int TYPE_COLUMN_ID = 6;
        public const int TYPE_DESC_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
        public const int DISCRIMINATOR_COLUMN_ID = 11;
    }
}
