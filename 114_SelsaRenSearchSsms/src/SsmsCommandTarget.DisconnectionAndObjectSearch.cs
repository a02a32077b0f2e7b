// OnDisconnection (the host and 113's loader call it), which undoes what OnConnection set up, and the object search
// (Exec and the Object Explorer menu call it), which opens 110's object search screen for the selected node's server in
// the add-in's object search window (the fields, window events and hiding handler the file holds for it), behind the
// same evaluation check as the other node commands.
using System;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Search.Ssms.Properties;
using SelsaRen.Search.Ssms.SsmsLibrary;

namespace SelsaRen.Search.Ssms
{
    public partial class SsmsCommandTarget
    {
        /// <summary>The object is notified when it is unloaded</summary>
        /// <param name="disconnectMode">Describes how the Add-in is being unloaded</param>
        /// <param name="custom">Custom parameters</param>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            try
            {
                LogHelper.LogInformation("SsmsCommandTarget OnDisconnection invoked.");
                SsmsManager.OnMenuItemClicked -= SsmsManager_MenuItemClicked;
                foreach (AddInMenuItemBase menu in s_menus.Values)
                {
                    menu.DeleteCommand();
                }
                s_menus.Clear();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during disconnection procedure; ", ex);
            }
        }

        /// <summary>Start database object search funcionality</summary>
        private void InvokeDatabaseObjectSearch()
        {
            try
            {
                if (!ShowEvaluationFormWrapper())
                    return;

                NodeInformationParser nodeParser = new NodeInformationParser(SsmsManager.CurrentNodeInfo);
                if (nodeParser.ExtractBasicNodeData())
                {
                    if (!GetIsServerConnected(nodeParser.Server, true))
                    {
                        Messages.ShowWarning(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                        return;
                    }

                    // The search window reads these static Helper values when it makes its screen.
                    Helper.CSession = ConvertFromNodeParser(nodeParser);
                    Helper.CallingObjects = null;
                    Helper.ChangeVSMenu = false;

                    if (m_myToolWindowObjectSearch == null)
                    {
                        object instance = null;
                        m_myToolWindowObjectSearch = ((Windows2)m_dte.Windows).CreateToolWindow2(m_addInInstance,
                            Assembly.GetExecutingAssembly().Location, typeof(ObjectSearchWraper).FullName, "Database object search",
                            Guid.NewGuid().ToString("B"), ref instance);
                        m_objectSearchUserControl = instance as ObjectSearchWraper;
                        m_objectSearchVisibilityEvents = ((Events2)m_dte.Events).get_WindowVisibilityEvents(m_myToolWindowObjectSearch);
                        m_objectSearchVisibilityEvents.WindowShowing += objectSearch_WindowShowing;
                        m_objectSearchVisibilityEvents.WindowHiding += objectSearch_WindowHiding;
                    }

                    m_myToolWindowObjectSearch.Visible = true;
                }
                else if (!GetIsServerConnected(nodeParser.Server, true))
                {
                    Messages.ShowMessage(GuiStrings.OE_NOT_CONNECTED, string.Empty);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Exception in SSMS:InvokeDatabaseObjectSearch", ex);
                HandleExceptionForRefactors(ex);
            }
        }
    }
}
