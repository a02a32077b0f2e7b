/*
 * Holds a measurement device's optional GUID and its name; the shorter constructors chain to the
 * two-argument one, leaving the missing values null.
 */
using System;

namespace SelsaRen.Monitor.Crd.Api
{
    [Serializable]
    public class MeasurmentDevices
    {
        public MeasurmentDevices(Guid? deviceId, string deviceName)
        {
            DeviceId = deviceId;
            DeviceName = deviceName;
        }

        public MeasurmentDevices(string deviceName) : this(null, deviceName)
        {

        }

        public MeasurmentDevices() : this(null, null)
        {

        }

        public Guid? DeviceId { get; set; }
        public string DeviceName { get; set; }
    }
}
