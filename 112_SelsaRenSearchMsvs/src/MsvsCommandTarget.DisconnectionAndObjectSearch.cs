// OnDisconnection (the host and 113's loader call it), which removes the commands OnConnection added, and the object
// search (Exec calls it), which opens 110's object search screen for the Server Explorer node's connection in the
// add-in's object search window (the fields and window events the file holds for it), behind the same evaluation and
// connection checks as the text search.
using System;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Search.Msvs
{
    public partial class MsvsCommandTarget
    {
        /// <summary>
        /// Occurs when the add-in is unloaded.
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            try
            {
                LogHelper.LogInformation("MsvsCommandTarget OnDisconnection invoked.");
                foreach (AddInMenuItemBase menu in menus.Values)
                {
                    menu.DeleteCommand();
                }
                menus.Clear();
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during disconnection procedure; ", ex);
            }
        }

        /// <summary>
        /// Invokes Database Object Search on the selected connection.
        /// </summary>
        /// <param name="obj">Holds the information on the selected object in the server explorer.</param>
        private void InvokeDatabaseObjectSearch(MSVSObjectInformation obj)
        {
            LogHelper.LogInformation("InvokeDatabaseObjectSearch is called.");

            if (!ShowEvaluationFormWrapper())
            {
                return;
            }

            if (String.IsNullOrEmpty(obj.Server) || String.IsNullOrEmpty(obj.Database))
            {
                Messages.ShowWarning(Properties.GuiStrings.GUI_CANNOT_PERFORM_OBJECT_DATABASE_SEARCH);
                return;
            }

            if (Utils.CheckConnectionForSelectedNode(false, obj))
            {
                try
                {
                    // The search window reads these static Helper values when it makes its screen.
                    Helper.CSession = new CurrentSession(obj.Server, obj.Database, obj.IntegratedSecurity, obj.Username, obj.Password);
                    Helper.CallingObjects = null;
                    Helper.ChangeVSMenu = true;

                    if (m_myToolWindowObjectSearch == null)
                    {
                        object instance = null;
                        m_myToolWindowObjectSearch = ((Windows2)m_dte.Windows).CreateToolWindow2(m_addIn,
                            Assembly.GetExecutingAssembly().Location, typeof(ObjectSearchWraper).FullName, "Database object search",
                            Guid.NewGuid().ToString("B"), ref instance);
                        m_objectSearchUserControl = instance as ObjectSearchWraper;
                        m_objectSearchVisibilityEvents = ((Events2)m_dte.Events).get_WindowVisibilityEvents(m_myToolWindowObjectSearch);
                        m_objectSearchVisibilityEvents.WindowShowing += objectSearch_WindowShowing;
                        m_objectSearchVisibilityEvents.WindowHiding += objectSearch_WindowHiding;
                    }

                    m_myToolWindowObjectSearch.Visible = true;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Exception in MSVS:InvokeDatabaseObjectSearch", ex);
                    HandleExceptionForRefactors(ex, obj);
                }
            }
        }
    }
}
