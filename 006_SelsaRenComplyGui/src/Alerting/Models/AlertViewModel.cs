using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.Models
{
    public class AlertViewModel : NotifyPropertyChanged<AlertViewModel>, ICloneable
    {
        public AlertViewModel(AlertsMonitor alert)
        {
            Alert = alert;
        }

        public AlertsMonitor Alert { get; private set; }

        public AlertType Type
        {
            get { return Alert.AlertType; }
        }

        public string AlertBaseType
        {
            get { return Type.IsSystemAlert() ? "System alerts" : "Auditing alerts"; }
        }

        public string Name
        {
            get { return Alert.Name; }
            set
            {
                Alert.Name = value;
                OnPropertyChanged(p => p.Name);
            }
        }

        public bool Enabled
        {
            get { return Alert.Enabled; }
            set
            {
                Alert.Enabled = value;
                OnPropertyChanged(p => p.Enabled);
            }
        }

        public string Description
        {
            get { return Alert.ToString(); }
        }

        public IEnumerable<InstanceId> AffectedServers
        {
            get { return Alert.Servers; }
        }

        public new void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }

        public object Clone()
        {
            var serializer = new DataContractSerializer(typeof(AlertsMonitor));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, Alert);
                stream.Position = 0;
                return new AlertViewModel((AlertsMonitor)serializer.ReadObject(stream));
            }
        }
    }
}
