/*
 * Describes sys.server_audit_specification_details with const values: quoted and split names, an
 * ID, a type code, kind flags and ten column positions.
 */
using System.Diagnostics.CodeAnalysis;



namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// Static class representing [sys].[server_audit_specification_details] view and its traits (columns, etc.).
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class SysServerAuditSpecificationDetailsTraits
    {
        public const string FULL_NAME = "[sys].[server_audit_specification_details]";

        public const int ID = -262;

        public const string SCHEMA = "sys";
        public const string NAME = "server_audit_specification_details";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SERVER_SPECIFICATION_ID is column 1 both here and in the audit specifications traits, so
        /// both views share the same leading column.
        /// </summary>
        public const int SERVER_SPECIFICATION_ID_COLUMN_ID = 1;
        public const int AUDIT_ACTION_ID_COLUMN_ID = 2;
        public const int AUDIT_ACTION_NAME_COLUMN_ID = 3;
        /// <summary>
        /// CLASS, CLASS_DESC, MAJOR_ID and MINOR_ID sit at 4 to 7 here but at 1 to 4 in the server
        /// permissions traits, so these positions cannot be reused across the two classes.
        /// </summary>
        public const int CLASS_COLUMN_ID = 4;
        public const int CLASS_DESC_COLUMN_ID = 5;
        public const int MAJOR_ID_COLUMN_ID = 6;
        public const int MINOR_ID_COLUMN_ID = 7;
        public const int AUDITED_PRINCIPAL_ID_COLUMN_ID = 8;
        public const int AUDITED_RESULT_COLUMN_ID = 9;
        public const int IS_GROUP_COLUMN_ID = 10;
    }

}
