/*
 * Holds the alert monitors configured for one instance and carries them across data-contract
 * serialization as a single string. Serializers ignore the live Alerts list. SerializedAlerts
 * serializes that list on each read; on write it deserializes the string and passes the result
 * through UpgradeAlerts to rewrite older alert settings. InitializeForInstance records the
 * instance and adds two default alerts missing from configurations below framework version 201501.
 * It then stamps that version, so the additions happen once per stored configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Shared
{
    [DataContract]
    public class AlertingConfiguration
    {
        /// <summary>
        /// Backing copy of the last serialized or assigned string; reads always rebuild it from
        /// Alerts.
        /// </summary>
        string m_serializedAlerts;

        public AlertingConfiguration():this(null)
        {
        }

        public AlertingConfiguration(InstanceId instanceId)
        {
            // Starts from the instance's default alerts; InitializeForInstance then sets
            // InstanceId and the version, or does nothing when instanceId is null.
            Alerts = AlertsHelper.GetDefaultAlertsFor(instanceId).ToList();
            InitializeForInstance(instanceId);
        }

        [IgnoreDataMember]
        [XmlIgnore]
        public List<AlertsMonitor> Alerts
        {
            get;
            set;
        }

        [DataMember(Order = 201501)]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public int AlertsFrameworkVersion
        {
            get;
            set;
        }

        [DataMember(Order = 201501)]
        public InstanceId InstanceId
        {
            get;
            set;
        }

        [DataMember]
        public string SerializedAlerts
        {
            get
            {
                // Serialized fresh on every read, so changes made directly to the Alerts list are
                // always reflected.
                m_serializedAlerts = AlertingWrapperForWCF.SerializeToString(Alerts).ToString();
                return m_serializedAlerts;
            }
            set
            {
                m_serializedAlerts = value;
                var deserializedAlerts = AlertingWrapperForWCF.DeserializeFromString<List<AlertsMonitor>>(m_serializedAlerts);
                // A null deserialization result leaves an empty list rather than null, so callers
                // can enumerate Alerts without a check.
                Alerts = deserializedAlerts != null ? UpgradeAlerts(deserializedAlerts).ToList() : new List<AlertsMonitor>();
            }
        }

        IEnumerable<AlertsMonitor> UpgradeAlerts(IEnumerable<AlertsMonitor> alerts)
        {
            var alertList = alerts.ToList();
            // Upgrade data alert types to single 'Data' type
            var genericDataAlerts = new List<AlertType>
            {
                AlertType.DataBackupRestore,
                AlertType.DataDbcc,
                AlertType.DataDdl,
                AlertType.DataDml,
                AlertType.DataError,
                AlertType.DataExecute,
                AlertType.DataQuery,
                AlertType.DataSecurity
            };
            
            foreach (var alert in alertList)
            {
                // The eight older Data* types collapse into AlertType.Data; alert objects are
                // changed in place and the same list is returned.
                if (genericDataAlerts.Contains(alert.AlertType))
                {
                    alert.AlertType = AlertType.Data;
                }

                // Upgrade alerts that are defined with the MaximumNetworkBlackout property to use thet TolerancePeriod property.
                var connectivityConfig = alert as ConnectivityMonitorCentral;
                // Only alerts whose tolerance is still 0 seconds are migrated, so an explicit
                // TolerancePeriod is never overwritten. Example: a MaximumNetworkBlackout of 90.7
                // seconds gives TolerancePeriod 90, because the cast drops the fraction.
                if (connectivityConfig != null && connectivityConfig.TolerancePeriod == 0 && connectivityConfig.ToleranceUnit == TimeUnit.Second && connectivityConfig.MaximumNetworkBlackout.TotalSeconds != 0)
                {
                    connectivityConfig.TolerancePeriod = (int)connectivityConfig.MaximumNetworkBlackout.TotalSeconds;
                }
            }

            return alertList;
        }

        public void InitializeForInstance(InstanceId instanceId)
        {
            if (instanceId == null)
            {
                return;
            }

            InstanceId = instanceId;
            EnsureNewDefaultAlerts();
            // Set after EnsureNewDefaultAlerts, so that call still sees the old version on this
            // pass, and later calls skip the additions.
            AlertsFrameworkVersion = 201501;
        }

        void EnsureNewDefaultAlerts()
        {
            var defaultAlerts = AlertsHelper.GetDefaultAlertsFor(InstanceId).ToList();
            
            // An empty list stays empty; defaults are added only to configurations that already
            // hold alerts.
            if (!Alerts.Any())
                return;

            if (AlertsFrameworkVersion < 201501)
            {
                var networkAlertGuid = new Guid("b64fa092-d948-4625-a447-3265712d4421");
                var sqlAlertGuid = new Guid("29e45b0a-b854-43b1-9bb1-73c229a2c4fe");

                var networkAlertDefault = defaultAlerts.FirstOrDefault(a => a.Id == networkAlertGuid);
                var sqlAlertDefault = defaultAlerts.FirstOrDefault(a => a.Id == sqlAlertGuid);

                // Each of the two defaults is added only if no alert with its Id exists and the
                // instance's default set contains it, so repeated runs add no duplicates.
                if (Alerts.All(a => a.Id != networkAlertGuid) && networkAlertDefault != null)
                {
                    Alerts.Add(networkAlertDefault);
                }

                if (Alerts.All(a => a.Id != sqlAlertGuid) && sqlAlertDefault != null)
                {
                    Alerts.Add(sqlAlertDefault);
                }
            }
        }
        
    }
}
