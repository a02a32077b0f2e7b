using System;
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2012
{
    /// <summary>
    /// Structure with names for [sys].[securable_classes] object
    /// </summary>
    public static class SysSecurableClassesTraits
    {
        /// <summary>
        /// Same name as SCHEMA and NAME joined with brackets; keep the three in step.
        /// </summary>
        public const string FULL_NAME = "[sys].[securable_classes]";
        /// <summary>
        /// This id is far larger in magnitude than its neighbours, but it is still a negative
        /// system id. Compare it as a full Int32 and never narrow it.
        /// </summary>
        public const Int32 ID = (Int32)(-595552097);
        public const String SCHEMA = "sys";
        public const String NAME = "securable_classes";
        /// <summary>
        /// View type code. It is consistent with all four flags below being false.
        /// </summary>
        public const String TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        /// <summary>
        /// Only two columns: class_desc is id 1 and class is id 2, so the description comes before
        /// the code here, unlike in other views.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column ID for class_desc column of [sys].[securable_classes]
        /// </summary>
        public const Int32 CLASS_DESC_COLUMN_ID = 1;

        /// <summary>
        /// Column ID for class column of [sys].[securable_classes]
        /// </summary>
        public const Int32 CLASS_COLUMN_ID = 2;
    }
}
