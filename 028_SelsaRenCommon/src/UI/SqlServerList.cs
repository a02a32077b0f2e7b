using SelsaRen.Common.Settings;
using System;
using System.ComponentModel;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Class SqlServerList.
    /// Implements the <see cref="System.ComponentModel.BindingList{SelsaRen.Common.Settings.ServerInfo2}" />
    /// </summary>
    internal class SqlServerList : BindingList<ServerInfo2>
    {
        /// <summary>
        /// Inserts the item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, ServerInfo2 item)
        {
            // The check runs before the base insert, so a rejected item leaves the list unchanged.
            // Add and Insert both go through this method.
            CheckDublicatedNames(item);
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Checks the dublicated names.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <exception cref="System.ArgumentException"></exception>
        public void CheckDublicatedNames(ServerInfo2 item)
        {
            // Equality is defined by ServerInfo2.Equals. The instance being checked is skipped, so
            // re-checking an item that is already in the list does not throw.
            foreach (var serverInfo in this)
            {
                if (!ReferenceEquals(serverInfo, item) && serverInfo.Equals(item))
                {
                    throw new ArgumentException("Server '" + serverInfo + "' already exists.");
                }
            }
        }

        /// <summary>
        /// Checks for server existance.
        /// </summary>
        /// <param name="serverName">The name of the server.</param>
        /// <returns>True if server exists in the list, else false.</returns>
        public bool Contains(string serverName)
        {
            foreach (var serverInfo in this)
            {
                // Matching uses OrdinalIgnoreCase, so "Srv" and "SRV" count as the same server.
                if (string.Compare(serverName, serverInfo.ServerName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks for server existance.
        /// </summary>
        /// <param name="serverName">The server name.</param>
        /// <param name="displayName">The custom display name.</param>
        /// <returns>True if server exists in the list, else false.</returns>
        public bool Contains(string serverName, string displayName)
        {
            // A null or empty display name falls back to a match on the server name alone.
            // Otherwise both names must match, case-insensitively.
            if (!string.IsNullOrEmpty(displayName))
            {
                foreach (var serverInfo in this)
                {
                    if (string.Compare(serverName, serverInfo.ServerName, StringComparison.OrdinalIgnoreCase) == 0
                        && string.Compare(displayName, serverInfo.DisplayName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return true;
                    }
                }
                
                return false;
            }

            return Contains(serverName);
        }
    }
}
