/*
 * Collects Tableau server connection details and selected site names from project nodes into two
 * static lists shared by all instances, for other code to read through TableauServers() and
 * Sites(). LoadFromXml adds one entry per Properties element and one site list per node, and
 * ClearServerAndSitesLists empties both. Comparing, disposing, initializing and finalizing throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Misc;
using SelsaRen.Common.TableauApi;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal class TableauServerDatasource : DataSource, IComparable<ServerDataSource>, IDisposable
    {
        /// <summary>
        /// Each tuple holds the server, user name, decrypted password and content URL, in that
        /// order.
        /// </summary>
        private static List<Tuple<string,string,string,string>> m_server = new List<Tuple<string, string, string, string>>();
        /// <summary>
        /// One list of site names per loaded node.
        /// </summary>
        private static List<List<string>> m_selectedSites = new List<List<string>>();

        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        public int CompareTo(ServerDataSource other)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            throw new NotSupportedException();
        }

        public static void ClearServerAndSitesLists()
        {
            m_server.Clear();
            m_selectedSites.Clear();
        }

        public static List<List<string>> Sites()
        {
            return m_selectedSites;
        }

        public static List<Tuple<string, string, string, string>> TableauServers()
        {
            return m_server;
        }

        internal override void FinalizeDatasource()
        {
            throw new NotSupportedException();
        }

        internal override void InitializeDatasource(DocumentGenerator generator)
        {
            throw new NotSupportedException();
        }

        internal override void LoadFromXml(XmlNode node)
        {
            List<string> siteList = new List<string>();

            foreach (XmlElement opt in node.ChildNodes)
            {
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:

                        // The password is decrypted while loading; each Properties element adds an
                        // entry, so the two lists line up by index only when every node has
                        // exactly one.
                        Tuple<string, string, string, string> serverConnectionDetails =
                            Tuple.Create<string, string, string, string>(
                                opt.Attributes[XmlTags.SERVER].Value,
                                opt.Attributes[XmlTags.USERNAME].Value,
                                Crypto.Decrypt(opt.Attributes[XmlTags.PASSWORD].Value),
                                opt.Attributes[XmlTags.CONTENTURL].Value
                            );

                        m_server.Add(serverConnectionDetails);

                        break;

                    case XmlTags.SITE:

                        string name = opt.Attributes[XmlTags.SITENAME].Value;
                        siteList.Add(name);

                        break;
                }
            }

            // Appended even when the node lists no sites.
            m_selectedSites.Add(siteList);
        }
    }
}
