/*
 * Holds constants for [sys].[availability_group_listener_ip_addresses]: its full and split name,
 * an ID, a type code, four flags and nine column numbers from 1.
 */
namespace SelsaRen.Common.SqlServer2012
{
    using System;
    using System.Linq;

    //Generated from Anchor model for database SQL
    public static class SysAvailabilityGroupListenerIpAddressesTraits
    {
        /// <summary>
        /// The longest FULL_NAME shown; it still follows "[" + SCHEMA + "].[" + NAME + "]" and must
        /// be edited together with NAME.
        /// </summary>
        public const string FULL_NAME  = "[sys].[availability_group_listener_ip_addresses]";
        public const Int32  ID  = -107098490;
        public const string SCHEMA  = "sys";
        public const string NAME  = "availability_group_listener_ip_addresses";
        public const string TYPE  = "V";
        public const Boolean  IS_SYSTEM_TABLE  = false;
        public const Boolean  IS_TABLE  = false;
        public const Boolean  IS_FAKE_TABLE  = false;
        public const Boolean  IS_TABLE_FUNCTION  = false;

        #region Columns

        /// <summary>
        /// LISTENER_ID at 1 shares its name with column 2 of SysAvailabilityGroupListenersTraits;
        /// STATE at 8 and STATE_DESC at 9 close the list.
        /// </summary>
        public const Int32  LISTENER_ID_COLUMN_ID = 1;
        public const Int32  IP_ADDRESS_COLUMN_ID = 2;
        public const Int32  IP_SUBNET_MASK_COLUMN_ID = 3;
        public const Int32  IS_DHCP_COLUMN_ID = 4;
        public const Int32  NETWORK_SUBNET_IP_COLUMN_ID = 5;
        public const Int32  NETWORK_SUBNET_PREFIX_LENGTH_COLUMN_ID = 6;
        public const Int32  NETWORK_SUBNET_IPV4_MASK_COLUMN_ID = 7;
        public const Int32  STATE_COLUMN_ID = 8;
        public const Int32  STATE_DESC_COLUMN_ID = 9;

        #endregion
    }
}
