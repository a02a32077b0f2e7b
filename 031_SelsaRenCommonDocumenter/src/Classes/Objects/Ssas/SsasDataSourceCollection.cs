/*
 * Builds the data sources listing page of a multidimensional SSAS database and has each data
 * source document itself under that page. The constructor fills the collection from the database
 * metadata, one SsasDataSource per metadata entry. Document fills an HTML template with one table
 * row per data source and calls each data source's Document with a new TOC node as parent. It
 * writes the listing page after the loop. A stop request seen at the start raises
 * UserBrokenProcessException before anything is added to the TOC, the index or the output files.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.DataSource;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    internal class SsasDataSourceCollection : SsasBaseCollection<SsasDataSource>
    {
        public const string CollectionName = "DataSources";
        public new const string NodeName = "Data sources";
        /// <summary>
        /// Cached result of PageName; it stays null until the first read resolves it through the
        /// server.
        /// </summary>
        private string m_pageName;

        public SsasDataSourceCollection(SsasDatabaseMultidimensional database) : base(database)
        {
            // The collection is filled at construction, so Count and enumeration are ready before
            // Document runs.
            ReloadMetadata();
        }

        /// <summary>
        /// For a database named "Sales" this gives "Sales.DataSources", the key passed to the
        /// server's page-name lookup.
        /// </summary>
        public override string DictKey => Database.Name + ".DataSources";

        public override string DocumentingString => strings.SsasDocumentingDataSources;
        public override string PageName
        {
            get
            {
                // Null or empty means the name is not resolved yet, so the server is asked once
                // and later reads reuse the cached value.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, CollectionName);
                }
                return m_pageName;
            }
        }
        public override SsasObjectType Type
        {
            get { return SsasObjectType.DataSource; }
        }

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The partial progress range is sized to the number of data sources; each data
            // source's own Document call then reports within it.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            // Checked once here, after the progress update, so a cancelled run stops before this
            // collection's TOC node or page exists.
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            var dataSource = new StringBuilder(Templates.Instance["ssas_datasources.htm"]);
            dataSource.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            dataSource.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //create toc node
            var tocNode = new ChmTocNode(NodeName, string.Empty)
            {
                File = Url
            };
            // The node is registered in the index and attached to the parent before the loop,
            // because each data source adds its own node beneath it.
            index.AddElement(NodeName, tocNode.File);
            parentNode.AddChildNode(tocNode);

            var dataSourcesHtml = new StringBuilder();
            var totalRows = 0;

            // Each item adds one row (name link, impersonation type, last schema update, creation
            // date), and the rows keep enumeration order.
            foreach (var redundantObj in this)
            {
                var dataSourceHmlt = new StringBuilder();
                dataSourceHmlt.Append("<TR>\n");

                dataSourceHmlt.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(redundantObj.PageName, redundantObj.Name)));

                dataSourceHmlt.Append(HtmlHelper.TableCell(redundantObj.ImpersonationType));

                dataSourceHmlt.Append(HtmlHelper.TableCell(redundantObj.LastSchemaUpdate));

                dataSourceHmlt.Append(HtmlHelper.TableCell(redundantObj.DateCreated));

                dataSourceHmlt.Append("</TR>\n");

                dataSourcesHtml.Append(dataSourceHmlt);
                
                // Child pages are written during the loop, so they exist before this listing page
                // is written at the end.
                redundantObj.Document(files, docOptions, statusReporting, tocNode, index);
                
                totalRows++;
            }

            // The flag is true only when no rows were produced, for example totalRows 0 passes
            // true.
            HtmlHelper.SelectBlock(dataSource, "DATASOURCES", totalRows == 0);

            dataSource.Replace("<!--DATASOURCES_LIST-->", dataSourcesHtml.ToString());

            dataSource.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());
            
            var topBottomContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSource), string.Empty, string.Empty);
            files.WriteResultFile(Path, dataSource.ToString(), topBottomContent);
        }

        public SsasDataSource GetDataSource(string name)
        {
            // Lookup goes through the base collection's name indexer.
            return this[name];
        }

        public override void ReloadMetadata()
        {
            foreach (var dataSourceMetadata in Database.Metadata.DataSources)
            {
                // The cast holds because the constructor accepts only an
                // SsasDatabaseMultidimensional.
                Add(new SsasDataSource(dataSourceMetadata, (SsasDatabaseMultidimensional)Database));
            }
        }
    }
}
