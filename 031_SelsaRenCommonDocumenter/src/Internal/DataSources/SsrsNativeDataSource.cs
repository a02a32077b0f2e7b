/*
 * Reads report catalogs from report servers while the project is loading, not during
 * initialization. For each Item element LoadFromXml builds an agent with default Windows
 * credentials, fetches either the items under the given folder or the root items, and adds them
 * and all their descendants to the generator's static folder, report, shared dataset and data
 * source lists. The last fetched set is kept in a static field for GetSharePointItems.
 * InitializeDatasource and FinalizeDatasource do nothing.
 */
using SelsaRen.Common.Documenter.Helpers;
using SSRSLoader;
using SSRSLoader.Enums;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal class SsrsNativeDataSource : DataSource
    {
        /// <summary>
        /// Overwritten by each Item, so after loading it holds only the last fetch across all
        /// instances.
        /// </summary>
        private static IEnumerable<ICatalogItem> m_allItems;
        private static List<string> m_servers = new List<string>();
        private string m_server;

        internal override GetConnectionOptions GetConnectionOptionsEvent { get; set; }

        public static IEnumerable<ICatalogItem> GetSharePointItems()
        {
            return m_allItems;
        }

        internal override void FinalizeDatasource()
        {
        }

        internal override void InitializeDatasource(DocumentGenerator generator)
        {
        }

        internal override void LoadFromXml(XmlNode node)
        {
            foreach (XmlElement opt in node.ChildNodes)
            {
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:

                        m_server = opt.Attributes[XmlTags.INSTANCE].Value;
                        break;

                    case XmlTags.ITEM:

                        string name = opt.Attributes[XmlTags.PATH].Value;//server path
                        string fl = opt.Attributes[XmlTags.FOLDERPATH].Value;
                        SsrsServerFolder(name, fl);
                        break;
                }
            }

            m_servers.Add(m_server);
        }

        /// <summary>
        /// Recursive, depth-first: each item is sorted by the first interface it matches, in this
        /// order, and its children are visited whatever its type. SsrsDataSource calls it too.
        /// </summary>
        internal static void FillCatalogItemLists(ICatalogItem catalogItem)
        {
            if (catalogItem is IFolder)
            {
                DocumentGenerator.Folders.Add(catalogItem as IFolder);
            }
            else if (catalogItem is IReport)
            {
                DocumentGenerator.Reports.Add(catalogItem as IReport);
            }
            else if (catalogItem is ISharedDataSet)
            {
                DocumentGenerator.SharedDataSets.Add(catalogItem as ISharedDataSet);
            }
            else if (catalogItem is IDataSource)
            {
                DocumentGenerator.DataSources.Add(catalogItem as IDataSource);
            }

            foreach (ICatalogItem child in catalogItem.Children)
            {
                FillCatalogItemLists(child);
            }
        }

        private void InitReportingItems(IAgent agent, string pathToFolder)
        {
            // Fetches only the items under the folder path.
            m_allItems = agent.GetCatalogItemsByPath(pathToFolder);

            foreach (ICatalogItem catalogItem in m_allItems)
            {
                FillCatalogItemLists(catalogItem);
            }
        }

        private void InitReportingItems(IAgent agent)
        {
            m_allItems = agent.RootCatalogItems;

            foreach (ICatalogItem catalogItem in m_allItems)
            {
                FillCatalogItemLists(catalogItem);
            }
        }

        private void SsrsServerFolder(string pathToServer, string pathToFolder)
        {
            IAgent agent = null;

            agent = AgentFactory.Construct(new AgentConfiguration() { Uri = pathToServer, WindowsCredential = { AuthMethod = AuthMethod.DefaultCredential } });

            // The result is discarded; this only evaluates the root items up to the first one.
            agent.RootCatalogItems.Any();

            // An empty FolderPath means the whole server root is read.
            if (pathToFolder != string.Empty)
            {
                InitReportingItems(agent, pathToFolder);
            }
            else
            {
                InitReportingItems(agent);
            }
        }
    }
}
