/*
 * Holds the connections of one tabular database and renders the connections summary page. The
 * constructor immediately loads one SsasConnection per data source in the database metadata. If
 * loading throws, only the exception message is logged at info level, and connections added before
 * the failure stay in the collection. Document sets up progress for Count items, writes one table
 * row per connection, documents each connection under this collection's TOC node, and then fills
 * the list block and row total before writing the page.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using SelsaRen.Common.Logging;
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    internal class SsasConnectionCollection : SsasBaseCollection<SsasConnection>
    {
        public const string CollectionName = "Connections";

        /// <summary>
        /// Caches the collection page name on first read of PageName.
        /// </summary>
        private string m_pageName;

        public SsasConnectionCollection(SsasDatabaseTabular database) : base(database)
        {
            // Loading runs inside the constructor, so Database.Metadata must already be readable
            // when the collection is created.
            ReloadMetadata();
        }

        /// <summary>
        /// Produces keys such as Sales.Connections; the page lookup uses the literal "Connections"
        /// as the display name.
        /// </summary>
        public override string DictKey => Database.Name + ".Connections";
        public override string DocumentingString => strings.SsasDocumentingConnections;
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, CollectionName);
                }
                return m_pageName;
            }
        }
        public override SsasObjectType Type => SsasObjectType.Connection;

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // InitPartial receives the item count before the loop, so each connection's
            // NextPartial call advances against that total.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var content = new StringBuilder(Templates.Instance["ssas_connections_tabular.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var node = new ChmTocNode(CollectionName);
            node.File = Url;

            index.AddElement(CollectionName, node.File);
            parentNode.AddChildNode(node);

            var sb = new StringBuilder();

            var totalData = 0;

            // Each connection's own page is written right after its row and is attached to this
            // collection's node, so child TOC entries follow list order.
            foreach (var item in this)
            {
                var tmpItem = new StringBuilder();

                tmpItem.Append("<TR>\n");

                // The first cell links to the connection page by its cleaned PageName.
                tmpItem.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tmpItem.Append(HtmlHelper.TableCell(item.ImpersonationType));
                tmpItem.Append(HtmlHelper.TableCell(item.LastSchemaUpdate));
                tmpItem.Append(HtmlHelper.TableCell(item.DateCreated));

                tmpItem.Append("</TR>\n");

                sb.Append(tmpItem);

                item.Document(files, docOptions, statusReporting, node, index);

                totalData += 1;
            }

            // Passes whether the list is empty, so the template's CONNECTIONS block can be chosen
            // for that case before the rows are inserted.
            HtmlHelper.SelectBlock(content, "CONNECTIONS", totalData == 0);
            content.Replace("<!--CONNECTIONS_LIST-->", sb.ToString());

            content.Replace("<!--TOTAL_ROWS-->", totalData.ToString());

            var topBottomShape = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSource));
            files.WriteResultFile(Path, content.ToString(), topBottomShape);
        }

        /// <summary>
        /// Appends one connection per data source without clearing existing entries. The cast
        /// requires the database to be a SsasDatabaseTabular; otherwise the resulting exception is
        /// caught below.
        /// </summary>
        public override void ReloadMetadata()
        {
            try
            {
                foreach (var dataSource in Database.Metadata.DataSources)
                {
                    Add(new SsasConnection(dataSource, (SsasDatabaseTabular)Database));
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and construction of the collection continues with
                // whatever was added.
                Logger.Info(ex.Message);
            }
        }
    }
}
