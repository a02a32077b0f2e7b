/*
 * Describes one device of a server and maps its device type to a relative image Uri.
 */
using SelsaRen.Monitor.Shared.Classes;
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class DeviceModel
    {

        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public string DeviceName { get; set; }
        public bool Enabled { get; set; }
        public MonitorDeviceType DeviceType { get; set; }

        /// <summary>
        /// For example, a PhysicalDisk device gives the PhysicalDisk Uri; any type without a case
        /// gives null, so views must allow for a missing image.
        /// </summary>
        public Uri Image
        {
            get
            {
                switch (DeviceType)
                {
                    case MonitorDeviceType.NetworkInterface:
                        return new Uri("NetworkDevice", UriKind.Relative);
                    case MonitorDeviceType.PhysicalDisk:
                        return new Uri("PhysicalDisk", UriKind.Relative);
                    case MonitorDeviceType.LogicalDisk:
                        return new Uri("LogicalDisk", UriKind.Relative);
                    default:
                        return null;
                }
            }
        }
    }
}
