/*
 * Wraps a DataSource for editing by parsing its connection string into SqlConnectionParameters. It
 * also tracks whether the target server needs a linked server from the central instance. Assigning
 * ConnectionParameters at once queries the linked server status again through
 * Communication.Instance, and LinkedServerStatusText turns the resulting flags into display text.
 * GetDataSource builds a DataSource from the edited values, which Save sends; Remove deletes by
 * Id. Both return an error string, or null on success.
 */
using System;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Properties;


namespace SelsaRen.Audit.UI.Shared.Reports.UserOptions
{
  public class DataSourceViewModel
  {
    private bool m_createLinkedServer;
    private Guid m_id;
    private bool m_isNew;
    private bool m_isRefreshingLinkedServerStatus;
    private bool m_linkedServerExists;
    private string m_name;
    private SqlConnectionParameters m_connectionParameters;

    /// <summary>
    /// The parameters are assigned through the field, not the property, so building the object
    /// sends no status query and LinkedServerExists stays false until RefreshLinkedServerStatus
    /// runs. CreateLinkedServer starts as true.
    /// </summary>
    public DataSourceViewModel(DataSource dataSource, InstanceName centralInstance)
    {
      Id = dataSource.Id;
      Name = dataSource.Name;
      CentralInstance = centralInstance;
      m_connectionParameters = new SqlConnectionParameters(dataSource.ConnectionString);
      CreateLinkedServer = true;
    }

    public InstanceName CentralInstance { get; set; }

    public SqlConnectionParameters ConnectionParameters
    {
      get { return m_connectionParameters; }
      set
      {
        m_connectionParameters = value;
        RefreshLinkedServerStatus();
      }
    }

    public bool CreateLinkedServer
    {
      get { return m_createLinkedServer; }
      set { m_createLinkedServer = value; }
    }

    public Guid Id
    {
      get { return m_id; }
      set { m_id = value; }
    }

    /// <summary>
    /// Identified only by this exact name, using ordinal, case-sensitive comparison.
    /// </summary>
    public bool IsCurrent => Name == "Current CRD";

    public bool IsNew
    {
      get { return m_isNew; }
      set { m_isNew = value; }
    }

    public bool IsRefreshingLinkedServerStatus
    {
      get { return m_isRefreshingLinkedServerStatus; }
      set { m_isRefreshingLinkedServerStatus = value; }
    }

    public bool LinkedServerExists
    {
      get { return m_linkedServerExists; }
      set { m_linkedServerExists = value; }
    }

    public bool LinkedServerIsNeeded
    {
      get
      {
        if (CentralInstance == null)
        {
          throw new ApplicationException("Central instance is null, " +
            "can't determine if linked server is needed for the specified server");
        }
        // Needed only when a server is set and it differs from the central instance. A blank or
        // whitespace server never needs one, and a null CentralInstance throws before this check.
        return !string.IsNullOrWhiteSpace(ConnectionParameters.Server) &&
          CentralInstance != new InstanceName(ConnectionParameters.Server);
      }
    }

    public string LinkedServerStatusText
    {
      get
      {
        // The checks run in order: "not needed" wins over any stored flag, then a refresh in
        // progress shows "Checking...", and otherwise the last known existence result is shown.
        if (!LinkedServerIsNeeded)
        {
          return "Not needed";
        }
        if (!IsRefreshingLinkedServerStatus)
        {
          if (!LinkedServerExists)
          {
            return "Does not exist";
          }
          return "Exists";
        }
        return "Checking...";
      }
    }

    public string Name
    {
      get { return m_name; }
      set { m_name = value; }
    }

    public DataSource GetDataSource()
    {
      return new DataSource { Id = Id, Name = Name, ConnectionString = ConnectionParameters.ConnectionString };
    }

    public void RefreshLinkedServerStatus()
    {
      if (LinkedServerIsNeeded)
      {
        // The flag is raised around a synchronous send, so it is true only while the reply is
        // awaited. On a failed reply LinkedServerExists keeps its previous value.
        IsRefreshingLinkedServerStatus = true;
        ReplyMessage<CommGetLinkedServerStatus> reply = Communication.Instance.SendMessage(
          new CommGetLinkedServerStatus(new InstanceName(ConnectionParameters.Server)));
        IsRefreshingLinkedServerStatus = false;
        if (reply.Success)
        {
          LinkedServerExists = reply.Message.LinkedServerExists;
        }
      }
    }

    public string Remove()
    {
      ReplyMessage<CommReportDataSourceDeleteMessage> reply =
        Communication.Instance.SendMessage(new CommReportDataSourceDeleteMessage(Id));
      // A failed reply with no error text falls back to the GuiStrings message.
      return !reply.Success
        ? (string.IsNullOrEmpty(reply.Error) ? GuiStrings.ErrorDeleteDataSource : reply.Error)
        : null;
    }

    public string Save()
    {
      ReplyMessage<CommReportDataSourceSaveMessage> reply =
        Communication.Instance.SendMessage(new CommReportDataSourceSaveMessage(GetDataSource()));
      // There are three outcomes. A failure with error text returns that text. Otherwise, a reply
      // carrying a test status stores it on ConnectionParameters and returns reply.Error, which
      // may be null. Otherwise, success gives null and failure gives the fixed message.
      if (!reply.Success && !string.IsNullOrWhiteSpace(reply.Error))
      {
        return reply.Error;
      }

      if (!string.IsNullOrWhiteSpace(reply.Message?.TestStatus))
      {
        ConnectionParameters.TestStatus = reply.Message.TestStatus;
        return reply.Error;
      }
      return reply.Success ? null : "Failed to save the data source.";
    }
  }
}
