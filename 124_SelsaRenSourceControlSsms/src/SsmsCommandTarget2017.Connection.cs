// The command target's IDTExtensibility2 connection half: the fields only it can set (DTE, add-in, commit page, status cache, monitor, commands, dialog providers, command and window events, main-window subclass) and the handlers only it can wire; the package starts it through VSPackageInit and ends it at shutdown.
namespace SelsaRen.SourceControl.Ssms
{
    using System;
    using System.Threading.Tasks;
    using EnvDTE;
    using EnvDTE80;
    using Extensibility;
    using Microsoft.VisualStudio;
    using MenuFunctionalities;
    using MenuItems;
    using MonitorObjects;
    using SsmsLibrary;
    using SelsaRen.SourceControl.Ssms.IdeIntegration;
    using SelsaRen.SourceControl.Ssms.WrapperClasses;
    using SourceControl.SC;
    using SourceControlTool.Options;
    using SourceControlUI;
    using SourceControlUI.UI;

    public sealed partial class SsmsCommandTarget
    {
        /// <summary>
        /// Implements the OnConnection method of the IDTExtensibility2 interface: sets the add-in up in the host.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                LogHelper.LogInformation("SsmsCT OnConnection invoked.");
                s_dte = (DTE2)application;
                m_addInInst = addInInst as AddIn;
                m_dialogProvidersUI = new UIDialogProviders(new ActivationDialogs());
                m_commitPageFunctionality = IsVSPackage
                    ? new CommitPageFunctionality(s_dte, m_showActionCenter)
                    : new CommitPageFunctionality(s_dte, m_addInInst);
                m_commands = new SsmsCommands(m_addInInst, s_dte);
                Utility.CacheCore = new CacheWrapper();
                s_monitorObjects = new DedicatedMonitor(RemoveRowsRelatedToThisDatabaseFromMonitoredTable, s_monitoredTableCollection, SetDatabaseChangesDetected);

                AddToMainMenu(m_addInInst);
                AddToToolbar();
                if (IsVSPackage)
                    UpdateShortcuts2016();
                else
                    UpdateShortcuts();

                InitObjectExplorer.SetObjectExplorerEventProvider(GetObjectExplorerService());
                SsmsManager.OnMenuItemClicked += SsmsManagerMenuItemClicked;
                SsmsManager.OnNodeSelected += SsmsManagerOnNodeSelected;
                m_nt.AttachEvents(s_dte);
                m_nt.RefreshActionCenter += M_nt_RefreshActionCenter;

                m_disconnectOE = s_dte.Events.CommandEvents[SsmsObjectExplorerGuids.CmdSet.ToString("B"), SsmsCommandIDs.Disconnect];
                m_disconnectOE.AfterExecute += DisconnectOEAfterExecute;
                m_commandFileExit = s_dte.Events.CommandEvents[SsmsObjectExplorerGuids.StandardCommandSet97.ToString("B"), (int)VSConstants.VSStd97CmdID.Exit];
                m_commandFileExit.BeforeExecute += CommandFileExitOnBeforeExecute;
                m_windowVisibilityEvents = ((Events2)s_dte.Events).get_WindowVisibilityEvents(null);
                m_windowVisibilityEvents.WindowHiding += WindowHiding;

                m_mainWindowSubclass = new MainWindowSubClass { SetCheckUncommitedObjectsCallback = CheckPendingChangesAndPromptUserForExit };
                m_mainWindowSubclass.AssignHandle(s_dte.MainWindow.HWnd);

                // The monitor polls while the status check-up interval (seconds) is not 0; the timer starts it again
                // once it has stopped.
                s_changesListener = new Task(s_monitorObjects.CheckForChange);
                s_changesListener.Start();
                m_timer.Interval = Math.Max(1, ApplicationOptions.Instance.Public.SourceControlPublic.SourceControlToSchemaExplorerUpdateInterval) * 1000;
                m_timer.Elapsed += TimerElapsed;
                m_timer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::OnConnection {0}", ex);
            }
        }

        /// <summary>
        /// Implements the OnDisconnection method of the IDTExtensibility2 interface: undoes what OnConnection wired and
        /// keeps the options.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                LogHelper.LogInformation("SsmsCT OnDisconnection invoked.");
                m_timer.Stop();
                m_timer.Elapsed -= TimerElapsed;
                SsmsManager.OnMenuItemClicked -= SsmsManagerMenuItemClicked;
                SsmsManager.OnNodeSelected -= SsmsManagerOnNodeSelected;
                m_nt.RefreshActionCenter -= M_nt_RefreshActionCenter;
                if (m_disconnectOE != null)
                    m_disconnectOE.AfterExecute -= DisconnectOEAfterExecute;
                if (m_commandFileExit != null)
                    m_commandFileExit.BeforeExecute -= CommandFileExitOnBeforeExecute;
                if (m_windowVisibilityEvents != null)
                    m_windowVisibilityEvents.WindowHiding -= WindowHiding;
                m_mainWindowSubclass?.ReleaseHandle();
                s_monitorObjects?.SetChangesListenerState(false);
                AddinTheming.StopWatcher();
                ApplicationOptions.Instance.Save();
                m_isReadyMutex?.Close();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsCT::OnDisconnection {0}", ex);
            }
        }
    }
}
