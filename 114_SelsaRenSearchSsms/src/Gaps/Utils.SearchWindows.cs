// Missing from the first commit: the tool-window pool's taking side, and what 110's search screens are made with (the
// older screens read the session and calling object the command target leaves in 110's Helper; the built ones take
// them as callbacks): written from their callers.
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Search.Contracts;
using SelsaRen.Search.Ssms.SsmsLibrary;
using SelsaRen.Search.ToolWindow;

namespace SelsaRen.Search.Ssms
{
    public static partial class Utils
    {
        /// <summary>
        /// Hiding events of the windows made here, kept so that their handlers stay attached.
        /// </summary>
        static readonly List<WindowVisibilityEvents> s_visibilityEvents = new List<WindowVisibilityEvents>();

        /// <summary>
        /// Shows a tool window holding a control of the given type: one returned to the pool is set up again and
        /// reused, else a new one is made (and goes back to the pool when hidden).
        /// </summary>
        public static Window2 GetToolWindowControlFromPool(DTE2 dte, AddIn addIn, string assemblyPath, string className,
            string windowCaption, ref object controlObject, bool visible)
        {
            Window2 window = null;
            lock (s_padLock)
            {
                if (s_toolWindowPool.ContainsKey(className) && s_toolWindowPool[className].Count > 0)
                {
                    window = s_toolWindowPool[className][0];
                    s_toolWindowPool[className].RemoveAt(0);
                    controlObject = window.Object;
                    if (controlObject is IApexToolWindow)
                        ((IApexToolWindow)controlObject).Init();
                }
            }

            if (window == null)
            {
                window = (Window2)((Windows2)dte.Windows).CreateToolWindow2(addIn, assemblyPath, className, windowCaption,
                    Guid.NewGuid().ToString("B"), ref controlObject);
                WindowVisibilityEvents visibilityEvents = ((Events2)dte.Events).get_WindowVisibilityEvents(window);
                visibilityEvents.WindowHiding += ToolWindow_WindowHiding;
                lock (s_padLock)
                {
                    s_visibilityEvents.Add(visibilityEvents);
                }
            }

            window.Visible = visible;
            return window;
        }

        /// <summary>
        /// The session of the node a search window was opened for.
        /// </summary>
        internal static List<Session> GetSearchSessions()
        {
            var sessions = new List<Session>();
            if (Helper.CSession != null)
                sessions.Add(ToSession(Helper.CSession));
            return sessions;
        }

        /// <summary>
        /// The table or view (or the column of one) a search window was opened for; null for the whole database.
        /// </summary>
        internal static SqlNode GetSearchNode()
        {
            object[] calling = Helper.CallingObjects;
            if (Helper.CSession == null || calling == null || calling.Length < 3)
                return null;

            var session = ToSession(Helper.CSession);
            if (calling.Length > 3)
                return new SqlNode(Convert.ToString(calling[3]), Convert.ToString(calling[1]), Convert.ToString(calling[2]),
                    Convert.ToString(calling[1]), Convert.ToString(calling[0]), string.Empty, session);
            return new SqlNode(Convert.ToString(calling[2]), Convert.ToString(calling[1]), string.Empty, string.Empty,
                Convert.ToString(calling[0]), string.Empty, session);
        }

        /// <summary>
        /// The screens' session of a node's session: a trusted one has no login.
        /// </summary>
        internal static Session ToSession(SelsaRen.Common.Db.CurrentSession cs)
        {
            return cs.TrustedConnection
                ? new Session(cs.ServerName, cs.DatabaseName, null, null)
                : new Session(cs.ServerName, cs.DatabaseName, cs.Login, cs.Password);
        }

        /// <summary>
        /// Goes to a found object in the host's explorer, through the navigation the add-in registered.
        /// </summary>
        internal static void NavigateToNode(SqlNode node)
        {
            if (ContractsManager.ObjectExplorerManager == null || node == null)
                return;

            var cs = new SelsaRen.Common.Db.CurrentSession(node.Server, node.Database, node.Session.TrustedConnection,
                node.UserName, node.Password);
            ContractsManager.ObjectExplorerManager.InvokeNavigateToNode(cs, node.Type, node.SchemaName, node.ObjectName, node.ParentName);
        }

        /// <summary>
        /// Opens a script a search window made in a new query window.
        /// </summary>
        internal static void OpenQueryWindow(string title, string sql, Session session)
        {
            SsmsManager.OpenQuery(sql, false);
        }
    }
}
