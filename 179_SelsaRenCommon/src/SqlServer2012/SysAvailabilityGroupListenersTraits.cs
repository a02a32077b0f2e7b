/*
 * Names [sys].[availability_group_listeners] and fixes its ID, type code, flags and six 1-based
 * column numbers as constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAvailabilityGroupListenersTraits
    {
        public const string FULL_NAME  = "[sys].[availability_group_listeners]";
        public const Int32  ID  = -272908812;
        public const string SCHEMA  = "sys";
        public const string NAME  = "availability_group_listeners";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// GROUP_ID is 1 here and also 1 in SysAvailabilityDatabasesClusterTraits, while
        /// LISTENER_ID is 2 here but 1 in the IP address class;
        /// IP_CONFIGURATION_STRING_FROM_CLUSTER at 6 ends the list.
        /// </summary>
        public const Int32  GROUP_ID_COLUMN_ID = 1;
        public const Int32  LISTENER_ID_COLUMN_ID = 2;
        public const Int32  DNS_NAME_COLUMN_ID = 3;
        public const Int32  PORT_COLUMN_ID = 4;
        public const Int32  IS_CONFORMANT_COLUMN_ID = 5;
        public const Int32  IP_CONFIGURATION_STRING_FROM_CLUSTER_COLUMN_ID = 6;

        #endregion
    }
}
