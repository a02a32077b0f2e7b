/*
 * Collects the details of one framework-object operation and sends them to a telemetry feature
 * sensor when disposed. Callers create it (usually in a using block), set the model, version,
 * action, status and error properties while working, then Dispose copies them into a string
 * dictionary, hands it to the sensor and disposes the sensor. Values set after Dispose are not
 * passed on by this class.
 */
using System;
using System.Collections.Generic;
using System.Management;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC.Enums;

namespace SelsaRen.SourceControl.Domain.Telemetry
{
    public class FrameworkSensor: IDisposable
    {
        public DatabaseModel Model { get; set; } = DatabaseModel.Dedicated;
        public string Action { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = string.Empty;

        public FrameworkSensor()
        {
            Sensor = new FeatureSensor("Framework", "CreateFrameworkObjects");
        }

        private FeatureSensor Sensor { get; }
        public string Version { get; set; }
        public bool Status { get; set; }
        public bool PermissionsAreMissing { get; set; }

        private void AddAdditionalData()
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                {"DatabaseModel",Model == DatabaseModel.Dedicated ? "Dedicated": "Shared"},
                {"Version",  !string.IsNullOrEmpty(Version)? Version:string.Empty},
                {"Action",  !string.IsNullOrEmpty(Action)? Action:string.Empty},
                {"Status",  Status.ToString()},
            };

            // The permission and error keys are added only when set, so a missing key stands for
            // false or an empty message.
            if (PermissionsAreMissing)
            {
                data.Add("PermissionsAreMissing",  PermissionsAreMissing.ToString());
            }
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                data.Add("ErrorMessage",  ErrorMessage);
            }
            
            Sensor.AddData(data);
        }

        public void Dispose()
        {
            AddAdditionalData();
            Sensor.Dispose();
        }
    }
}
