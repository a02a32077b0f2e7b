/*
 * Wraps one DataTable from a data source view schema and writes its documentation page.
 * Descriptive properties are read from the DataTable's ExtendedProperties and fall back to an
 * empty string when absent, while relation counts, relations and columns come from the DataTable
 * itself. Document fills a template with properties, the query definition, parent and child
 * relations and columns, adds a TOC node under the given parent, and writes the page. In relation
 * rows, the related table is wrapped in a new instance only to get its key, page name, display
 * name and type for the link.
 */
using System.Data;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasDataSourceViewTable : IDocumentableSsasDatabaseObject
    {
        private const string TablesCollectionName = "Tables";

        public SsasDataSourceViewTable(SsasDataSourceView parent, DataTable table)
        {
            Parent = parent;
            Metadata = table;

            // The display name prefers the DbTableName extended property and falls back to the
            // DataTable name; a non-string value there makes the cast throw InvalidCastException.
            Name = (string) Metadata.ExtendedProperties["DbTableName"] ?? Metadata.TableName;
            // Uses the DataTable name, not the display name; database "Sales", view "Main" and
            // table "dbo_Orders" give "Sales.DataSourceViews.Main.Tables.dbo_Orders".
            DictKey = $"{parent.Database.Name}.DataSourceViews.{parent.Name}.Tables.{table.TableName}";
            // Resolved once at construction, unlike the lazy lookup in the view classes, so
            // PageName is fixed for the object's lifetime.
            PageName = parent.Database.Server.GetObjectPageName(DictKey, table.TableName);
        }

        public int ChildRelationsCount
        {
            // Counts relations in which this table is the parent, the same set DumpChildRelations
            // lists.
            get { return Metadata.ChildRelations.Count; }
        }

        public string DbSchemaName
        {
            // Every string property below follows this pattern: a missing key yields an empty
            // string, and a non-string value makes the cast throw.
            get { return (string) Metadata.ExtendedProperties["DbSchemaName"] ?? string.Empty; }
        }

        public string DbTableName
        {
            get { return (string)Metadata.ExtendedProperties["DbTableName"] ?? string.Empty; }
        }

        public string Description
        {
            get { return (string) Metadata.ExtendedProperties["Description"] ?? string.Empty; }
        }

        public string FriendlyName
        {
            get { return (string) Metadata.ExtendedProperties["FriendlyName"] ?? string.Empty; }
        }

        public string IsLogical
        {
            get { return (string) Metadata.ExtendedProperties["IsLogical"] ?? string.Empty; }
        }

        private DataTable Metadata { get; }

        public SsasDataSourceView Parent { get; set; }

        public int ParentRelationsCount
        {
            // Counts relations in which this table is the child, the same set DumpParentRelations
            // lists.
            get { return Metadata.ParentRelations.Count; }
        }

        public string QueryDefinition
        {
            get { return (string)Metadata.ExtendedProperties["QueryDefinition"] ?? string.Empty; }
        }

        public string TableName
        {
            get { return Metadata.TableName ?? string.Empty; }
        }

        public string TableType
        {
            // An explicit TableType property wins and is converted with ToString; otherwise a
            // non-empty QueryDefinition gives "Named query", and otherwise the result is empty.
            // For example, no TableType and QueryDefinition "SELECT 1" gives "Named query".
            get { return (Metadata.ExtendedProperties["TableType"] ?? (string.IsNullOrEmpty((Metadata.ExtendedProperties["QueryDefinition"] ?? string.Empty).ToString()) ? string.Empty : "Named query")).ToString(); }
        }

        public string DictKey { get; }

        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The page is built from a template whose placeholders the Dump methods replace in
            // turn.
            var html = new StringBuilder(Templates.Instance["ssas_dsv_table.htm"]);
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            html.Replace("<!--NAMEHEADER-->", Name);

            // Node for this table, attached under the node passed in, which is the owning view's
            // node.
            var tocNode = new ChmTocNode(Name, string.Empty)
            {
                File = GetRefer(true)
            };
            index.AddElement(Name, tocNode.File);
            parentNode.AddChildNode(tocNode);

            // Each step fills its own placeholders in the same builder, and the page is written
            // only after all five have run.
            DumpProperties(html);
            DumpQueryDefinition(html);
            DumpParentRelations(html);
            DumpChildRelations(html);
            DumpColumns(html);
            
            var topBottomContent = new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSourceView), string.Empty, string.Empty);
            files.WriteResultFile(Path, html.ToString(), topBottomContent);
        }

        public string GetRefer(bool isUrl)
        {
            // The delimiter depends on whether a URL or a file path is wanted, which is how Path
            // and Url differ.
            var delimiter = SqlObject.GetDelimiter(isUrl);

            var sb = new StringBuilder(string.Empty);
            string dbObjectType = "SSAS";

            // The result is "SSAS", the delimiter, the encoded server name, the delimiter and then
            // PageName.
            sb.Append(DocFiles.EncodeFileName(dbObjectType));
            sb.Append(delimiter);
            sb.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            sb.Append(delimiter);
            sb.Append(PageName);

            return sb.ToString();
        }

        public string Name { get; }
        public SsasObjectType ObjectType { get; private set; }
        public string PageName { get; }
        public string Path => GetRefer(false);
        public string Url => GetRefer(true);

        private void DumpChildRelations(StringBuilder content)
        {
            var sb = new StringBuilder();
            var totalRows = 0;

            // ChildRelations are the relations where this table is the parent, so each row shows
            // this table's key columns first and then the child table and its columns.
            foreach (DataRelation relation in Metadata.ChildRelations)
            {
                var line = new StringBuilder();
                line.Append("<TR>\n");

                line.Append(HtmlHelper.TableCell(relation.RelationName));

                var parentStr = new StringBuilder();
                var count = relation.ParentColumns.Length;
                // Joins column names with ", "; for example, columns A and B give "A, B", and a
                // single column gets no separator.
                for (var i = 0; i < count; i++)
                {
                    parentStr.Append(relation.ParentColumns[i].ColumnName);
                    if (i + 1 < count)
                    {
                        parentStr.Append(", ");
                    }
                }
                line.Append(HtmlHelper.TableCell(parentStr.ToString()));

                // A wrapper over the related DataTable with the same parent view, built to reuse
                // its key, display name and TableType logic.
                var childTable = new SsasDataSourceViewTable(Parent, relation.ChildTable);
                var pageName = Parent.Database.Server.GetObjectPageName(childTable.DictKey, childTable.TableName);
                line.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(pageName, childTable.Name)));

                line.Append(HtmlHelper.TableCell(childTable.TableType));

                var childStr = new StringBuilder();
                count = relation.ChildColumns.Length;
                for (var i = 0; i < count; i++)
                {
                    childStr.Append(relation.ChildColumns[i].ColumnName);
                    if (i + 1 < count)
                    {
                        childStr.Append(", ");
                    }
                }
                line.Append(HtmlHelper.TableCell(childStr.ToString()));

                line.Append("</TR>\n");
                sb.Append(line);
                totalRows++;
            }

            // True only when no child relations exist, which hides or selects the empty variant of
            // the block.
            HtmlHelper.SelectBlock(content, "CHILDREL", (totalRows == 0));

            content.Replace("<!--CHILDREL_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_CHILDREL-->", totalRows.ToString());
        }

        private void DumpColumns(StringBuilder content)
        {
            var sb = new StringBuilder();
            var totalRows = 0;

            foreach (DataColumn column in Metadata.Columns)
            {
                var line = new StringBuilder();
                line.Append("<TR>\n");

                line.Append(HtmlHelper.TableCell(column.ColumnName));

                // FullName gives the .NET type, for example "System.Int32".
                line.Append(HtmlHelper.TableCell(column.DataType.FullName));

                // Only computed columns carry this property; their expression is colour-coded as
                // T-SQL, and plain columns get an empty cell.
                var expression = (string)column.ExtendedProperties["ComputedColumnExpression"] ?? string.Empty;
                if (!string.IsNullOrEmpty(expression))
                {
                    expression = ColorSql.Instance.ColorCodeTsql(expression);
                }
                line.Append(HtmlHelper.TableCell(expression));

                line.Append("</TR>\n");
                sb.Append(line);
                totalRows++;
            }

            HtmlHelper.SelectBlock(content, "COLUMNS", (totalRows == 0));

            content.Replace("<!--COLUMNS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_COLUMNS-->", totalRows.ToString());
        }

        private void DumpParentRelations(StringBuilder content)
        {
            var sb = new StringBuilder();
            var totalRows = 0;

            // ParentRelations are the relations where this table is the child, so this table's
            // foreign-key columns come first, then the parent table and its key columns.
            foreach (DataRelation relation in Metadata.ParentRelations)
            {
                var line = new StringBuilder();
                line.Append("<TR>\n");

                line.Append(HtmlHelper.TableCell(relation.RelationName));

                var childStr = new StringBuilder();
                var count = relation.ChildColumns.Length;
                for (var i = 0; i < count; i++)
                {
                    childStr.Append(relation.ChildColumns[i].ColumnName);
                    if (i + 1 < count)
                    {
                        childStr.Append(", ");
                    }
                }
                line.Append(HtmlHelper.TableCell(childStr.ToString()));

                // Wrapped the same way as in DumpChildRelations to produce the link and type of
                // the related table.
                var parentTable = new SsasDataSourceViewTable(Parent, relation.ParentTable);
                var pageName = Parent.Database.Server.GetObjectPageName(parentTable.DictKey, parentTable.TableName);
                line.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(pageName, parentTable.Name)));

                line.Append(HtmlHelper.TableCell(parentTable.TableType));

                var parentStr = new StringBuilder();
                count = relation.ParentColumns.Length;
                for (var i = 0; i < count; i++)
                {
                    parentStr.Append(relation.ParentColumns[i].ColumnName);
                    if (i + 1 < count)
                    {
                        parentStr.Append(", ");
                    }
                }
                line.Append(HtmlHelper.TableCell(parentStr.ToString()));

                line.Append("</TR>\n");
                sb.Append(line);
                totalRows++;
            }

            // Follows the same convention as the other blocks: true when there are no rows.
            HtmlHelper.SelectBlock(content, "PARENTREL", (totalRows == 0));

            content.Replace("<!--PARENTREL_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_PARENTREL-->", totalRows.ToString());
        }

        private void DumpProperties(StringBuilder content)
        {
            var props = new StringBuilder();

            // Each row shows an empty string when the matching extended property is missing.
            props.Append(HtmlHelper.MakeRow("Database schema name", DbSchemaName, true));
            props.Append(HtmlHelper.MakeRow("Database table name", DbTableName, true));
            props.Append(HtmlHelper.MakeRow("Friendly name", FriendlyName, true));
            props.Append(HtmlHelper.MakeRow("Table name", TableName, true));
            props.Append(HtmlHelper.MakeRow("Table type", TableType, true));
            props.Append(HtmlHelper.MakeRow("Is loaded", IsLogical, true));

            content.Replace("<!--PROPERTY_LIST-->", props.ToString());
        }

        private void DumpQueryDefinition(StringBuilder content)
        {
            var query = QueryDefinition;
            var isVisible = false;

            // Only a non-empty query is colour-coded and wrapped in a DDL block and marks the
            // section as visible.
            if (!string.IsNullOrEmpty(query))
            {
                query = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(query));
                isVisible = true;
            }

            // Passes true, matching the empty-list convention of the other blocks, when there is
            // no query to show.
            HtmlHelper.SelectBlock(content, "QUERY", !isVisible);

            // With no query, the placeholder is replaced by the empty string returned by
            // QueryDefinition.
            content.Replace("<!--QUERY-->", query);
        }
    }
}
