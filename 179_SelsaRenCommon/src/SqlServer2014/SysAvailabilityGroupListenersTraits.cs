/*
 * Gives the sys.availability_group_listeners view a fixed name and numbers its six columns from 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysAvailabilityGroupListenersTraits
    {
        public const string FULL_NAME = "[sys].[availability_group_listeners]";
        public const int ID = -272908812;
        public const string SCHEMA = "sys";
        public const string NAME = "availability_group_listeners";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Here GROUP_ID is 1 and LISTENER_ID is 2. In
        /// SysAvailabilityGroupListenerIpAddressesTraits, LISTENER_ID is 1, so the same name does
        /// not carry the same number across views.
        /// </summary>
        public const int GROUP_ID_COLUMN_ID = 1;
        public const int LISTENER_ID_COLUMN_ID = 2;
        public const int DNS_NAME_COLUMN_ID = 3;
        public const int PORT_COLUMN_ID = 4;
        public const int IS_CONFORMANT_COLUMN_ID = 5;
        public const int IP_CONFIGURATION_STRING_FROM_CLUSTER_COLUMN_ID = 6;
    }
}
