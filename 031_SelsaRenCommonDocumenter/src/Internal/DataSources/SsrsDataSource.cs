/*
 * Documents report files read from paths rather than from a server catalog. LoadFromXml records
 * each item path on the instance and also sorts it into static folder, item and all-items lists
 * shared across instances, plus one server entry per node. InitializeDatasource later opens an
 * agent for every recorded path and pushes the catalog items found into the generator's static
 * lists through SsrsNativeDataSource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal class SsrsDataSource : DataSource
    {
        /// <summary>
        /// These static lists accumulate across every loaded node until ClearServerAndDatabaseLists
        /// empties them.
        /// </summary>
        private static List<string> m_allItemsSelection = new List<string>();
        private static List<string> m_folderSelection = new List<string>();
        private static List<string> m_itemSelection = new List<string>();
        private static List<string> m_servers = new List<string>();

        private string m_server;
        /// <summary>
        /// Per instance, unlike the static lists; InitializeDatasource walks only this node's
        /// paths.
        /// </summary>
        private readonly List<string> m_paths = new List<string>();

        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        public static List<string> AllItems()
        {
            return m_allItemsSelection;
        }

        public static void ClearServerAndDatabaseLists()
        {
            m_servers.Clear();
            m_itemSelection.Clear();
            m_folderSelection.Clear();
            m_allItemsSelection.Clear();
        }

        public static List<string> Folders()
        {
            return m_folderSelection;
        }

        /// <summary>
        /// Case-sensitive suffix test: anything not ending in the four report extensions counts as
        /// a folder, e.g. "Sales.rdl" is a file but "Sales.RDL" is a folder.
        /// </summary>
        public static bool IsFolder(string path)
        {
            return !(path.EndsWith(".rptproj") || path.EndsWith(".rds") || path.EndsWith(".rdl") || path.EndsWith(".rsd"));
        }

        public static bool IsProject(string path)
        {
            return path.EndsWith(".rptproj");
        }

        public static List<string> Items()
        {
            return m_itemSelection;
        }

        public static List<string> Servers()
        {
            return m_servers;
        }

        internal override void FinalizeDatasource()
        {
        }

        /// <summary>
        /// Reads the report files of this node's folders and items through the local agent into the
        /// writer's lists, as the server sources do with a server's catalog.
        /// </summary>
        internal override void InitializeDatasource(DocumentGenerator generator)
        {
            foreach (string path in m_paths)
            {
                // For a file the agent is opened on its directory; e.g. C:\r\a.rdl opens C:\r and
                // keeps only the root item whose full path equals C:\r\a.rdl, ignoring case.
                bool folder = IsFolder(path);
                var agent = AgentFactory.Construct(new AgentConfiguration() { Uri = folder ? path : Path.GetDirectoryName(path) });
                foreach (ICatalogItem item in agent.RootCatalogItems.Where(i => folder || string.Equals(Path.GetFullPath(i.Path), Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase)))
                {
                    // Each matching item and its children are added to the generator's lists.
                    SsrsNativeDataSource.FillCatalogItemLists(item);
                }
            }
        }

        /*
         * <Server>
         *   <Properties
         *     Instance="http://TEST"
         *   />
         *   <Item
         *     Path="http://TEST/ReportServer/Home"
         *     UseChecked="True"
         *   />
         *   <Item
         *     Path="http://TEST/ReportServer/Home/TestReport"
         *   />
         * </Server>
         */

        internal override void LoadFromXml(System.Xml.XmlNode node)
        {
            foreach (System.Xml.XmlElement opt in node.ChildNodes)
            {
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:

                        // The last Properties element wins; the value is only stored for the
                        // server list.
                        m_server = opt.Attributes[XmlTags.INSTANCE].Value;
                        break;

                    case XmlTags.ITEM:

                        string name = opt.Attributes[XmlTags.PATH].Value;
                        m_paths.Add(name);

                        // Every path goes to the all-items list and to exactly one of the folder
                        // or item lists.
                        if (IsFolder(name))
                        {
                            m_folderSelection.Add(name);
                            m_allItemsSelection.Add(name);
                        }
                        else
                        {
                            m_itemSelection.Add(name);
                            m_allItemsSelection.Add(name);
                        }

                        break;
                }
            }

            // One entry per node, added even when no Properties element was read, in which case it
            // is null or the previous value.
            m_servers.Add(m_server);
        }
    }
}
