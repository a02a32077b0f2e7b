/*
 * Abstract base for a documented Tableau site. It pairs the loader's site metadata with its server
 * and a sorted map of object collections by type. The site name drives both the dictionary key and
 * the page name. Reference paths and URLs are built from the server name and that page name.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader;
using SelsaRen.Common.TableauLoader.DataModels;
using SelsaRen.Common.TableauLoader.TableauAPI.Interfaces;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    public abstract class TableauSites : IDocumentableTableauSiteObject
    {
        /// <summary>
        ///     Container for the all objects inside of the site
        /// </summary>
        protected readonly SortedList<TableauObjectType, ITableauBaseCollection> m_objectCollections =
            new SortedList<TableauObjectType, ITableauBaseCollection>();
        public Site Metadata;

        protected TableauSites(Site siteMetadata, TableauInstance server)
        {
            Metadata = siteMetadata;
            Server = server;
        }

        public TableauInstance Server { get; }

        public SortedList<TableauObjectType, ITableauBaseCollection> SiteObjects =>
            m_objectCollections;

        /// <summary>
        ///     Site URL
        /// </summary>
        public string SiteUrl => Metadata.SiteUrl ?? string.Empty;

        public string DictKey => Name;

        /// <summary>
        ///    Returns reference
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);
            var sb = new StringBuilder(string.Empty);
            var outer = "TABLEAU";
            sb.Append(DocFiles.EncodeFileName(outer));
            sb.Append(delimiter);
            sb.Append(DocFiles.EncodeFileName(Server.ServerName));
            sb.Append(delimiter);
            sb.Append(PageName);
            return sb.ToString();
        }
        public string Name => Metadata.Name;
        public TableauObjectType ObjectType => TableauObjectType.Site;
        /// <summary>
        /// Built directly from the site name, not through the shared numbered page-name registry.
        /// </summary>
        public string PageName => Name + ".htm";

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        public abstract void Document(
            DocFiles files,
            Options.DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index);
    }
}
