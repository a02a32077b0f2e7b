using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[server_assembly_modules] object
    /// </summary>
    public static class SysServerAssemblyModulesTraits
    {
        /// <summary>
        /// Keep equal to the bracketed join of SCHEMA and NAME.
        /// </summary>
        public const string FULL_NAME = "[sys].[server_assembly_modules]";
        /// <summary>
        /// A negative system id, compiled into every caller as a constant.
        /// </summary>
        public const Int32 ID = (Int32)(-239);
        public const String SCHEMA = "sys";
        public const String NAME = "server_assembly_modules";
        /// <summary>
        /// View type code, consistent with the four false flags.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Ids 1 to 5 are contiguous. execute_as_principal_id is id 5 here and also id 5 in
        /// server_sql_modules, but that match holds for those two views only.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for object_id column of [sys].[server_assembly_modules]
        /// </summary>
        public const Int32 OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for assembly_id column of [sys].[server_assembly_modules]
        /// </summary>
        public const Int32 ASSEMBLY_ID_COLUMN_ID = 2;

        /// <summary>
        /// Column ID for assembly_class column of [sys].[server_assembly_modules]
        /// </summary>
        public const Int32 ASSEMBLY_CLASS_COLUMN_ID = 3;

        /// <summary>
        /// Column ID for assembly_method column of [sys].[server_assembly_modules]
        /// </summary>
        public const Int32 ASSEMBLY_METHOD_COLUMN_ID = 4;

        /// <summary>
        /// Column ID for execute_as_principal_id column of [sys].[server_assembly_modules]
        /// </summary>
        public const Int32 EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
    }
}
