/*
 * Reads report catalogs from SharePoint-integrated report servers while the project is loading.
 * For each Item element LoadFromXml decrypts the stored password, then builds an agent with the
 * user's credentials and fetches the items under the given folder path. Those items and all their
 * descendants are sorted into the generator's static folder, report, shared dataset and data
 * source lists. The last fetched set is kept in a static field for GetSharePointItems;
 * InitializeDatasource and FinalizeDatasource do nothing.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Misc;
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
    internal class SsrsSharePointDataSource : DataSource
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

                        /*<Server>
                               <Properties
                                    Instance = "http://reports.example/"
                               />
                               <Item
                                    Path="http://reports.example/ReportServer/sites"
                                    UseChecked="False"
                                    FolderPath=""
                                    Username = "administrator"
                                    Password = "<encrypted password>"
                                    Domain = "sharepoint"
                               />
                           </Server>*/


                        string name = opt.Attributes[XmlTags.PATH].Value;//server path
                        string fl = opt.Attributes[XmlTags.FOLDERPATH].Value;
                        // Decrypted per Item, so each item may carry its own credentials.
                        string password = Crypto.Decrypt(opt.Attributes[XmlTags.PASSWORD].Value);
                        string username = opt.Attributes[XmlTags.USERNAME].Value;
                        SsrsServerFolder(name, fl, username, password);
                        break;
                }
            }

            // One entry per node, even without a Properties element, in which case it is null or
            // the previous value.
            m_servers.Add(m_server);
        }

        /// <summary>
        /// Recursive, depth-first: each item is sorted by the first interface it matches and its
        /// children are always visited.
        /// </summary>
        private static void FillCatalogItemLists(ICatalogItem catalogItem)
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
            m_allItems = agent.GetCatalogItemsByPath(pathToFolder);

            foreach (ICatalogItem catalogItem in m_allItems)
            {
                FillCatalogItemLists(catalogItem);
            }
        }

        private void SsrsServerFolder(string pathToServer, string pathToFolder, string userName, string password)
        {
            // Not used afterwards, but a malformed server path throws UriFormatException here
            // before any agent is built.
            Uri myU = new Uri(pathToServer);

            IAgent agent = null;

            // The user domain is "sharepoint" unless the user name holds one ("DOMAIN\user"). The
            // Domain attribute in the project is not read.
            SsrsItemUtil.SplitSharePointLogin(userName, out string userDomain, out userName);
            // The split user name and domain and the decrypted password go into the credential
            // along with AuthMethod.DefaultCredential.
            agent = AgentFactory.Construct(new AgentConfiguration() { Uri = pathToServer, WindowsCredential = { AuthMethod = AuthMethod.DefaultCredential, UserDomain = userDomain, UserName = userName, UserPassword = password } });

            // The result is discarded; this only evaluates the root items up to the first one.
            agent.RootCatalogItems.Any();

            // Always fetches by folder path, even when FolderPath is empty, unlike the native
            // source, which reads the root items in that case.
            InitReportingItems(agent, pathToFolder);
        }
    }
}
