/*
 * Keeps the process-wide list of connected SQL Server sessions and the databases linked on them,
 * keyed by server and database. AddServerLinkedDatabasesToList ties the two together. It registers
 * a session, then gives each configured link on the same server a cloned session set to the link's
 * database, refreshes that link's object collection and adds the link. FormatServerName rewrites
 * local aliases and IP addresses as host names, using a static cache of DNS results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Properties;
using static SelsaRen.SourceControl.Domain.Common.Extensions;
using DatabaseModel = SelsaRen.Common.SC.Enums.DatabaseModel;

namespace SelsaRen.SourceControl.Domain.Options
{
    public class CurrentSessionHelper
    {
        #region Singleton
        private static readonly Lazy<CurrentSessionHelper> s_instance = new Lazy<CurrentSessionHelper>(() => new CurrentSessionHelper());
        public static CurrentSessionHelper Instance => s_instance.Value;
        #endregion

        #region Public method

        /// <summary>
        /// One link per server and database pair; AddLink keeps the first and ignores later ones.
        /// </summary>
        private Dictionary<ServerAndDb, LinkDatabaseInfo> m_activeDatabases = new Dictionary<ServerAndDb, LinkDatabaseInfo>();
        public List<MsSQLConnectionInfo> ConnectedSqlServers = new List<MsSQLConnectionInfo>();

        public MsSQLConnectionInfo ActiveConnectionInfo { get; set; }

        /// <summary>
        /// For given connection infom is linked any database
        /// </summary>
        public bool IsAnyLinked => m_activeDatabases.Values.Any();

        public bool IsSharedLinked => m_activeDatabases.Values.Any(x =>  x.DatabaseInfo.DatabaseModel == DatabaseModel.Shared);

        public void AddConnectedServer(MsSQLConnectionInfo currentSession)
        {
            if (!IsConnectedServerExists(currentSession))
            {
                ConnectedSqlServers.Add(currentSession);
            }
        }

        public void RemoveConnectedServer(MsSQLConnectionInfo currentSession)
        {
            var item = FindSession(currentSession);

            if (item != null)
            {
                ConnectedSqlServers.Remove(item);
            }
        }

        public MsSQLConnectionInfo FindSession(MsSQLConnectionInfo session)
        {
            // Two sessions count as the same when ServerName matches exactly and the display names
            // match under CompareNullOrEmpty.
            return ConnectedSqlServers.Find(s => s.ServerName.Equals(session.ServerName)
                                                     && s.DisplayName.CompareNullOrEmpty(session.DisplayName));
        }
        private bool IsConnectedServerExists(MsSQLConnectionInfo session)
        {
            return FindSession(session) != null;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Rewrites a leading ".", "localhost" or "(local)" to the machine name and keeps the rest.
        /// For example, ".\SQLEXPRESS" becomes "&lt;machine&gt;\SQLEXPRESS". The prefix tests are
        /// case-sensitive, so "LOCALHOST" is left as it is.
        /// </summary>
        public static string FormatServerName(string server)
        {
            try
            {
                if ( server.StartsWith( "." ) )
                {
                    var temp = server.Remove( 0, 1 );
                    server = Environment.MachineName + temp;
                }
                else if ( server.StartsWith( "localhost" ) )
                {
                    var temp = server.Remove( 0, "localhost".Length );
                    server = Environment.MachineName + temp;
                }
                else if ( server.StartsWith( "(local)" ) )
                {
                    var temp = server.Remove( 0, "(local)".Length );
                    server = Environment.MachineName + temp;
                }
                else if ( Regex.IsMatch( server, @"^\d" ) )//To convert server name when the server is 127.0.0.1
                {
                    var myServer = server;
                    IPAddress address;
                    if ( server.Contains( "\\" ) )
                    {
                        var index = myServer.IndexOf( "\\", StringComparison.Ordinal );
                        if ( IPAddress.TryParse( myServer.Substring( 0, index ), out address ) )
                        {
                            string temp = myServer.Remove( 0, address.ToString().Length );
                            server = GetServerNameFromIpAddress( address ) + temp;
                        }
                    }
                    else if ( IPAddress.TryParse( myServer, out address ) )
                    {
                        server = GetServerNameFromIpAddress( address );
                    }
                }

                return server;
            }
            catch ( Exception ex )
            {
                // Any exception, including from a null server, is logged, and the input is
                // returned as it was.
                AddinLogger.Instance.Error( string.Format( GUIStrings.LOG_ERROR_FORMATING_SERVER_NAME, server ) );
                AddinLogger.Instance.Exception( ex );

                return server;
            }
        }
        #endregion

        #region Private methods

        private static readonly Dictionary<IPAddress, string> s_knownIpAddresses = new Dictionary<IPAddress, string>();

        private static string GetServerNameFromIpAddress(IPAddress ip)
        {
            string server;
            // Lookups are cached for the life of the process, so DNS is queried at most once per
            // address.
            if ( s_knownIpAddresses.ContainsKey( ip ) )
            {
                s_knownIpAddresses.TryGetValue( ip, out server );
            }
            else
            {
                try
                {
                    server = Dns.GetHostEntry( ip ).HostName;
                }
                catch ( Exception )
                {
                    // A failed lookup caches the address text, so that address is never looked up
                    // again.
                    server = ip.ToString();
                }

                if ( !s_knownIpAddresses.ContainsKey( ip ) )
                {
                    s_knownIpAddresses.Add( ip, server );
                }
            }

            return server;
        }

        #endregion
         
        public bool OptionsChanged { get; set; }


        public void AddLink(LinkDatabaseInfo linkDatabaseInfo)
        {
            var key = linkDatabaseInfo.DatabaseInfo.ServerAndDb;
            if (m_activeDatabases.ContainsKey(key))
            {
                return;
            }

            m_activeDatabases.Add(linkDatabaseInfo.DatabaseInfo.ServerAndDb, linkDatabaseInfo);
        }

        public Dictionary<string, List<LinkDatabaseInfo>> GetGroupedByServer()
        {
            // Groups the active links by server name, for example two databases on "SRV1" give one
            // "SRV1" entry with a two-item list.
            return m_activeDatabases.Values.GroupBy(server => server.DatabaseInfo.ServerAndDb.Server,
                                                            linkDatabaseInfo => linkDatabaseInfo,
                                                            (key, links) => new {server = key, links = links.ToList()})
                .ToDictionary(key => key.server, db => db.links);
        }

        public void AddServerLinkedDatabasesToList(MsSQLConnectionInfo currentSession)
        {
            AddConnectedServer(currentSession);
            // Only links whose server string equals the session's ServerName exactly are attached.
            foreach (var linkDatabaseInfo in NewApplicationOptions.Instance.LinksCollection.Links.Where(link => currentSession.ServerName == link.DatabaseInfo.ServerAndDb.Server))
            {
                // Each link's session comes from Clone and then gets its own DatabaseName.
                linkDatabaseInfo.DatabaseInfo.CurrentSession = currentSession.Clone();
                linkDatabaseInfo.DatabaseInfo.CurrentSession.DatabaseName = linkDatabaseInfo.DatabaseInfo.ServerAndDb.Database;
                // Refreshed before AddLink, so an already registered key still gets its object
                // collection updated through the new session.
                linkDatabaseInfo.DatabaseInfo.SqlObjectInfoCollection.UpdateCollection(linkDatabaseInfo.DatabaseInfo.CurrentSession);
                AddLink(linkDatabaseInfo);
            }
        }

        public void RemoveByServer(string serverName)
        {
            var serversToRemove = new List<ServerAndDb>();
            // Keys are collected first and removed afterwards, because removing from the
            // dictionary while enumerating Keys throws.
            foreach (var key in m_activeDatabases.Keys)
            {
                if (key.Server.Equals(serverName))
                {
                    serversToRemove.Add(key);
                }
            }

            serversToRemove.ForEach(x => m_activeDatabases.Remove(x));
        }

        public void RemoveLink(LinkDatabaseInfo linkDatabaseInfo)
        {
            var key = linkDatabaseInfo.DatabaseInfo.ServerAndDb;
            // Removing a link that is not registered is a no-op.
            if (!m_activeDatabases.ContainsKey(key))
            {
                return;
            }

            m_activeDatabases.Remove(key);
        }
    }
}
