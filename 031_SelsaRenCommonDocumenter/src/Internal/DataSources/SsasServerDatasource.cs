/*
 * Records, for each project server node, the server name and the database names selected under it,
 * in two static lists shared by all instances. Each LoadFromXml call appends one entry to both
 * lists, so Databases()[i] belongs to ServerName()[i]; ClearServerAndDatabaseLists resets both
 * together. Comparing, disposing, initializing and finalizing throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal class SsasServerDatasource : DataSource, IComparable<ServerDataSource>, IDisposable
    {
        private static List<List<string>> m_selectedDBs = new List<List<string>>();
        private static List<string> m_servers = new List<string>();
        private string m_server;

        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        public int CompareTo(ServerDataSource other)
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            throw new NotSupportedException();
        }

        public static void ClearServerAndDatabaseLists()
        {
            m_servers.Clear();
            m_selectedDBs.Clear();
        }

        public static List<List<string>> Databases()
        {
            return m_selectedDBs;
        }

        public static List<string> ServerName()
        {
            return m_servers;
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
            // A fresh list per node keeps each server's databases separate.
            List<string> databaseList = new List<string>();

            foreach (XmlElement opt in node.ChildNodes)
            {
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:

                        // If several Properties elements appear, the last one wins; with none,
                        // m_server keeps its earlier value or null.
                        m_server = opt.Attributes[XmlTags.SERVER].Value;

                        break;
                    case XmlTags.DATABASE:

                        string name = opt.Attributes[XmlTags.DATABASENAME].Value;
                        databaseList.Add(name);

                        break;
                }
            }

            // Appended even when the node listed no databases, which keeps the two lists paired by
            // index.
            m_selectedDBs.Add(databaseList);
            m_servers.Add(m_server);
        }
    }
}
