/*
 * Describes one job outcome to be reported by mail. The full constructor fills in the result,
 * action, server, time, optional duration, user, message and job details, and ToCsv flattens these
 * into one row that lines up with CSV_HEADER.
 */
using SelsaRen.Manage.Shared.Classes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Alerts
{
  /// <summary>
  /// Alert instance for send a mail
  /// </summary>
  public class Alert : EncryptedSerializer<Alert>
  {
    /// <summary>
    /// CSV header columns
    /// </summary>
    public const string CSV_HEADER = "Result,Database,Action,Server,Time,Duration,User,Message";

    public bool Checker { get; set; } = false;

    private IEnumerable<Alert> enumerable;

    public Alert(IEnumerable<Alert> enumerable)
    {
      this.enumerable = enumerable;
    }

    public Alert()
    {
    }

    /// <summary>
    /// Constructor for Alert instance
    /// </summary>
    /// <param name="status"></param>
    /// <param name="action"></param>
    /// <param name="serverInstance"></param>
    /// <param name="user"></param>
    /// <param name="message"></param>
    /// <param name="time"></param>
    /// <param name="jobName"></param>
    /// <param name="duration"></param>
    /// <param name="jobId"></param>

    public Alert(
      Enums.JobResultEnum status,
      string action,
      string serverInstance,
      string user,
      string message,
      DateTime time,
      string jobName,
      TimeSpan? duration = null,
      int jobId = 0)
    {
      // Id is not set here and stays 0 until assigned. When the caller omits them, jobId is 0 and
      // duration is null.
      Result = status;
      Action = action;
      ServerInstance = serverInstance;
      Time = time;
      Duration = duration;
      User = user;
      Message = message;
      JobId = jobId;
      JobName = jobName;
    }

    /// <summary>
    /// Each member is marked to be left out of serialized output when it holds its default value,
    /// so an Id or JobId of 0 or a null Duration is not written.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public int Id { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public Enums.JobResultEnum Result { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string Action { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string ServerInstance { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public DateTime Time { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public TimeSpan? Duration { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string Message { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public int JobId { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string User { get; set; }
    [DataMember(EmitDefaultValue = false)]
    public string JobName { get; set; }


    public string ToCsv()
    {
      var sb = new System.Text.StringBuilder();
      sb.AppendFormat("{0},", Result.ToString());
      // This lone comma leaves the Database column of CSV_HEADER empty, so the row keeps eight
      // fields in header order, e.g. Result,,Action,Server,...
      sb.Append(",");
      // Action, ServerInstance and Message are dereferenced here and below, so they must be set;
      // User is only formatted and may be null, giving an empty field.
      sb.AppendFormat("{0},", Action.ToString());
      sb.AppendFormat("{0},", ServerInstance.ToString());
      sb.AppendFormat("{0},", Time.ToString());
      // A null Duration prints as an empty field.
      sb.AppendFormat("{0},", Duration.ToString());
      sb.AppendFormat("{0},", User);
      // Replacing CRLF with a space keeps a multi-line message on a single CSV row.
      sb.AppendFormat("{0}", Message.Replace("\r\n", " ").ToString());
      return sb.ToString();
    }
  }
}
