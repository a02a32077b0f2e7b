/*
 * Builds the data source views listing page of a multidimensional SSAS database and has each view
 * document itself under it. The constructor loads one SsasDataSourceView per view in the database
 * metadata. Document renders one row per view, with its name, a link to its data source, last
 * schema update and creation date. Between rendering each row and counting it, Document calls the
 * view's Document with a new TOC node as parent, and it writes the listing page last. A stop
 * request seen at the start throws UserBrokenProcessException before the TOC, index or files
 * change.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    internal class SsasDataSourceViewCollection : SsasBaseCollection<SsasDataSourceView>
    {
        public const string CollectionName = "DataSourceViews";
        public new const string NodeName = "Data source views";
        /// <summary>
        /// Cached result of PageName, resolved lazily on first read.
        /// </summary>
        private string m_pageName;

        public SsasDataSourceViewCollection(SsasDatabaseMultidimensional database) : base(database)
        {
            // The collection is filled on construction, so Count is correct when Document sizes
            // the progress range.
            ReloadMetadata();
        }

        /// <summary>
        /// For database "Sales" this gives "Sales.DataSourceViews", the key used for the page-name
        /// lookup.
        /// </summary>
        public override string DictKey => Database.Name + ".DataSourceViews";

        public override string DocumentingString => strings.SsasDocumentingDataSourceViews;

        public override string PageName
        {
            get
            {
                // The server lookup runs only while the cached value is null or empty, and later
                // reads reuse the result.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, CollectionName);
                }
                return m_pageName;
            }
        }
        public override SsasObjectType Type
        {
            get { return SsasObjectType.DataSourceView; }
        }

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // One partial step per view; each view's Document advances it with NextPartial.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            // Checked before any output, so a cancelled run leaves no node or page for this
            // collection.
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            var dataSourceView = new StringBuilder(Templates.Instance["ssas_datasourceviews.htm"]);
            dataSourceView.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            dataSourceView.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //create toc node
            var tocNode = new ChmTocNode(NodeName, string.Empty)
            {
                File = Url
            };
            // Registered before the loop because every view attaches its own node under tocNode.
            index.AddElement(NodeName, tocNode.File);
            parentNode.AddChildNode(tocNode);

            var dataSourceViewsHtml = new StringBuilder();
            var totalRows = 0;

            // Rows follow enumeration order, and each view's page is written before this listing
            // page.
            foreach (var dsv in this)
            {
                var dataSourceViewRowHtml = new StringBuilder();
                dataSourceViewRowHtml.Append("<TR>\n");

                dataSourceViewRowHtml.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dsv.PageName, dsv.Name)));

                // The data source is resolved by the view's DataSourceId; when no match is found,
                // the cell is left empty instead of holding a broken link.
                var ds = ((SsasDatabaseMultidimensional)Database).GetDataSourceById(dsv.DataSourceId);
                dataSourceViewRowHtml.Append(HtmlHelper.TableCell(ds != null ? HtmlHelper.MakeHref(ds.PageName, ds.Name) : string.Empty));

                dataSourceViewRowHtml.Append(HtmlHelper.TableCell(dsv.LastSchemaUpdate));

                dataSourceViewRowHtml.Append(HtmlHelper.TableCell(dsv.DateCreated));

                dataSourceViewRowHtml.Append("</TR>\n");

                dataSourceViewsHtml.Append(dataSourceViewRowHtml);

                dsv.Document(files, docOptions, statusReporting, tocNode, index);
                
                totalRows++;
            }

            // True only when the database has no data source views.
            HtmlHelper.SelectBlock(dataSourceView, "DATASOURCEVIEWS", (totalRows == 0));

            dataSourceView.Replace("<!--DATASOURCEVIEWS_LIST-->", dataSourceViewsHtml.ToString());

            dataSourceView.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());
            
            var topBottomContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSourceView), string.Empty, string.Empty);
            files.WriteResultFile(Path, dataSourceView.ToString(), topBottomContent);
        }

        public SsasDataSourceView GetDataSourceView(string name)
        {
            // Delegates to the base collection's name indexer.
            return this[name];
        }

        public override void ReloadMetadata()
        {
            foreach (var dataSourceViewMetadata in Database.Metadata.DataSourceViews)
            {
                // The cast is valid because only an SsasDatabaseMultidimensional can be passed to
                // the constructor.
                Add(new SsasDataSourceView(dataSourceViewMetadata, (SsasDatabaseMultidimensional)Database));
            }
        }
    }
}
