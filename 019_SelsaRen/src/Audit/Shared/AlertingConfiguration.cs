/*
 * Holds the alert monitors for one instance and carries them over WCF as a single string, because
 * the Alerts list itself is excluded from both XML and data contract serialization. Construction
 * fills Alerts with the instance's defaults. InitializeForInstance then records the instance, adds
 * missing default alerts for older configurations and stamps framework version 201501.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using SelsaRen.Audit.Shared.Alerts;

namespace SelsaRen.Audit.Shared
{
  [DataContract]
  public class AlertingConfiguration
  {
    /// <summary>
    /// Passes null, so InitializeForInstance returns at once and InstanceId and
    /// AlertsFrameworkVersion stay unset.
    /// </summary>
    public AlertingConfiguration()
      : this(null)
    {

    }

    public AlertingConfiguration(InstanceId instanceId)
    {
      Alerts = AlertsHelper.GetDefaultAlertsFor(instanceId).ToList();
      InitializeForInstance(instanceId);
    }

    [XmlIgnore]
    [IgnoreDataMember]
    public List<AlertsMonitor> Alerts { get; set; }

    [DataMember(Order = 201501)]
    public int AlertsFrameworkVersion { get; set; }

    [DataMember(Order = 201501)]
    public InstanceId InstanceId { get; set; }

    [DataMember]
    public string SerializedAlerts
    {
      get
      {
        m_serializedAlerts = AlertingWrapperForWCF.SerializeToString(Alerts);
        return m_serializedAlerts;
      }
      // DataContractSerializer skips constructors, so this setter is what fills Alerts on
      // deserialization; a null result becomes an empty list rather than leaving Alerts null.
      set
      {
        m_serializedAlerts = value;
        var alerts = AlertingWrapperForWCF.DeserializeFromString<List<AlertsMonitor>>(m_serializedAlerts);

        if (alerts != null)
        {
          Alerts = alerts;
        }
        else
        {
          Alerts = new List<AlertsMonitor>();
        }
      }
    }

    public void InitializeForInstance(InstanceId instanceId)
    {
      if (instanceId == null)
      {
        return;
      }

      InstanceId = instanceId;
      EnsureNewDefaultAlerts();
      AlertsFrameworkVersion = 201501;
    }

    private string m_serializedAlerts;

    private void EnsureNewDefaultAlerts()
    {
      var defaults = AlertsHelper.GetDefaultAlertsFor(InstanceId).ToList();

      // An empty Alerts list stays empty; defaults are merged only into a list that already has
      // entries.
      if (!Alerts.Any())
      {
        return;
      }

      // Only configurations saved before version 201501 get the two alerts with these fixed Guids.
      // Each is added only when it is absent and found among the defaults.
      if (AlertsFrameworkVersion < 201501)
      {
        var networkAlertGuid = new System.Guid("b64fa092-d948-4625-a447-3265712d4421");
        var sqlAlertGuid = new System.Guid("29e45b0a-b854-43b1-9bb1-73c229a2c4fe");
        var networkAlertDefault = defaults.FirstOrDefault(a => a.Id == networkAlertGuid);
        var sqlAlertDefault = defaults.FirstOrDefault(a => a.Id == sqlAlertGuid);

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
