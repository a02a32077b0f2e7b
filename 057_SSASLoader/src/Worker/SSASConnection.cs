/*
 * Opens Analysis Services connections through the MSOLAP provider and caches them by server name
 * in a shared static map, so repeated Instance calls reuse one connected Server until Disconnect
 * closes and drops it.
 */
using System;
using System.Collections.Generic;
using Microsoft.AnalysisServices;

namespace SSASLoader.Worker
{
    internal class SSASConnection
    {
        /// <summary>
        /// Keys are case-sensitive, so "SRV" and "srv" get separate connections.
        /// </summary>
        private static readonly Dictionary<string, Server> Instances = new Dictionary<string, Server>();

        internal static void Disconnect(string serverName)
        {
            if (Instances.ContainsKey(serverName))
            {
                Instances[serverName].Disconnect();
                Instances.Remove(serverName);
            }
        }

        internal static Server Instance(string serverName, bool saveInstance = true)
        {
            if (Instances.ContainsKey(serverName))
                return Instances[serverName];
            Server newInstance = CreateServerConnection(serverName);
            // An uncached connection is invisible to Disconnect, so the caller must close it
            // itself.
            if (saveInstance)
                Instances.Add(serverName, newInstance);
            return newInstance;
        }

        private static Server CreateServerConnection(string serverName)
        {
            if (string.IsNullOrWhiteSpace(serverName))
            {
                throw new NullReferenceException("ServerName property can't be null or empty");
            }
            Server result = new Server();
            result.Connect(string.Format("Provider=MSOLAP;Data Source={0}", serverName));
            return result;
        }
    }
}
