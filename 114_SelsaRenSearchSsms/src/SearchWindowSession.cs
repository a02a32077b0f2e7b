// What 110's search screens are made with in the add-ins' search windows. The older
// screens read the session and calling object the command target leaves in 110's Helper; the built ones take them as
// callbacks: the node's session, the object the search was opened for, and the navigation the add-in registered.
// Compiled into both add-ins (112, 114).
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Search.Contracts;

namespace SelsaRen.Search
{
    internal static class SearchWindowSession
    {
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

    }
}
