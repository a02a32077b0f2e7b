using System;
using System.Threading;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.UnitTest.Ssms.MenuItems;
using SelsaRen.UnitTest.Ssms.SsmsLibrary;
using SelsaRen.UnitTest.Ssms.WrapperClasses;
using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Utility.Options;

namespace SelsaRen.UnitTest.Ssms
{
    public sealed partial class SsmsCommandTarget
    {
        // File > Save All in the standard command set
        private const string GUID_STANDARD_COMMAND_SET_97 = "{5EFC7975-14BC-11CF-9B2B-00AA00573819}";
        private const int CMDID_SAVE_ALL = 224;

        /// <summary>
        /// Connects the add-in to the host: its commands, the main menu, toolbar and editor context menu (the VS package
        /// owns these on SSMS 2016 and later, and only the toolbar items are collected), the window, document and Save All
        /// events, and the Object Explorer's node events and menus
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            LogHelper.LogInformation("SsmsUT OnConnection invoked.");

            try
            {
                m_dte = GetDte(application);
                if (m_dte == null)
                {
                    ThrowNotInitializedException();
                }

                m_addInInst = addInInst as AddIn;
                m_ssmsVersion = GetVersion();
                m_originalSynchronizationContext = SynchronizationContext.Current;
                m_mainWindowSubclass = new MainWindowSubClass();
                ObjectExplorerHelper.DteObject = m_dte;
                if (m_addInInst != null)
                {
                    m_commands = new SsmsCommands(m_addInInst, m_dte);
                }

                m_events = (Events2)m_dte.Events;
                m_windowsEvents = m_events.get_WindowEvents(null);
                m_windowsEvents.WindowActivated += WindowActivated;
                m_windowVisibilityEvents = m_events.get_WindowVisibilityEvents(null);
                m_windowVisibilityEvents.WindowShowing += WindowShowing;
                m_windowVisibilityEvents.WindowHiding += WindowHiding;
                m_documentEvents = m_events.get_DocumentEvents(null);
                m_documentEvents.DocumentSaved += AfterDocumentSaved;
                m_saveAllCommandEvent = m_events.get_CommandEvents(GUID_STANDARD_COMMAND_SET_97, CMDID_SAVE_ALL);
                m_saveAllCommandEvent.BeforeExecute += SaveAll_BeforeExecute;
                m_saveAllCommandEvent.AfterExecute += SaveAll_AfterExecute;
                m_disconnectOE = m_events.get_CommandEvents(SsmsObjectExplorerGuids.CmdSet.ToString("B"), SsmsCommandIDs.Disconnect);
                m_disconnectOE.AfterExecute += DisconnectOEAfterExecute;

                bool noShortcuts = UnitTestsOptions.Instance.Shortcuts == null || UnitTestsOptions.Instance.Shortcuts.Count == 0;
                if (IsVSPackage)
                {
                    AddToolbars(noShortcuts);
                    VSPackageShowToolBar(true);
                }
                else
                {
                    AddToMainMenu(m_addInInst);
                    AddToToolbar(noShortcuts);
                    AddToEditorContextMenu();
                }

                SsmsManager.OnNodeSelected += SsmsManagerOnNodeSelected;
                SsmsManager.OnMenuItemClicked += SsmsManagerMenuItemClicked;
                SetEventProvider();
                m_nt.AttachEvents(m_dte);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::OnConnection", ex);
                Utility.DisplayExceptionReporter(ex);
            }
        }

        /// <summary>
        /// Disconnects the add-in: keeps the package toolbar's layout, removes the add-in's menu and stops listening
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            LogHelper.LogInformation("SsmsUT OnDisconnection invoked.");

            try
            {
                SsmsManager.OnNodeSelected -= SsmsManagerOnNodeSelected;
                SsmsManager.OnMenuItemClicked -= SsmsManagerMenuItemClicked;

                if (m_windowsEvents != null)
                    m_windowsEvents.WindowActivated -= WindowActivated;
                if (m_windowVisibilityEvents != null)
                {
                    m_windowVisibilityEvents.WindowShowing -= WindowShowing;
                    m_windowVisibilityEvents.WindowHiding -= WindowHiding;
                }
                if (m_documentEvents != null)
                    m_documentEvents.DocumentSaved -= AfterDocumentSaved;
                if (m_saveAllCommandEvent != null)
                {
                    m_saveAllCommandEvent.BeforeExecute -= SaveAll_BeforeExecute;
                    m_saveAllCommandEvent.AfterExecute -= SaveAll_AfterExecute;
                }
                if (m_disconnectOE != null)
                    m_disconnectOE.AfterExecute -= DisconnectOEAfterExecute;

                if (IsVSPackage)
                {
                    VSPackageShowToolBar(false);
                }
                else if (m_dte != null && disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown)
                {
                    RemoveMenuItems((CommandBars)m_dte.CommandBars);
                }

                if (m_isReadyMutex != null)
                {
                    m_isReadyMutex.Close();
                    m_isReadyMutex = null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in SsmsUT::OnDisconnection", ex);
            }
        }
    }
}
