using SelsaRen.Audit.Shared.Ui;
using SelsaRen.Comply.Gui.Alerting.Shared;
using SelsaRen.Comply.Gui.IntegrityCheck;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Gui.Shared.Helpers;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.DotNet;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UpdaterService;
using SelsaRen.Common.Win32.Mapi2;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Forms;

namespace SelsaRen.Comply.Gui
{
  /// <summary>
  /// Interaction logic for MainControl.xaml
  /// </summary>
  public partial class MainControl
  {
    #region Consts

    #endregion Consts    

    #region Enums

    #endregion Enums

    #region Delegates

    #endregion Delegates

    #region Events

    #endregion Events

    #region Inner classes

    #endregion Inner classes

    #region Interfaces

    #endregion Interfaces

    #region Variables

    /// <summary>
    /// Status control
    /// </summary>
    private Gui.SystemStatus.SystemStatusOverviewContainer m_statusControl;

    /// <summary>
    /// Report control
    /// </summary>
    private Gui.Reports.Home m_reportControl;

    /// <summary>
    /// Alerting control
    /// </summary>
    private Gui.Alerting.Tabs.AlertsTabMainContainer m_alertingControl;

    /// <summary>
    /// Main view model
    /// </summary>
    private MainViewModel m_model;
    private object logsLocker = new object();
    #endregion Variables

    #region Properties

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="MainControl"/> class.
    /// </summary>
    public MainControl()
    {
      InitializeComponent();
      // Actions and Tools stay disabled until ControlInitialize supplies a model, because their
      // handlers dereference m_model.
      SetGuiState(GuiState.DisableToolbar);
    
      // Subscribed after InitializeComponent so that selection changes raised while the XAML is
      // loading do not reach the handler.
      mainTabControl.SelectionChanged += mainTabControl_SelectionChanged;
    }

    internal enum GuiState
    {
      /// <summary>
      /// Disables the toolbar
      /// </summary>
      DisableToolbar = 0,

      /// <summary>
      /// Enables the toolbar
      /// </summary>
      EnableToolbar = 1,

      /// <summary>
      /// Disables all controls
      /// </summary>
      DisableAll = 2,

      /// <summary>
      /// Enables all controls
      /// </summary>
      EnableAll = 3,

      /// <summary>
      /// Error in Comply
      /// </summary>
      ComplyError = 4
    };

    public async void ControlInitialize(MainViewModel mainViewModel)
    {
      m_model = mainViewModel;
      DataContext = mainViewModel;
      
      InititalizeControls();
      InitializeConnection();
    }

    private void InititalizeControls()
    {
      // Undoes the DisableToolbar applied in the constructor, so the Actions and Tools groups stay
      // unusable until a model has been attached.
      SetGuiState(GuiState.EnableAll);

      m_model.AuditingServers.RemovingItem += AuditingServers_RemovingItem;
      m_model.AuditingServers.AddingItem += Servers_AddingItem;
   
      m_model.ResourceModel.LogsReceived += Model_LogsReceived;

      Program.StopStartupStopWatch();
    }

    private async void InitializeConnection()
    {      
      // Everything below runs after the configuration has been fetched; ControlInitialize does not
      // wait for it, so the toolbar is already enabled while this is pending.
      await m_model.GetConfiguration();

      var allServersControlTabItem = new Filter.AllServersControlTabItem(m_model);
      allServersControlTabItem.Initialize();
      // Index 3 places this tab right after the three fixed tabs (Overview, Alerts, Reports),
      // ahead of any server tabs added later by Servers_AddingItem. It runs only after
      // GetConfiguration completes, so the tab is built from the loaded configuration.
      mainTabControl.Items.Insert(3, allServersControlTabItem);
    }

 

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Invoked when Main tab control current tab changed
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="SelectionChangedEventArgs" /> instance containing the event data.</param>
    private void mainTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {      
      // Each fixed tab builds its content on first selection only; the Content null check keeps
      // later selections from creating a second control.
      if (overviewTab.IsSelected)
      {
        if (overviewTab.Content == null)
        {
          m_statusControl = new Gui.SystemStatus.SystemStatusOverviewContainer();
          m_statusControl.InitializeFromModel(m_model);
          m_statusControl.GlobalStatusControl.Model.Loaded += statusModel_Loaded;
          overviewTab.Content = m_statusControl;
        }

        // This is the only branch with a null check on m_model, since the Overview tab can be
        // selected before ControlInitialize has run.
        if (m_model != null)
        {
          // Clearing CurrentServer makes fixed tabs and the all-servers tab act with no server
          // selected; only a ServerControlTabItem sets one.
          m_model.CurrentServer = null;
        }
      }
      else if (reportsTab.IsSelected)
      {
        if (reportsTab.Content == null)
        {
          m_reportControl = new Gui.Reports.Home();          
          m_reportControl.CentralInstance = MainProgram.LocalConfig.CentralData.Instance.Name;

          m_reportControl.MainModel = m_model;
          m_reportControl.LookupsLoaded += M_reportControl_LookupsLoaded;
          reportsTab.Content = m_reportControl;
        }

        m_model.CurrentServer = null;
      }
      // Alerting tab
      else if (alertsTab.IsSelected)
      {
        if (alertsTab.Content == null)
        {
          m_alertingControl = new Gui.Alerting.Tabs.AlertsTabMainContainer();
          m_alertingControl.InitializeFromModel(m_model);
          alertsTab.Content = m_alertingControl;
        }

        m_model.CurrentServer = null;
      }
      else if (mainTabControl.SelectedItem is Filter.ServerControlTabItem)
      {
        var serverControlTab = mainTabControl.SelectedItem as  Filter.ServerControlTabItem;
        // Initialize is called on every selection of a server tab, not only the first one.
        serverControlTab.Initialize();
        m_model.CurrentServer = serverControlTab.Server;
      }
      else if (mainTabControl.SelectedItem is Filter.AllServersControlTabItem)
      {        
        m_model.CurrentServer = null;
      }
    }

    /// <summary>
    /// When report lookups are loaded
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="lookupsLoadedOn">When the lookups are loaded on</param>
    private void M_reportControl_LookupsLoaded(object sender, DateTime lookupsLoadedOn)
    {
      if (m_statusControl != null && m_statusControl.GlobalStatusControl.Model != null)
      {
        // Compared only when the status model already exists; otherwise statusModel_Loaded does
        // the same check once status data arrives.
        CheckLookupsStatus(lookupsLoadedOn, m_statusControl.GlobalStatusControl.Model.LookupsLastChangedOn);
      }
    }


    private void CheckLookupsStatus(DateTime lookupsLoadedOn, DateTime lookupsLastChangedOn)
    {
      // Lookups are reloaded only when they were loaded strictly before the last change time;
      // equal timestamps count as current.
      if (lookupsLoadedOn < lookupsLastChangedOn)
      {
        //Lookups have changed since they've been loaded. Reload them.
        LogHelper.Debug("Lookups changed since last loaded");
        m_reportControl.LoadLookups(null, null);
      }
    }

    private void statusModel_Loaded(object sender, ReplyMessage<SelsaRen.Comply.Shared.Messages.CommGetStatusDataMessage> e)
    {
      if (e.Success && m_reportControl != null)
      {
        // Runs only on a successful status reply and only after the Reports tab has been opened,
        // since m_reportControl stays null until then.
        CheckLookupsStatus(m_reportControl.LookupsLoadedOn, m_statusControl.GlobalStatusControl.Model.LookupsLastChangedOn);
      }
    }

    /// <summary>
    /// Invoked when there is a change in uploaded logs
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="LogsCollectionProgressEventArgs" /> instance containing the event data.</param>
    private void Model_LogsReceived(object sender, LogsCollectionProgressEventArgs e)
    {
      // Progress notifications are ignored; the folder scan and mail step happen once, when
      // collection reports it is finished.
      if (!e.IsFinished)
      {
        return;
      }


      // A partial failure is reported, but the logs that were collected are still mailed.
      if (e.RemainingServers != null && e.RemainingServers.Any())
      {
        MetroMessage.Warning(this.GetWin32FromControl(), string.Format("Could not collect logs from following servers: {0}", string.Join(",", e.RemainingServers.Select(a => a.Name.HostName).ToArray())), MessageBoxButtons.OK);
      }

      string collectedLogsFolder = ComplyFileSystem.CollectedLogsFolder;
      // Every zip in the collected-logs folder is attached, including any left there by earlier
      // collections.
      string[] zippedLogs = Directory.GetFiles(collectedLogsFolder, "*.zip");
      if (zippedLogs.Length == 0)
      {
        MetroMessage.Info(GuiStrings.MainWindow_NoLogsFound);
        return;
      }
      
      // The button is re-enabled through the dispatcher because this event may arrive off the UI
      // thread. On the no-logs return above it stays disabled.
      this.Dispatcher.Invoke(() =>
      {
        this.SendLogsButton.IsEnabled = true;
      });

      long bugEmailSent = CreateBugReportMail(zippedLogs);

      // CreateBugReportMail returns -1 when an exception is thrown and otherwise the mail result;
      // the offer to open the folder is shown for any nonzero value.
      if (bugEmailSent != 0)
      {
        DialogResult sendResult = MetroMessage.Question(string.Format(GuiStrings.MainWindow_OpenLogsFolder, Environment.NewLine), MessageBoxButtons.YesNo);
        if (sendResult == DialogResult.Yes)
        {
          Process.Start(collectedLogsFolder);
        }
      }
    }

    /// <summary>
    /// Invoked when server removing
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ObjectActionEventArgs{AuditingManageContainerViewModel}" /> instance containing the event data.</param>
    private void AuditingServers_RemovingItem(object sender, ObjectActionEventArgs<AuditingManageContainerViewModel> e)
    {
      var serverTabControls = mainTabControl.Items.OfType<Filter.ServerControlTabItem>();

      // First throws if no tab exists for the server, so every removed server is expected to have
      // been added through Servers_AddingItem.
      var serverTabControl = serverTabControls.First(s => s.Server.ServerId == e.CurrentObject.ServerId);
      mainTabControl.Items.Remove(serverTabControl);
    }

    /// <summary>
    /// Invoked when new server is going to be added
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ObjectActionEventArgs{AuditingManageContainerViewModel}" /> instance containing the event data.</param>
    private void Servers_AddingItem(object sender, ObjectActionEventArgs<AuditingManageContainerViewModel> e)
    {
      var serverTabControls = mainTabControl.Items.OfType<Filter.ServerControlTabItem>();

      // Keyed on ServerId so adding the same server twice never creates a duplicate tab.
      if (!serverTabControls.Any(s => s.Server.ServerId == e.CurrentObject.ServerId))
      {
        var serverControlTabItem = new Filter.ServerControlTabItem(e.CurrentObject);
        mainTabControl.Items.Add(serverControlTabItem);
      }
    }

    /// <summary>
    /// Ribbons the context menu opened.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    public void RibbonContextMenuOpened(object sender, RoutedEventArgs e)
    {
      RibbonContextMenu contextMenu=sender as RibbonContextMenu;
      if (contextMenu == null)
      {
        return;
      }

      // Each pass finds at most one matching entry, removes it together with the entry right after
      // it, then rescans from the start because the removal shifts later indices. The loop ends
      // only when a scan finds no header containing "Quick Access Toolbar".
      while (true)
      {
        int removePos = -1;

        foreach (var itemO in contextMenu.Items)
        {
          var item = itemO as RibbonMenuItem;
          // Header is converted with ToString, so a menu item with a null header throws here
          // rather than being skipped.
          if (item != null && item.Header.ToString().Contains("Quick Access Toolbar"))
          {
            removePos = contextMenu.Items.IndexOf(itemO);
            break;
          }
        }

        if (removePos == -1)
        {
          // none to remove
          return;
        }
        
        contextMenu.Items.RemoveAt(removePos);
        // After the first RemoveAt the following item has moved into removePos, so the same index
        // removes it; if the match was the last item this call throws.
        contextMenu.Items.RemoveAt(removePos); // remove the following item too

        // removal will have moved to next one, so restart test
      }
    }

    #region Form controls events methods

    /// <summary>
    /// Sets GUI state
    /// </summary>
    /// <param name="state">The state.</param>
    private void SetGuiState(GuiState state)
    {
      switch (state)
      {
        // DisableAll and EnableAll currently only forward to the toolbar states; ComplyError has
        // no case and changes nothing.
        case GuiState.DisableAll:
          SetGuiState(GuiState.DisableToolbar);
          break;
        case GuiState.DisableToolbar:
          ActionsGroup.IsEnabled = false;
          ToolsGroup.IsEnabled = false;
          break;
        case GuiState.EnableAll:
          SetGuiState(GuiState.EnableToolbar);
          break;
        case GuiState.EnableToolbar:
          ActionsGroup.IsEnabled = true;
          ToolsGroup.IsEnabled = true;
          break;
      }
    }

    /// <summary>
    /// Starts services and adds start button to each servers
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private async void StartButton_Click_1(object sender, RoutedEventArgs e)
    {
      // The call is not awaited, so the handler returns as soon as the start is requested.
      m_model.TryStartCurrentServer();
    }

    /// <summary>
    /// Stops services and adds stop button to each servers
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void StopButton_Click_1(object sender, RoutedEventArgs e)
    {
      // CurrentServer is null on the fixed and all-servers tabs; the Stop and Remove handlers
      // dereference it without a check.
      DialogResult result = MetroMessage.Question(this.GetWin32FromControl(), string.Format(GuiStrings.DoYouReallyWantToStopAuditingOnServer0, m_model.CurrentServer.ServerId.Name.AccessName), MessageBoxButtons.YesNo);
      if (result != DialogResult.Yes)
      {
        return;
      }

      m_model.TryStopCurrentServer();
    }

    /// <summary>
    /// Shows "submenu" with add button
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void AddButton_Click_1(object sender, RoutedEventArgs e)
    {
      var control = new Gui.InstanceManager.Manager();

      var model = new Gui.InstanceManager.InstanceManagerControlViewModel();
      control.Initialize(model);
      control.ShowInContainerForm(f =>
      {
        model.ChildPropertyChanged += (s1, ep) =>
        {
          // Apply is enabled only by a change of an instance's Checked property, matched by the
          // name Meta.GetName returns.
          if (ep.PropertyName == Meta.GetName<Gui.InstanceManager.InstanceWrapper>(w => w.Checked))
          {
            f.GetButton(ContainerButton.Apply).IsEnabled = true;
          }
        };

        f.Width = 650;
        f.Height = 450;
        f.ResizeMode = ResizeMode.NoResize;
        f.Buttons = new[] { ContainerButton.Close, ContainerButton.Apply };
        f.Title = GuiStrings.AddAuditingInstance;
        f.GetButton(ContainerButton.Apply).IsEnabled = false;        
        f.ButtonClicked += (s2, e2) =>
        {
          if (e2.Button == ContainerButton.Apply)
          {
            String validationMessage;
            if (model.Validate(out validationMessage))
            {
              control.AddComplyInstances();              
              f.GetButton(ContainerButton.Apply).IsEnabled = false;
              // Cancel keeps the dialog open after a successful Apply so more instances can be
              // added; Apply is turned off again until another checkbox changes.
              e2.Cancel = true;
            }
            else
            {
              MetroMessage.Warning(this.GetWin32FromControl(), validationMessage, MessageBoxButtons.OK);
              e2.Cancel = true;
            }
          }
        };
      });
      
      // Not awaited; the configuration is reloaded once ShowInContainerForm returns.
      m_model.GetConfiguration();
    }

    /// <summary>
    /// Removes local server and sql server instance. Delete all jobs on them and database from comply db
    /// if only one instance is using it and uninstall everything from system
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private async void RemoveButton_Click_1(object sender, RoutedEventArgs e)
    {
      DialogResult removeResult = MetroMessage.Question(this.GetWin32FromControl(), GuiStrings.RemoveDistributeComplyFromServer0.With(m_model.CurrentServer.ServerId.Name.AccessName), MessageBoxButtons.YesNo);
      // Only an explicit No cancels; any other result goes on to remove the server.
      if (removeResult == DialogResult.No)
      {
        return;
      }

      var message = await m_model.CurrentServer.MainStatusModel.ItemsStatusModel.RemoveServer();
      
      // A non-null message from RemoveServer is treated as a failure.
      if (message != null)
      {
        MetroMessage.Info(this.GetWin32FromControl(), GuiStrings.FailedToRemoveServer);
      }
    }

    /// <summary>
    /// Verifies the checksum and integrity of selected server
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void VerifyAuditButton_Click_1(object sender, RoutedEventArgs e)
    {
      var control = new Gui.IntegrityCheck.DataIntegrityControl();
      
      control.ShowInContainerForm((f) =>
      {        
        control.ControlInitialize(new DataIntegrityViewModel(m_model));

        f.ShowMinAndMaxButtons = false;
        f.ResizeMode = ResizeMode.CanResize;
        f.Owner = System.Windows.Application.Current.MainWindow;
        f.WindowStartupLocation = WindowStartupLocation.CenterOwner;

        f.HelpTopicLink = HelpLinks.IntegrityCheck;
        f.MinWidth = 800;
        f.MinHeight = 600;
        f.Title = GuiStrings.VerifyDataIntegrity;
        f.Buttons = new[] { ContainerButton.Close };
        f.Closing += (a, b) =>
        {
          // The dialog closes only if CancelIntegrityCheck returns true, so a check that refuses
          // to cancel keeps it open.
          b.Cancel = !control.CancelIntegrityCheck();
        };
      });
    }

    /// <summary>
    /// Opens web reports in default browser
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void WebReportsButton_Click_1(object sender, RoutedEventArgs e)
    {
      try
      {
        if (!m_model.AreReportsAccessible)
        {
          MetroMessage.Info(this.GetWin32FromControl(), "Web reports are not accessible on this machine. Make sure that Web reports module is installed");
          return;
        }

        var windowsVersion = Environment.OSVersion.Version;
        // True on Windows NT 6.2 or later, for example 6.2 or 10.0; there the URL is handed to
        // explorer.exe instead of being opened directly.
        bool isACloseAndYouHaveToClickThisLinkOrYouCannotSeeTheWebPage = Environment.OSVersion.Platform == PlatformID.Win32NT &&
            (windowsVersion.Major > 6 || windowsVersion.Major == 6 && !(windowsVersion.Minor < 2));

        if (isACloseAndYouHaveToClickThisLinkOrYouCannotSeeTheWebPage)
        {
          Process.Start("explorer.exe", m_model.GetWebConsoleURL());
        }
        else
        {
          Process.Start(m_model.GetWebConsoleURL());
        }
      }
      catch (Exception ex)
      {
        MetroMessage.Warning(this.GetWin32FromControl(), GuiStrings.WebUnableToOpenBrowserWithAddress, MessageBoxButtons.OK);
        LogHelper.Log(ex, null);
      }
    }

    /// <summary>
    /// Opens archiving dialog
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void ArchiveButton_Click_1(object sender, RoutedEventArgs e)
    {
      var model = new Gui.Archive.ArchivingViewModel();
      var control = new Gui.Archive.ArchivingControl();

      control.ShowInContainerForm((f) =>
      {
        control.ControlInitialize(model);

        // Close is disabled while archiving runs, and the Closing handler below also refuses to
        // close while ArchivingInProgess is set.
        control.ArchivingStarted += (s, e1) => f.GetButton(ContainerButton.Close).IsEnabled = false;
        control.ArchivingCompleted += (s, e1) => f.GetButton(ContainerButton.Close).IsEnabled = true;

        f.HelpTopicLink = HelpLinks.Archiving;
        f.Closing += (a, b) =>
        {
          b.Cancel = model.ArchivingInProgess;
        };
        f.Owner = System.Windows.Application.Current.MainWindow;
        f.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        f.Title = GuiStrings.ArchivingDialogTitle;
        f.Buttons = new[] { ContainerButton.Close };
        f.MinWidth = 600;
        f.MinHeight = 400;
        f.ResizeMode = ResizeMode.NoResize;
      });
   }

    /// <summary>
    /// Invoked when Send logs button is clicked
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void SendLogsButton_Click_1(object sender, RoutedEventArgs e)
    {
      if (!m_model.AllServers.Any())
      {
        MetroMessage.Info(this.GetWin32FromControl(), GuiStrings.CouldNotStartCollectingLogsMakeSureThereAreServersToCollectFrom);
        return;
      }

      // Disabled so a second collection cannot start; Model_LogsReceived turns it back on once
      // zipped logs are found.
      this.SendLogsButton.IsEnabled = false;
      m_model.ResourceModel.StartLogCollection();
    }

    /// <summary>
    /// Opens support center in default browser
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void SupportCenterButton_Click_1(object sender, RoutedEventArgs e)
    {
      Help.ShowHelp(null, SelsaRen.Comply.Shared.Helpers.ProductUrl.GetHelpLink(HelpLinks.SupportForumLink));
    }

    /// <summary>
    /// Opens SelsaRen website product page
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void ProductPageButton_Click_1(object sender, RoutedEventArgs e)
    {
      Help.ShowHelp(null, SelsaRen.Comply.Shared.Helpers.ProductUrl.GetHelpLink(HelpLinks.SupportFAQsLink));
    }

    private void HelpButton_Click_1(object sender, RoutedEventArgs e)
    {
      Help.ShowHelp(null, SelsaRen.Comply.Shared.Helpers.ProductUrl.GetHelpLink(HelpLinks.Main));
    }

    private void AboutButton_Click_1(object sender, RoutedEventArgs e)
    {
      var activationManager = new ComplyActivation(m_model);
      SelsaRen.Common.UI.Classes.ActivationUI.ShowAbout(this.GetWin32FromControl(), activationManager, activationManager.NumberOfAuditedInstances);
    }

    /// <summary>
    /// Opens SelsaRen contact us web link
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void ContactUsButton_Click_1(object sender, RoutedEventArgs e)
    {
      Help.ShowHelp(null, SelsaRen.Comply.Shared.Helpers.ProductUrl.GetHelpLink(HelpLinks.ContactUsLink));
    }

    /// <summary>
    /// Opens activation form
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void ActivateButton_Click_1(object sender, RoutedEventArgs e)
    {
      var activationManager = new ComplyActivation(m_model);
      SelsaRen.Common.UI.Classes.ActivationUI.ShowActivation(this.GetWin32FromControl(), activationManager);
    }

    /// <summary>
    /// Opens SelsaRen web link with information about obtaining new version
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
    private void GetUpdateButton_Click_1(object sender, RoutedEventArgs e)
    {
      try
      {
        // The ComplyActivation instance created here is not passed to CheckForUpdates.
        var activationManager = new ComplyActivation(m_model);
        AutoUpdater.CheckForUpdates(null);
      }
      catch (Exception ex)
      {
          SelsaRen.Common.UI.ErrorHandlingSupport.DisplayException(ex, true, string.Empty, null, null);
      }
    }

    #endregion Form controls events methods

    #region Private methods

    private long CreateBugReportMail(IEnumerable<string> zippedLogs)
    {
      try
      {
        Mapi2 mapi = new Mapi2();
        mapi.AddRecipientTo("bugs@vendor.example");
        foreach (var zippedLog in zippedLogs)
        {
          mapi.AddAttachment(zippedLog);
        }

        string subject = "SelsaRenAudit " + SelsaRen.Comply.Shared.Versioning.VersionInfo.GetVersionString(Constants.Version) + " Logs";
        // Starts at 1 so that, if the dispatcher call does not assign it, the caller sees a
        // nonzero result.
        ulong res = 1;
        this.Dispatcher.Invoke(() =>
        {
          res = mapi.SendMailPopup(subject, string.Empty, null);
        });

        // The unsigned mail result is cast to long; -1 from the catch block stands for an
        // exception in building or sending the mail.
        return (long)res;
      }
      catch
      {
        return -1;
      }
    }

    #endregion Private methods

    #endregion Methods
  }
}
