/*
 * Names the catalog object [sys].[sysxmitbody] and gives constant ordinals, numbered 1 to 3, for
 * its three columns from MSGREF through MSGBODY.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSysxmitbodyTraits
    {
        public const string FULL_NAME = "[sys].[sysxmitbody]";
        public const Int32 ID = 87;
        public const string SCHEMA = "sys";
        public const string NAME = "sysxmitbody";
        /// <summary>
        /// Type code "S" goes with the four flags below, which are all true for this object.
        /// </summary>
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const Int32 MSGREF_COLUMN_ID = 1;
        public const Int32 COUNT_COLUMN_ID = 2;
        public const Int32 MSGBODY_COLUMN_ID = 3;
    }
}
