/*
 * Main-window view model that keeps the central server, the auditing servers, the current
 * selection and system settings, and talks to a service through SendMessage. GetConfiguration
 * retries the configuration request on a background task until it succeeds. It then builds
 * container view models from the reply, adds only servers not already listed and raises
 * ConfigurationsUpdated. It also subscribes to each auditing server's State so the start, stop and
 * remove button flags are re-evaluated. Activation data is read or written with
 * CommCheckActivation, and null is returned on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SelsaRen.Activation;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Alerting.Shared;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Gui.Resource;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.DotNet;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Settings;
using Microsoft.Win32;

namespace SelsaRen.Comply.Gui
{
  public class MainViewModel : BaseViewModel<MainViewModel>
  {
    public event EventHandler<ConfigurationsUpdatedEventArgs> ConfigurationsUpdated;

    public event EventHandler<Comply.Shared.EventArgs<ManageContainerViewModel>> ServerStatusChanged;

    public BindingListEx<AuditingManageContainerViewModel> AuditingServers { get; set; }

    /// <summary>
    /// Builds a new list on every read, with the central server first if there is one and then all
    /// auditing servers, so changing the returned list never changes AuditingServers.
    /// </summary>
    public List<ManageContainerViewModel> AllServers
    {
      get
      {
        var allServers = new List<ManageContainerViewModel>();

        if (CrdServer != null)
        {
          allServers.Add(CrdServer);
        }

        allServers.AddRange(AuditingServers);

        return allServers;
      }
    }

    public AlertingViewModel AlertingViewModel { get; set; }

    public ResourceControlViewModel ResourceModel { get; set; }

    private ManageContainerViewModel m_currentServer;
    public ManageContainerViewModel CurrentServer
    {
      get { return m_currentServer; }
      set
      {
        // After the selection changes, the button flags are re-raised because they are computed
        // from CurrentServer and have no notification of their own.
        SetProperty(p => p.CurrentServer, ref m_currentServer, value);
        RefreshButtonStates();
      }
    }

    private string m_validationMessage;
    public string ValidationMessage
    {
      get { return m_validationMessage; }
      set
      {
        SetProperty(p => p.ValidationMessage, ref m_validationMessage, value);
      }
    }

    private SystemSettingsViewModel m_systemSettings;
    public SystemSettingsViewModel SystemSettingsModel
    {
      get { return m_systemSettings; }
      set
      {
        SetProperty(p => p.SystemSettingsModel, ref m_systemSettings, value);
        RefreshButtonStates();
      }
    }

    private CentralManageContainerViewModel m_crdServer;
    public CentralManageContainerViewModel CrdServer
    {
      get { return m_crdServer; }
      set
      {
        SetProperty(p => p.CrdServer, ref m_crdServer, value);
      }
    }


    public MainViewModel()
    {
      AuditingServers = new BindingListEx<AuditingManageContainerViewModel>();
      // Leaving settings null makes the first GetConfiguration call create the settings model;
      // going through the setter also refreshes the button flags.
      SystemSettingsModel = null;
      AlertingViewModel = new AlertingViewModel(this);
      ResourceModel = new ResourceControlViewModel(this);
    }

    /// <summary>
    /// Sends a CommCheckActivation with no activation data; on failure only a debug line is logged
    /// and null is returned.
    /// </summary>
    public ActivationInfo RequestActivationInfo()
    {
      CommCheckActivation msgActInfo = new CommCheckActivation();
      ReplyMessage<CommCheckActivation> reply = SendMessage<CommCheckActivation>(msgActInfo, 30000);

      if (reply.Success == true)
      {
        LogHelper.Debug("Activation info succesfully retrieved from central service");
        return reply.Message.Info;
      }
      else
      {
        LogHelper.Debug("Retreiving activation info from central service failed");
      }

      return null;
    }

    /// <summary>
    /// Same message type as RequestActivationInfo but carrying activationData; on failure the
    /// FailureReason is also logged before null is returned.
    /// </summary>
    public ActivationInfo WriteActivationInformation(String activationData)
    {
      ReplyMessage<CommCheckActivation> reply = SendMessage<CommCheckActivation>(new CommCheckActivation(activationData), 30000);

      if (reply.Success == true)
      {
        LogHelper.Debug("Sending activation information to central service finished with success");
        return reply.Message.Info;
      }
      else
      {
        LogHelper.Debug("Sending activation information to central service failed");
        LogHelper.Log(reply.FailureReason);
      }

      return null;
    }

    public async Task GetConfiguration()
    {
      // waitConfig blocks until a reply succeeds, so it runs on a pool thread; the code after the
      // await continues on the captured context.
      var response = await Task.Factory.StartNew(waitConfig);
      CommRequestConfigurationMessage configurations = response;

      // The settings model is built only once, and later calls keep it even when the reply carries
      // new settings.
      if (SystemSettingsModel == null)
      {
        SystemSettingsModel = new SystemSettingsViewModel(this, configurations.SystemSettings);
      }

      // Sorting by AccessName orders the added servers; CrdServer is the first central entry in
      // that order, or null if there is none.
      var configList = configurations.Configurations.OrderBy(p => p.SessionInfo.Name.AccessName).ToList();
      CrdServer = configList.Where(p => p.SessionInfo.IsCentral)
        .Select(p => new CentralManageContainerViewModel(this, p.SessionInfo, p.Config)).FirstOrDefault();

      // This query is lazy, so its view models are only created when it is enumerated below.
      var auditingServers1 = configList.Where(p => p.SessionInfo.IsCentral == false && p.SessionInfo.Name.IsCluster == false)
        .Select(p => new AuditingManageContainerViewModel(this, p.SessionInfo, p.Config));

      // Cluster nodes are grouped by ClusterName, and only the first node of each group becomes a
      // server, e.g. nodes A and B of cluster X yield one entry built from A.
      var configAsRunnings =
        configList.Where(p => p.SessionInfo.IsCentral == false && p.SessionInfo.Name.IsCluster == true)
      .GroupBy(p => p.SessionInfo.Name.ClusterName).Select(p => new
        {
          Name = p.Key,
          OneNode = p.FirstOrDefault()
        })
      .Select(p => new AuditingManageContainerViewModel(this, p.OneNode.SessionInfo, p.OneNode.Config)).ToList();

      // Existing entries are kept and never replaced or removed; only servers whose ServerId is
      // not already listed (compared with ==) are added.
      auditingServers1.Where(s => AuditingServers.Any(m => m.ServerId == s.ServerId) == false).Foreach(s => { AuditingServers.Add(s); });
      // Clusters are matched by cluster name rather than ServerId, so a cluster already listed
      // through any node is not added again.
      configAsRunnings.Where(s => AuditingServers.Any(m => m.ServerId.Name.IsCluster && m.ServerId.Name.ClusterName == s.ServerId.Name.ClusterName) == false).Foreach(s => { AuditingServers.Add(s); });

      OnConfigurationsUpdated(configList, configurations.SystemSettings);

      // Hooks State changes on every entry now in the list, so a server starting or stopping
      // updates the buttons.
      AuditingServers.Foreach(p => p.Property(c => c.State).WhenChangedExecute((a, b) => { RefreshButtonStates(); }, false));
    }

    /// <summary>
    /// The three flags are computed properties, so any caller that changes what they read must call
    /// this to update bindings.
    /// </summary>
    public void RefreshButtonStates()
    {
      OnPropertyChanged(p => p.IsButtonEnabledStartInstance);
      OnPropertyChanged(p => p.IsButtonEnabledStopInstance);
      OnPropertyChanged(p => p.IsButtonEnabledRemoveInstance);
    }

    public bool IsButtonEnabledStopInstance
    {
      get
      {
        // Stop is offered only for a Running server.
        if (CurrentServer == null || CurrentServer.State != GuiInstanceState.Running) return false;
        return true;
      }
    }

    public bool IsButtonEnabledStartInstance
    {
      get
      {
        // Start is offered only for a Stopped server.
        if (CurrentServer == null || CurrentServer.State != GuiInstanceState.Stopped) return false;
        return true;
      }
    }

    public bool IsButtonEnabledRemoveInstance
    {
      get
      {
        // Remove is allowed in Running or Stopped; any other state, or no selection, disables it.
        if (CurrentServer == null || (CurrentServer.State != GuiInstanceState.Running && CurrentServer.State != GuiInstanceState.Stopped)) return false;
        return true;
      }
    }

    private void OnConfigurationsUpdated(IEnumerable<ConfigurationInfo> newConfigs, SystemSettings systemSettings)
    {
      if (ConfigurationsUpdated != null)
        ConfigurationsUpdated(this, new ConfigurationsUpdatedEventArgs(newConfigs, systemSettings));
    }

    internal string GetWebConsoleURL()
    {
      // Needs SystemSettingsModel and a valid URL; check AreReportsAccessible first, since the Uri
      // constructor throws on null or malformed input.
      Uri url = new Uri(SystemSettingsModel.SystemSettings.WebConsoleUrl);

      LogHelper.Log("Reading Web Reports URL: {0} on machine {1}", url.Host.ToLowerInvariant(), Environment.MachineName.ToLowerInvariant());

      if ((url.Host.ToLowerInvariant()) == Environment.MachineName.ToLowerInvariant())
      {
        LogHelper.Log("Modifying Web Reports to use localhost instead of machine name.");
        return SystemSettingsModel.SystemSettings.WebConsoleUrl.ToLowerInvariant().Replace(Environment.MachineName.ToLowerInvariant(), "localhost");
      }

      return SystemSettingsModel.SystemSettings.WebConsoleUrl;
    }

    public bool AreReportsAccessible { get { return SystemSettingsModel != null && SystemSettingsModel.SystemSettings.WebConsoleUrl != null; } }

    public void TryStartCurrentServer()
    {
      // Does nothing when nothing is selected.
      if (CurrentServer == null) return;
      CurrentServer.Start();
    }

    public void TryStopCurrentServer()
    {
      if (CurrentServer == null) return;
      CurrentServer.Stop();
    }

    private CommRequestConfigurationMessage waitConfig()
    {
      bool success = false;
      ReplyMessage<CommRequestConfigurationMessage> response;
      // Retries with no limit, sleeping two seconds between failed attempts, so it returns only
      // when a reply succeeds.
      while (true)
      {
        response = SendMessage<CommRequestConfigurationMessage>(new CommRequestConfigurationMessage(), 30000);
        success = response.Success;
        if (success)
          break;
        Thread.Sleep(2000);
      }
      return response.Message;
    }
  }
}
