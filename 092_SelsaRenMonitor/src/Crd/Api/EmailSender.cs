/*
 * Builds HTML e-mail bodies that describe monitoring alerts and sends them through one SMTP client
 * configured from the settings passed to the constructor. An instant body describes a single
 * alert. A delayed body walks the cached source tree, gathers the alerts under each machine or
 * server, and appends a header plus a per-metric summary table for each. Both read names, captions
 * and units from MonitorCache.Cache, so the referenced sources and measurements must already be
 * cached when a body is generated. SendMail and SendTestMessage turn text into a MailMessage
 * through CreateMailMessage and hand it to the shared client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD;
using SelsaRen.Monitor.Shared.CRD.Types;
using SelsaRen.Monitor.Shared.DotNet;

namespace SelsaRen.Monitor.Crd.Api
{
  /// <summary>
  /// Holds one SmtpClient for its whole lifetime, and every send goes through that client.
  /// </summary>
  public class EmailSender
  {
    /// <summary>
    /// Supplies host, port, SSL flag, credentials and the sender address; it is read again at send
    /// time for the From address.
    /// </summary>
    private readonly MonitorSmtpSettings m_settings;
    private SmtpClient m_sendMailClient;

    /// <summary>
    /// Display name paired with the configured sender address in every message's From header.
    /// </summary>
    private const string NAME_FROM = "SelsaRen Monitor";

    /// <summary>
    /// Configures the client once: host and port, then explicit credentials in place of default
    /// ones, then SSL, timeout and network delivery.
    /// </summary>
    public EmailSender(MonitorSmtpSettings settings)
    {
      m_settings = settings;
      m_sendMailClient = new SmtpClient(m_settings.Host, m_settings.Port);
      m_sendMailClient.UseDefaultCredentials = false;
      SetMailCredentials();
      m_sendMailClient.EnableSsl = m_settings.EnableSSL;
      // SmtpClient.Timeout is in milliseconds, so 100000 allows 100 seconds per send.
      m_sendMailClient.Timeout = 100000;
      m_sendMailClient.DeliveryMethod = SmtpDeliveryMethod.Network;
      // Mono's SmtpClient has no ServicePoint.
      if (Type.GetType("Mono.Runtime") == null)
      {
        // MaxIdleTime is in milliseconds, so an idle connection is dropped after 2 ms, and
        // ConnectionLimit 1 allows a single connection to the host at a time.
        m_sendMailClient.ServicePoint.MaxIdleTime = 2;
        m_sendMailClient.ServicePoint.ConnectionLimit = 1;
      }
    }

    /// <summary>
    /// Assigns credentials only when a user name or a password is set. Otherwise the client has
    /// none at all, because UseDefaultCredentials is false. An empty password stays null; a
    /// non-empty one is passed through DecryptPassword first.
    /// </summary>
    private void SetMailCredentials()
    {
      // Setup credentials if username \ password specified.
      if (!m_settings.UserName.IsNullOrEmpty() ||
          !m_settings.Password.IsNullOrEmpty())
      {
        string password = null;

        if (!string.IsNullOrEmpty(m_settings.Password))
        {
          password = m_settings.Password.DecryptPassword();
        }

        NetworkCredential credentials = new NetworkCredential(m_settings.UserName, password);
        m_sendMailClient.Credentials = credentials;
      }
    }

    /// <summary>
    /// Builds the single-alert body. Each Get* helper returns an empty string for a missing part,
    /// so the headline shows only what exists; for example machine "HOST", instance "SQL2" and
    /// database "Sales" give "server instance HOST\SQL2, [Sales]". The measurement is dereferenced
    /// directly, so its id is expected to be in the cache.
    /// </summary>
    public string GenerateInstantMailBody(Guid measurementId, MonitorAlert alert, double? value)
    {
      var sd = MonitorCache.Cache.SourceDescs.GetById(alert.SourceId);
      
      // An unknown source gives no availability-group prefix rather than failing.
      var agName = sd != null ? sd.AgName : string.Empty;

      var (machineName, serverName, databaseName, deviceName, tableName, indexName) = MonitorCache.Cache.GetParentsNames(alert.SourceId);
      
      var measurement = MonitorCache.Cache.Measurments.GetById(measurementId);

      var serverOrMachineName = GetMachineOrServerName(machineName, serverName);
      databaseName = GetDatabaseName(databaseName);
      deviceName = GetDeviceName(deviceName);
      indexName = GetIndexName(tableName, indexName);
      agName = GetAgName(agName);
      var unit = GetMetricUnit(measurement.UnitOfMeasurement);
      // Formatting of the raw value, including null, is left to SharedHelpers.GetDisplayedValue.
      var measuredValue = GetMeasuredValue(measurement.Id, alert.SourceId, value);
      
      var content =
        $@"<div style='font-family: Segoe UI; font-size: 10.5pt;'>
<p><b>{alert.Severity} alert is raised for {agName}{serverOrMachineName}{deviceName}{databaseName}{indexName}</b></p>
Metric '{measurement.Caption}'</br>
- Value: {measuredValue}{unit}</br>
- Measured at: {alert.TimeRaised}
</div>";
      return content;

    }

    /// <summary>
    /// Produces one section per machine or server that has alerts, with sources visited in ParentId
    /// order. Server sections gather alerts from the server itself, its children and its
    /// grandchildren. Machine sections gather alerts from the machine and its direct children.
    /// </summary>
    public string GenerateDelayedMailBody(IEnumerable<MonitorAlertData> alerts, DateTimeOffset lastEmailSentTime)
    {
      StringBuilder alertsMessage = new StringBuilder();

      // Sources of type NotSet are dropped before the walk, so alerts attached only to them never
      // appear.
      var sources = MonitorCache.Cache.SourceDescs.Values
        .Where(p => p.Type != MonitoredObjectType.NotSet)
        .OrderBy(x => x.ParentId)
        .ToList();

      foreach (var source in sources)
      {
        if (source.Type == MonitoredObjectType.Machine || source.Type == MonitoredObjectType.Server)
        {
          var currentAlerts = new List<MonitorAlertData>();

          if (source.Type == MonitoredObjectType.Server)
          {
            // Direct children of the server, whose own alerts are collected here.
            var databases = sources.Where(i => i.ParentId == source.Id).ToList();
            databases.ForEach(db => currentAlerts.AddRange(alerts.Where(i => i.SourceId == db.Id).ToList()));

            // Children of those children, one level further down the tree.
            sources.Where(i => databases.Select(db => db.Id).Contains(i.ParentId)).ToList()
              .ForEach(x => currentAlerts.AddRange(alerts.Where(i => i.SourceId == x.Id).ToList()));
          }

          if (source.Type == MonitoredObjectType.Machine)
          {
            sources.Where(i => i.ParentId == source.Id).ToList()
              .ForEach(device => currentAlerts.AddRange(alerts.Where(i => i.SourceId == device.Id).ToList()));
          }

          currentAlerts.AddRange(alerts.Where(i => i.SourceId == source.Id).ToList());

          // A source with no collected alerts contributes nothing, not even a header.
          if (currentAlerts.Count() != 0)
          {
            if (source.Type == MonitoredObjectType.Machine)
            {
              var machineName = source.MachineName;
              var alertText = GetAlertText(currentAlerts);
              // Machine sections count and tabulate only system-performance measurements. Server
              // sections below use the complement, so the table holds a filtered subset of the
              // collected alerts.
              var machineAlerts = currentAlerts.Where(o => MeasurementGuid.SysPerfMeasurements.Contains(o.MeasurementId));
              var header = $"<p style='font-family: Segoe UI; font-size: 10.5pt;'><b>Since {lastEmailSentTime} {machineAlerts.Count()} {alertText} raised for server {machineName}:</b></p>";
              alertsMessage.Append(header);
              alertsMessage.AppendLine();
              alertsMessage.AppendLine();

              // The header is written whenever any alert was collected, but the table only when
              // the filtered subset is non-empty.
              if (!machineAlerts.IsNullOrEmpty())
              {
                alertsMessage = GenerateAlertInformationTable(alertsMessage, machineAlerts);
              }
            }
            else if (source.Type == MonitoredObjectType.Server)
            {
              // A server name of "." yields just the machine name; any other value gives
              // machine\instance, e.g. "HOST" and "SQL2" give "HOST\SQL2".
              var serverName = $"{source.MachineName}{(source.ServerName == "." ? string.Empty : "\\" + source.ServerName)}";
              var agName = GetAgName(source.AgName);
              var alertText = GetAlertText(currentAlerts);
              var serverAlerts = currentAlerts.Where(o => !MeasurementGuid.SysPerfMeasurements.Contains(o.MeasurementId));
              var header = $"<p style='font-family: Segoe UI; font-size: 10.5pt;'><b>Since {lastEmailSentTime} {serverAlerts.Count()} {alertText} raised for server instance {agName}{serverName}:</b></p>";
              alertsMessage.Append(header);
              alertsMessage.AppendLine();
              alertsMessage.AppendLine();

              if (!serverAlerts.IsNullOrEmpty())
              {
                alertsMessage = GenerateAlertInformationTable(alertsMessage, serverAlerts.ToList());
              }
            }
          }
        }
      }

      return alertsMessage.ToString();
    }

    /// <summary>
    /// Returns "alert is" only for exactly one alert; zero or many give "alerts are".
    /// </summary>
    private string GetAlertText(IEnumerable<MonitorAlertData> machineAlerts)
    {
      if (machineAlerts.Count() == 1)
      {
        return "alert is";
      }
      return "alerts are";
    }

    /// <summary>
    /// Appends the table to the builder it is given and returns that same builder, so callers may
    /// ignore or reassign the result.
    /// </summary>
    private StringBuilder GenerateAlertInformationTable(StringBuilder alertsMessage, IEnumerable<MonitorAlertData> alerts)
    {
      alertsMessage.Append(@"<p><table style='width:100%; font-family: Segoe UI; font-size: 10.5pt;'>
  <tr>
    <th style='text-align: left'><div style='min-width: 180px;'>Metric</div></th>
    <th style='text-align: left'><div style='min-width: 100px;'>High/Medium/Low</div></th> 
    <th style='text-align: left'>Extreme value</th> 
    <th style='text-align: left'>Unit</th> 
    <th style='text-align: left'><div style='min-width: 180px;'>Time range</div></th>
  </tr>");
      alertsMessage.AppendLine();

      var measurments = MonitorCache.Cache.Measurments;
      var severAvailabilityCaption = measurments.GetById(MeasurementGuid.SqlServerAvailability).Caption;
      var severAgentStatusCaption = measurments.GetById(MeasurementGuid.SqlServerAgentStatus).Caption;
      var databaseStatusCaption = measurments.GetById(MeasurementGuid.DbDatabaseStatus).Caption;
      var alwaysOnRoleChange = measurments.GetById(MeasurementGuid.AlwaysOnNodeRoleChange).Caption;
      var failover = measurments.GetById(MeasurementGuid.Failover).Caption;

      // The sort key is false for alerts whose caption matches one of the five availability,
      // status, role-change or failover captions. Since false sorts before true, those alerts
      // lead, and the stable OrderBy keeps the incoming order within each half.
      var serviceAlerts = alerts.OrderBy(i =>
        measurments.GetById(i.MeasurementId).Caption != severAvailabilityCaption &&
        measurments.GetById(i.MeasurementId).Caption != severAgentStatusCaption &&
        measurments.GetById(i.MeasurementId).Caption != databaseStatusCaption &&
        measurments.GetById(i.MeasurementId).Caption != failover &&
        measurments.GetById(i.MeasurementId).Caption != alwaysOnRoleChange);

      // One table row per measurement and source pair. GroupBy keeps first-appearance order, so
      // rows follow the ordering above.
      var serviceAlertGroups = serviceAlerts.GroupBy(i => new {i.MeasurementId, i.SourceId}).ToList();

      var sourceDesciptors = MonitorCache.Cache.SourceDescs;

      foreach (var alertGroup in serviceAlertGroups)
      {
        // Source descriptors are looked up by id without a null check, so each alert's source must
        // be cached.
        var databaseName = GetDatabaseName(sourceDesciptors.GetById(alertGroup.Key.SourceId).DatabaseName);
        var indexName = GetIndexName(sourceDesciptors.GetById(alertGroup.Key.SourceId).TableName, sourceDesciptors.GetById(alertGroup.Key.SourceId).IndexName);
        var deviceName = GetDeviceName(sourceDesciptors.GetById(alertGroup.Key.SourceId).DeviceName);
        var metricName = $"{measurments.GetById(alertGroup.Key.MeasurementId).Caption}{databaseName}{indexName}{deviceName}";
        // Severity counts as High/Medium/Low; 2 high, 0 medium and 1 low give "2/0/1".
        var raised = $"{alertGroup.Count(i => i.Severity == AlertSeverity.High)}/{alertGroup.Count(i => i.Severity == AlertSeverity.Medium)}/{alertGroup.Count(i => i.Severity == AlertSeverity.Low)}";
        // Each group has at least one alert, so the Max, Min and First calls inside have a value
        // to work on.
        var extremeValue = GetExtremeMeasuredValue(alertGroup.First().MeasurementId, alertGroup.Key.SourceId, alertGroup.Select(u => u.Value));
        var unit = GetMetricUnit(measurments.GetById(alertGroup.Key.MeasurementId).UnitOfMeasurement);
        // Earliest to latest raise time in the "G" general format, which depends on the current
        // culture.
        var timeRange = $"{alertGroup.Min(u => u.TimeRaised).ToString("G")} - {alertGroup.Max(u => u.TimeRaised).ToString("G")}";

        alertsMessage.AppendLine($@"<tr>
    <td>{metricName}</td>
    <td>{raised}</td> 
    <td>{extremeValue}</td> 
    <td>{unit}</td> 
    <td>{timeRange}</td>
  </tr>");
        alertsMessage.AppendLine();
      }
      alertsMessage.AppendLine("</table></p>");
      return alertsMessage;
    }
    
    /// <summary>
    /// An empty server name means a machine-level source, so only the machine name is shown.
    /// </summary>
    private string GetMachineOrServerName(string machineName, string serverName)
    {
      if (string.IsNullOrEmpty(serverName))
      {
        return $"server {machineName}";
      }
      return $"server instance {machineName}{(serverName == "." ? string.Empty : "\\" + serverName)}";
    }
    private string GetDeviceName(string deviceName)
    {
      if (!string.IsNullOrEmpty(deviceName))
      {
        return $", device {deviceName}";
      }
      return string.Empty;
    }
    private string GetDatabaseName(string databaseName)
    {
      if (!string.IsNullOrEmpty(databaseName))
      {
        return $", [{databaseName}]";
      }
      return string.Empty;
    }
    /// <summary>
    /// Table and index appear only when an index name exists; "Orders" and "IX_Date" give ",
    /// [Orders], [IX_Date]".
    /// </summary>
    private string GetIndexName(string tableName, string indexName)
    {
      if (!string.IsNullOrEmpty(indexName))
      {
        return $", [{tableName}], [{indexName}]";
      }
      return string.Empty;
    }
    /// <summary>
    /// Prefixes the availability group, e.g. "AG1" gives "AG1: ".
    /// </summary>
    private string GetAgName(string agName)
    {
      if (!string.IsNullOrEmpty(agName))
      {
        return $"{agName}: ";
      }
      return string.Empty;
    }
    private string GetMeasuredValue(Guid measurementId, Guid sourceId, double? value)
    {
      return SharedHelpers.GetDisplayedValue(measurementId, value, sourceId);
    }

    /// <summary>
    /// For the six listed status metrics, each distinct value is rendered and joined with ", ", and
    /// TrimEnd removes the trailing separator. Other status metrics show only the first value.
    /// Threshold metrics take the maximum for a '&gt;' operator or the minimum for '&lt;', rounded
    /// with RoundValue(0). Any other operator yields an empty cell.
    /// </summary>
    private string GetExtremeMeasuredValue(Guid measurmentId, Guid sourceId, IEnumerable<double> values)
    {
      if (MeasurementGuid.StatusMetrics.Contains(measurmentId))
      {
        if (measurmentId == MeasurementGuid.DbDatabaseStatus ||
            measurmentId == MeasurementGuid.AvailabilityDatabaseSynchronizationHealth ||
            measurmentId == MeasurementGuid.AvailabilityDatabaseSynchronizationState ||
            measurmentId == MeasurementGuid.AvailabilityReplicaOperationalState ||
            measurmentId == MeasurementGuid.AvailabilityReplicaRole ||
            measurmentId == MeasurementGuid.AvailabilityReplicaSynchronizationHealth)
        {
          string result = string.Empty;

          foreach (double val in values.Distinct())
          {
            result += SharedHelpers.GetDisplayedValue(measurmentId, val, sourceId);
            result += ", ";
          }

          return result.TrimEnd(new[] {',', ' '});
        }

        return SharedHelpers.GetDisplayedValue(measurmentId, values.First(), sourceId);
      }

      char @operator = MonitorCache.Cache.Measurments.GetById(measurmentId).AlertOperator;
      if (@operator == '>')
      {
        return ((double?)values.Max()).RoundValue(0).ToString();
      }

      if (@operator == '<')
      {
        return ((double?)values.Min()).RoundValue(0).ToString();
      }

      return string.Empty;
    }
    /// <summary>
    /// Null, empty and "-" mean no unit. Any other unit gets a leading space so it can follow the
    /// number directly, e.g. "MB" gives " MB".
    /// </summary>
    private string GetMetricUnit(string unit)
    {
      if (unit == null || unit == "-" || unit == string.Empty)
      {
        return string.Empty;
      }

      return $" {unit}";
    }

    /// <summary>
    /// Send mail message.
    /// </summary>
    /// <param name="messageTo">To address.</param>
    /// <param name="messageCc">Cc address.</param>
    /// <param name="messageSubject">Message subject.</param>
    /// <param name="messageBody">Message body.</param>
    public void SendMail(string messageTo, string messageCc, string messageSubject, string messageBody, List<string> attachments = null)
    {
      // An empty subject or body passes this check, because only null is rejected for them. The
      // sender address and recipient list must be non-empty.
      if (string.IsNullOrEmpty(m_settings.SenderAddress)
       || string.IsNullOrEmpty(messageTo)
       || messageSubject == null
       || messageBody == null)
      {
        throw new ArgumentNullException();
      }
      
      var message = CreateMailMessage(messageTo, messageCc, messageSubject, messageBody, attachments);

      SendMail(message);
    }

    /// <summary>
    /// Goes straight to CreateMailMessage without the argument checks of the string overload of
    /// SendMail.
    /// </summary>
    public void SendTestMessage(string toAddress, string ccAddress)
    {
      var messageSubject = "SelsaRen Monitor test message";
      var messageBody = $"This is an e-mail message sent by SelsaRen Monitor to validate your SMTP settings. {Environment.NewLine}Everything seems to be in order.";
      var message = CreateMailMessage(toAddress, ccAddress, messageSubject, messageBody);
      SendMail(message);
    }
    private MailMessage CreateMailMessage(string messageTo, string messageCc, string messageSubject, string messageBody, List<string> attachments = null)
    {
      var message = new MailMessage();

      // Set the message 'from' address from 'smtpEmail' setting.
      message.From = new MailAddress(m_settings.SenderAddress, NAME_FROM);

      message.Subject = messageSubject;

      message.Body = messageBody;
      message.IsBodyHtml = true;

      // Split recipients with semicolon, comma or whitespace
      string[] recipients = messageTo.Split(new[] {',', ';', ' '}, StringSplitOptions.RemoveEmptyEntries);

      foreach (string recipient in recipients)
      {
        message.To.Add(recipient);
      }

      if (!string.IsNullOrWhiteSpace(messageCc))
      {
        // Split CC recipients with semicolon, comma or whitespace
        string[] ccrecipients = messageCc.Split(new[] {',', ';', ' '}, StringSplitOptions.RemoveEmptyEntries);

        foreach (string ccrecipient in ccrecipients)
        {
          message.CC.Add(ccrecipient);
        }
      }

      if (!attachments.IsNullOrEmpty())
      {
        foreach (var attachment in attachments)
        {
          // Each path is attached as an octet stream, and its file-system creation, write and
          // access times are copied into the content disposition.
          Attachment a = new Attachment(attachment, System.Net.Mime.MediaTypeNames.Application.Octet);
          System.Net.Mime.ContentDisposition disposition = a.ContentDisposition;
          disposition.CreationDate = System.IO.File.GetCreationTime(attachment);
          disposition.ModificationDate = System.IO.File.GetLastWriteTime(attachment);
          disposition.ReadDate = System.IO.File.GetLastAccessTime(attachment);
          message.Attachments.Add(a);
        }
      }
      
      return message;
    }

    /// <summary>
    /// Send mail message.
    /// </summary>
    /// <param name="message">Configured mail message.</param>
    public void SendMail(MailMessage message)
    {
      // A null message is logged and skipped. Only SmtpFailedRecipientsException is caught and
      // logged at Info level; any other send exception reaches the caller.
      try
      {
        if (message == null)
        {
          Logger.Warning("Received null message to send. Aborting.");
          return;
        }

        // Send the message to the 'smtpClient'
        m_sendMailClient.Send(message);
      }
      catch (SmtpFailedRecipientsException exc)
      {
        Logger.Info("Sending email failed: {0}", exc.Message);
      }
    }
  }
}
