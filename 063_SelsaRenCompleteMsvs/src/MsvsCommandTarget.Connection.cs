using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.CommandBars;
using SelsaRen.Complete.Msvs.MenuItems;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// The host's half of the add-in: Visual Studio hands in its DTE and the add-in object.
    /// </summary>
    public sealed partial class MsvsCommandTarget
    {
        /// <summary>
        /// Method required to implement the IDTExtensibility2 interface. Receives notification that the Add-in is
        /// being loaded: the providers, the IDE's window and key events, the menu and the Server Explorer item.
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += ProcessUnhandledException;

                m_dte = (DTE2)application;
                m_addInInst = (AddIn)addInInst;
                m_options = CompleteOptions.Instance;

                m_autocompleteProvider = new AutocompleteProvider(m_dte);
                m_autocompleteProvider.TabClosed += TabClosedEventHandler;
                m_autoReplaceProvider = new AutoreplaceProvider(m_dte);

                Events2 events = (Events2)m_dte.Events;
                m_windowsEvents = events.get_WindowEvents(null);
                m_windowsEvents.WindowActivated += WindowActivated;
                m_windowsEvents.WindowCreated += WindowCreated;
                m_textDocumentKeyPressEvents = events.get_TextDocumentKeyPressEvents(null);
                m_textDocumentKeyPressEvents.AfterKeyPress += AfterKeyPressEventHandler;

                DeleteAllOldCommands();
                AddToMainMenu();
                AddToObjectNodeMenu();
                AddToEditorContextMenu();

                GetMainThreadDispatcher(m_dte as DTE);

                // Last: a licence refused here leaves autocomplete off and the rest of the add-in in place.
                if (m_options.IsEnableComplete)
                    m_autocompleteProvider.ActivateAutocomplete();
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::OnConnection", exception);
            }
        }

        /// <summary>
        /// Method required to implement the IDTExtensibility2 interface. Receives notification that the Add-in is
        /// being unloaded.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                if (m_windowsEvents != null)
                {
                    m_windowsEvents.WindowActivated -= WindowActivated;
                    m_windowsEvents.WindowCreated -= WindowCreated;
                }

                if (m_textDocumentKeyPressEvents != null)
                    m_textDocumentKeyPressEvents.AfterKeyPress -= AfterKeyPressEventHandler;

                if (m_commandBarPopupSelsaRenCompleteObjectLevel != null)
                    m_commandBarPopupSelsaRenCompleteObjectLevel.Delete(Type.Missing);

                AppDomain.CurrentDomain.UnhandledException -= ProcessUnhandledException;

                Dispose();
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::OnDisconnection", exception);
            }
        }

        /// <summary>
        /// The snippet commands (which QueryStatus, Exec and UpdateShortcuts answer) on the SQL editor's context menu,
        /// or the code window's where Visual Studio has no SQL editor menu.
        /// </summary>
        private void AddToEditorContextMenu()
        {
            try
            {
                CommandBars commandBars = (CommandBars)m_dte.CommandBars;
                CommandBar contextMenu;
                try
                {
                    contextMenu = commandBars[SQL_CONTEXT_MENU_ID];
                }
                catch (Exception)
                {
                    contextMenu = commandBars[CONTEXT_MENU_ID];
                }

                new CreateSnippetMenu(this, m_options.CreateSnippetShortcut, m_options.CreateSnippetShortcutText).AddCommand(contextMenu);
                new InsertSnippetMenu(this, m_options.InsertSnippetShortcut, m_options.InsertSnippetShortcutText).AddCommand(contextMenu);
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::AddToEditorContextMenu", exception);
            }
        }

        /// <summary>
        /// "SelsaRen Complete" on Server Explorer's object node menu, holding the assign-replacement item.
        /// </summary>
        private void AddToObjectNodeMenu()
        {
            try
            {
                CommandBar objectNodeCommandBar = ((CommandBars)m_dte.CommandBars)[IsMsvs2005 ? "Single objet" : "Object Node"];

                m_commandBarPopupSelsaRenCompleteObjectLevel = (CommandBarPopup)objectNodeCommandBar.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, 1, true);
                m_commandBarPopupSelsaRenCompleteObjectLevel.Caption = MENU_ID;

                CommandBarButton assignAutoReplacement = (CommandBarButton)m_commandBarPopupSelsaRenCompleteObjectLevel.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, 1, true);
                assignAutoReplacement.Caption = GuiStrings.MIT_ASSIGN_AUTOREPLACEMENT;
                assignAutoReplacement.Click += AutoReplacements_ContextMenuClick;
            }
            catch (Exception exception)
            {
                LogHelper.LogException("Error in MsvsCommandTarget::AddToObjectNodeMenu", exception);
            }
        }
    }
}
