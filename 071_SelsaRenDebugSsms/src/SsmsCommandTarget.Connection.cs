using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Debug.Ssms.SsmsLibrary;

namespace SelsaRen.Debug.Ssms
{
    public partial class SsmsCommandTarget
    {
        /// <summary>
        /// Connects the add-in to the host: its About command, its Object Explorer menus for databases, stored procedures and
        /// functions, its windows' events and the remote control channel
        /// </summary>
        public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            try
            {
                dte = (EnvDTE80.DTE2)application;
                this.addInInst = (EnvDTE.AddIn)addInInst;
                SetupHelpLinks();
                System.Windows.Forms.Application.ThreadException += Application_ThreadException;

                windowEvents = dte.Events.get_WindowEvents(null);
                windowEvents.WindowClosing += windowEvents_WindowClosing;
                windowsVisEvents = ((EnvDTE80.Events2)dte.Events).get_WindowVisibilityEvents(null);
                windowsVisEvents.WindowHiding += windowsVisEvents_WindowHiding;

                menus["DebuggerAbout"] = new AddInMenuItemBase(dte, this.addInInst, "DebuggerAbout", "About SelsaRen Debug...", "Tools");

                IObjectExplorerService oes = ServiceCache.GetObjectExplorer();
                FieldInfo fi = oes == null ? null : oes.GetType().GetField("tree", BindingFlags.Instance | BindingFlags.NonPublic);
                TreeView tree = fi == null ? null : fi.GetValue(oes) as TreeView;
                if (tree != null)
                {
                    SsmsManager.AddMenus(tree, MenuDescriptions());
                    SsmsManager.OnNodeSelected += SsmsManager_OnNodeSelected;
                    SsmsManager.MenuItemClicked += SsmsManager_MenuItemClicked;
                }

                SsmsRemoteControl.Configure(this);
            }
            catch (Exception ex)
            {
                Utils.DisplayExceptionReporter(ex);
            }
        }

        private static IEnumerable<SsmsMenuDescription> MenuDescriptions()
        {
            yield return Menu("DebugDatabase", "Database", "Stored Procedure", true);
            yield return Menu("DebugStoredProcedure", "StoredProcedure", "Stored Procedure", false);
            yield return Menu("DebugUserDefinedFunction", "UserDefinedFunction", "User Defined Function", false);
        }

        private static SsmsMenuDescription Menu(string name, string nodeType, string objectKind, bool serviceBroker)
        {
            var items = new List<SsmsMenuItemDescription>
            {
                new SsmsMenuItemDescription { Name = name + "Debug", Text = "Debug " + objectKind + "..." },
                new SsmsMenuItemDescription { Name = name + "Profile", Text = "Profile " + objectKind + "..." },
                new SsmsMenuItemDescription { Name = name + "Lazy", Text = "\"Lazy Debug\" " + objectKind + "..." }
            };
            if (serviceBroker)
                items.Add(new SsmsMenuItemDescription { Name = name + "Broker", Text = "Show Visual Service Broker...", breakBefore = true });
            return new SsmsMenuDescription { Name = name, Text = "SelsaRen Debug", NodeType = nodeType, BreakBefore = true, MenuItemDescriptions = items };
        }
    }
}
