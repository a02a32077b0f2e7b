/*
 * Describes one device on a monitored parent as a serializable data contract record with no custom
 * equality. It holds the device name, its kind as a MonitorDeviceType, and whether it is enabled.
 */
using SelsaRen.Monitor.Shared.Classes;
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Monitor.Shared
{
    [Serializable]
    [DataContract]
    public sealed class MonitorDevices : MonitorPoco<MonitorDevices>, IParent, IEnabled
    {
        [DataMember]
        public override System.Guid Id { get; set; }
        [DataMember]
        public System.Guid ParentId { get; set; }
        [DataMember]
        public string DeviceName { get; set; }
        [DataMember]
        [Updatable]
        public bool Enabled { get; set; }
        [DataMember]
        public MonitorDeviceType DeviceType { get; set; }
        public MonitorDevices()
        {
        }
        /// <summary>
        /// Static, so it is shared by all instances and is not part of the serialized data.
        /// </summary>
        public static string TABLE_NAME = "SelsaRen.MonitorDevices";
    }
}
