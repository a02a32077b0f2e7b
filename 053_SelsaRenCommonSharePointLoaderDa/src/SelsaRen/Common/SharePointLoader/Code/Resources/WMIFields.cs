/*
 * Holds WMI property names and WQL query strings for reading machine facts such as processors,
 * memory, disks, network addresses, installed software, updates and administrators. Queries
 * containing {0} are string.Format templates, filled with a property list or, for the
 * administrators query, a domain.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
    public static class WMIFields
        {
            public static string AddressWidth = "AddressWidth";
            public static string Caption = "Caption";
            public static string IPAddress = "IPAddress";
            public static string TotalPhysicalMemory = "TotalPhysicalMemory";
        }

        public static class WMIQueries
        {
            public static string AdministratorsQuery = "SELECT PartComponent FROM Win32_GroupUser WHERE GroupComponent = \"Win32_Group.Domain='{0}',Name='Administrators'\"";
            /// <summary>
            /// Templates like this one take a field from WMIFields as {0}. For example, formatting
            /// with AddressWidth gives SELECT AddressWidth FROM CIM_Processor.
            /// </summary>
            public static string CIMProcessorQuery = "SELECT {0} FROM CIM_Processor";
            public static string ComputerSystemQuery = "SELECT {0} FROM Win32_ComputerSystem";
            public static string DisksQuery = "Select Caption, Name, FreeSpace, Size, VolumeName from Win32_LogicalDisk where DriveType = 3";
            public static string NetworkAdapterConfigQuery = "Select {0} from Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'True'";
            public static string OperatingSystemQuery = "SELECT {0} FROM Win32_OperatingSystem";
            public static string ProcessorsQuery = "Select AddressWidth, Manufacturer, MaxClockSpeed, Name, NumberOfCores from Win32_Processor";
            public static string SoftwareQuery = "Select Name, Version, Vendor, InstallDate from Win32_Product";
            public static string UpdatesQuery = "Select *  from Win32_quickfixengineering";
        }
}
