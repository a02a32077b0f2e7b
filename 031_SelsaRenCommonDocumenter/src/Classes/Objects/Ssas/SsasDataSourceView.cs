/*
 * Represents one data source view of a multidimensional database and writes its documentation
 * page. The constructor turns the view's schema into a list of DataTables with ToDataTableList and
 * wraps each one as an SsasDataSourceViewTable whose parent is this view. Document fills a
 * template with a properties block and a tables list, then writes the page. While it builds the
 * list, it has each table write its own page under this view's TOC node. The data source row links
 * to the data source found by its id and is left out when no match is found.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.Extensions;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.DataSourceView;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasDataSourceView : SsasDatabaseObject<DataSourceViewMetadata>
    {
        /// <summary>
        /// Built once in the constructor; both DumpTables and GetTableByTableName work on this
        /// list.
        /// </summary>
        private List<SsasDataSourceViewTable> Tables { get; } = new List<SsasDataSourceViewTable>();

        public SsasDataSourceView(DataSourceViewMetadata meta, SsasDatabaseMultidimensional database) : base(meta, database)
        {
            // Name is set before the tables are created because each table builds its DictKey from
            // the parent's Name.
            Name = meta.Name;

            var tablesList = Metadata.Schema.ToDataTableList();

            foreach (var table in tablesList)
            {
                Tables.Add(new SsasDataSourceViewTable(this, table));
            }
        }

        public string DataSourceId
        {
            get { return Metadata.DataSourceId; }
        }

        public override string DictKey
        {
            // For database "Sales" and view "Main" this gives "Sales.DataSourceViews.Main"; table
            // keys extend it with ".Tables." and the table name.
            get { return Database.Name + ".DataSourceViews." + Name; }
        }

        public override SsasObjectType ObjectType
        {
            get { return SsasObjectType.DataSourceView; }
        }

        public override string PageName
        {
            get
            {
                // The page name is resolved from the server on first read and cached in the
                // inherited field.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                }
                return m_pageName;
            }
        }

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Advances the partial progress that the owning collection sized with
            // InitPartial(Count), so there is one step per view.
            statusReporting.NextPartial(false, string.Format(strings.SsasDocumentingDataSourceView, Name));

            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            var header = new StringBuilder(Templates.Instance["ssas_datasourceview.htm"]);
            header.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            header.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            header.Replace("<!--NAMEHEADER-->", Name);

            // Node for this view; DumpTables attaches each table's node beneath it.
            var tocNode = new ChmTocNode(Name, string.Empty)
            {
                File = GetRefer(true)
            };
            index.AddElement(Name, tocNode.File);
            parentNode.AddChildNode(tocNode);

            // Both steps replace placeholders in the same builder, and the page is written only
            // after both have run.
            DumpProperties(header);

            DumpTables(header, files, statusReporting, docOptions, tocNode, index);
            
            var topBottomContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSourceView), string.Empty, string.Empty);
            files.WriteResultFile(Path, header.ToString(), topBottomContent);
        }

        public SsasDataSourceViewTable GetTableByTableName(string tableName)
        {
            // Matches the DataTable name, not the display Name, which may come from DbTableName;
            // the comparison is ordinal and null is returned when no table matches.
            return Tables.FirstOrDefault(x => string.Equals(x.TableName, tableName));
        }

        private void DumpProperties(StringBuilder content)
        {
            var props = new StringBuilder();

            // The lookup may return null, in which case the data source row is omitted rather than
            // rendered without a link.
            var dataSource = ((SsasDatabaseMultidimensional)Database).GetDataSourceById(Metadata.DataSourceId);
            if (dataSource != null)
            {
                props.Append(HtmlHelper.MakeRow("Data source", HtmlHelper.MakeHref(dataSource.PageName, dataSource.Name), true));
            }
            props.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            props.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            // A bool renders as "True" or "False".
            props.Append(HtmlHelper.MakeRow("Is loaded", Metadata.IsLoaded.ToString(), true));
            props.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));

            content.Replace("<!--PROPERTY_LIST-->", props.ToString());
        }

        private void DumpTables(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            int totalTables = 0;
            var html = new StringBuilder();
            // Each table adds a row with its link, type and parent and child relation counts, then
            // writes its own page with this view's node as parent.
            foreach (var table in Tables)
            {

                var tableRowHtml = new StringBuilder();
                tableRowHtml.Append("<TR>\n");

                tableRowHtml.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(table.PageName, table.Name)));

                tableRowHtml.Append(HtmlHelper.TableCell(table.TableType));

                tableRowHtml.Append(HtmlHelper.TableCell(table.ParentRelationsCount.ToString()));

                tableRowHtml.Append(HtmlHelper.TableCell(table.ChildRelationsCount.ToString()));

                tableRowHtml.Append("</TR>\n");

                html.Append(tableRowHtml);

                totalTables++;

                table.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // True only when the view has no tables, for example an empty schema.
            HtmlHelper.SelectBlock(content, "TABLES", (totalTables == 0));

            content.Replace("<!--TABLES_LIST-->", html.ToString());

            // Replace changes every occurrence of the placeholder in the builder.
            content.Replace("<!--TOTAL_ROWS-->", totalTables.ToString());
        }
    }
}
