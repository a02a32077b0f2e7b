/*
 * Wraps one tabular-model table's metadata and turns it into HTML documentation pages, plus
 * entries in the CHM table of contents and index. The constructor copies the metadata's
 * attributes, hierarchies, measures and partitions into lists of child wrappers. Document later
 * fills the table template and calls the Dump methods. Each of the four collection Dump methods
 * writes one index page and asks every child to write its own page under a new TOC node. Most
 * string properties read the metadata on every access, and several catch exceptions so that one
 * unreadable value shows as a blank or "0" instead of stopping the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeAttribute;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeHierarchy;
using SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.Partition;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute.AttributeRelationship;
using SSASLoader.MetadataModels.Server.Database.Dimension.Relationship;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    /// <summary>
    /// Class for SSAS tabular table data representation
    /// </summary>
    public class SsasTable : SsasDatabaseObject<CubeDimensionMetadata>
    {

        #region Constructors

        /// <summary>
        /// The base constructor receives meta and database before this body runs, and the loops
        /// below read the wrapped metadata through Metadata. Each of the four collections is filled
        /// inside its own try block. An exception is logged and ends only that loop; items already
        /// added stay, and the remaining collections still load. For example, if the third measure
        /// throws, Measures keeps two entries and Partitions is still built.
        /// </summary>
        public SsasTable(CubeDimensionMetadata meta, SsasDatabaseTabular database)
            : base(meta, database)
        {
            Name = meta.Name;

            #region Individual collections
            #region Columns
            try
            {
                foreach (CubeAttributeMetadata attrib in Metadata.Attributes)
                {
                    Columns.Add(new SsasTableColumn(this, attrib));
                }
            }
            catch (Exception err)
            {
                Common.Logging.Logger.Exception(err);
            }
            #endregion

            #region Hierarchies
            try
            {
                foreach (CubeHierarchyMetadata h in Metadata.Hierarchies)
                {
                    Hierarchies.Add(new SsasTableHierarchy(this, h));
                }
            }
            catch (Exception err)
            {
                Common.Logging.Logger.Exception(err);
            }
            #endregion

            #region Measures
            try
            {
                foreach (CubeMeasureMetadata measure in Metadata.Measures)
                {
                    // The parent database's scripting language is read once per measure and passed
                    // to each SsasTableMeasure, together with this table and the measure metadata.
                    var language = Metadata.ParentDatabase.ScriptingLanguage;
                    Measures.Add(new SsasTableMeasure(this, measure,language));
                }
            }
            catch (Exception err)
            {
                Common.Logging.Logger.Exception(err);
            }
            #endregion

            #region Partitions
            try
            {
                foreach (PartitionMetadata partition in Metadata.Partitions)
                {
                    Partitions.Add(new SsasTablePartition(this, partition));
                }
            }
            catch (Exception err)
            {
                Common.Logging.Logger.Exception(err);
            }
            #endregion
            #endregion
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unlike the extended-property getters below, this reads the value with no exception
        /// handling. Only the ASSL branch of DumpProperties shows it.
        /// </summary>
        public string CaseSensitive => Metadata.Dimension.Table.CaseSensitive.ToString();
        public List<SsasTableColumn> Columns { get; } = new List<SsasTableColumn>();
        /// <summary>
        /// Counts the metadata attributes, not the Columns list, so the two can differ if the
        /// constructor's column loop stopped early. If reading the count throws, the error is
        /// logged and "0" is returned.
        /// </summary>
        public string ColumnsCount
        {
            get
            {
                string result = "0";

                try
                {
                    result = Metadata.Attributes.Count.ToString();
                }
                catch (Exception err)
                {
                    Common.Logging.Logger.Exception(err);
                }

                return result;
            }
        }
        /// <summary>
        /// Formatted with the current culture, so the text depends on the culture settings of the
        /// machine that runs the documenter.
        /// </summary>
        public string DateCreated => Metadata.Dimension.CreatedTimestamp.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Looks up the "DbSchemaName" entry in the table's extended properties. Any exception from
        /// the lookup or from ToString is caught and an empty string is returned, so the ASSL
        /// property list shows a blank row instead of failing. DbTableName, IsLogical and TableType
        /// follow the same rule.
        /// </summary>
        public string DbSchemaName
        {
            get
            {
                try
                {
                    return Metadata.Dimension.Table.ExtendedProperties["DbSchemaName"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        public string DbTableName
        {
            get
            {
                try
                {
                    return Metadata.Dimension.Table.ExtendedProperties["DbTableName"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        public string Description => Metadata.Description;
        /// <summary>
        /// A database "Sales" with a table "Customer" gives "Sales.Tables.Customer". The collection
        /// Dump methods append ".Columns", ".Measures" and so on, and each column appends
        /// ".Columns." plus its own name.
        /// </summary>
        public override string DictKey => Database.Name + ".Tables." + Name;
        public string HasErrors => Metadata.Dimension.Table.HasErrors.ToString();
        /// <summary>
        /// The negation of Visible, so it reads "True" when the table is not visible.
        /// </summary>
        public string Hidden => (!Metadata.Visible).ToString();
        public List<SsasTableHierarchy> Hierarchies { get; } = new List<SsasTableHierarchy>();
        /// <summary>
        /// Same pattern as ColumnsCount, applied to the hierarchy metadata: logs the error and
        /// returns "0" if the count cannot be read.
        /// </summary>
        public string HierarchiesCount
        {
            get
            {
                string result = "0";

                try
                {
                    result = Metadata.Hierarchies.Count.ToString();
                }
                catch (Exception err)
                {
                    Common.Logging.Logger.Exception(err);
                }

                return result;
            }
        }
        public string Id => Metadata.Id;
        public string IsInitialized => Metadata.Dimension.Table.IsInitialized.ToString();
        public string IsLoaded => Metadata.Dimension.IsLoaded.ToString();
        public string IsLogical
        {
            get
            {
                try
                {
                    return Metadata.Dimension.Table.ExtendedProperties["IsLogical"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// LastProcessed and LastSchemaUpdate use the current culture, like DateCreated.
        /// </summary>
        public string LastProcessed => Metadata.Dimension.LastProcessed.ToString(CultureInfo.CurrentCulture);
        public string LastSchemaUpdate => Metadata.Dimension.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture);
        /// <summary>
        /// Same pattern as ColumnsCount, applied to the measure metadata rather than the Measures
        /// list.
        /// </summary>
        public string MeasuresCount
        {
            get
            {
                string result = "0";

                try
                {
                    result = Metadata.Measures.Count.ToString();
                }
                catch (Exception err)
                {
                    Common.Logging.Logger.Exception(err);
                }

                return result;
            }
        }
        public List<SsasTableMeasure> Measures { get; } = new List<SsasTableMeasure>();
        public override SsasObjectType ObjectType => SsasObjectType.Table;

        /// <summary>
        /// Computed on first use from DictKey and Name through the server, then cached in
        /// m_pageName. A null or empty result is not kept, so the lookup runs again on the next
        /// read.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                }
                return m_pageName;
            }
        }
        public List<SsasTablePartition> Partitions { get; } = new List<SsasTablePartition>();
        /// <summary>
        /// Same pattern as ColumnsCount, applied to the partition metadata rather than the
        /// Partitions list.
        /// </summary>
        public string PartitionsCount
        {
            get
            {
                string result = "0";

                try
                {
                    result = Metadata.Partitions.Count.ToString();
                }
                catch (Exception err)
                {
                    Common.Logging.Logger.Exception(err);
                }

                return result;
            }
        }
        /// <summary>
        /// Any exception while reading the dimension's query definition yields an empty string,
        /// which makes DumpSqlStatement leave the query section empty.
        /// </summary>
        public string QueryDefinition
        {
            get
            {
                try
                {
                    return Metadata.Dimension.QueryDefinition;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string State => Metadata.Dimension.State.ToString();
        public string TableType
        {
            get
            {
                try
                {
                    return Metadata.Dimension.Table.ExtendedProperties["TableType"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        public string Visible => Metadata.Visible.ToString();

        #endregion

        #region Interface implementation

        /// <summary>
        /// Called once per table by the table collection. The stop flag is checked right after
        /// progress is reported, so a cancellation throws UserBrokenProcessException before any
        /// page for this table is written. The table page is built in memory and written last,
        /// after every Dump call has replaced its placeholders. The four collection index pages and
        /// all child pages are written earlier, inside the Dump methods.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            statusReporting.NextPartial(false, string.Format(Properties.strings.SsasDocumentingTable, Name));

            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            //get name of the template file
            //dump content of the file
            //create and cut content sectors
            //make some html replacements
            //write file
            var content = new StringBuilder(Templates.Instance["ssas_table_tabular.htm"]);

            // The image-directory placeholders depend only on the options, so they are resolved
            // before any object data is inserted.
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            content.Replace("<!--NAMEHEADER-->", Name);

            // The TOC node holds the URL form of this table's reference, and the same string is
            // registered in the index under the table name.
            ChmTocNode tableNode = new ChmTocNode(Name, String.Empty);
            tableNode.File = Url;

            index.AddElement(Name, tableNode.File);

            // The Dump calls below add their collection nodes to tableNode in call order: Columns,
            // Measures, Hierarchies, Partitions.
            parentNode.AddChildNode(tableNode); //adding to the parent node
            DumpProperties(content);
            DumpColumns(content, files, statusReporting, docOptions, tableNode, index);
            DumpMeasures(content, files, statusReporting, docOptions, tableNode, index);
            DumpHierarchies(content, files, statusReporting, docOptions, tableNode, index);
            DumpPartitions(content, files, statusReporting, docOptions, tableNode, index);
            DumpRelationships(content);
            DumpSqlStatement(content);

            #region write output
            // Header and footer data for the page: the server name from metadata, the database
            // name and the Table type string, with the last two values left empty.
            TopBottomContent templateTop = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), templateTop);
            #endregion
        }

        /// <summary>
        /// Searches the already built Columns list using an ordinal, case-sensitive comparison. It
        /// returns the first match, or null when the list is empty or no column has that Id.
        /// </summary>
        public SsasTableColumn GetTableColumnById(string columnId)
        {
            return Columns.FirstOrDefault(x => string.Equals(x.Id, columnId, StringComparison.Ordinal));
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Writes the Columns index page for this table and fills the column link and total on the
        /// table page itself. The page name comes from DictKey plus ".Columns", for example
        /// "Sales.Tables.Customer.Columns", with "Columns" as the display name. GetRefer builds
        /// both forms from that page name: the TOC node and index get the URL form, and the file is
        /// written to the path form.
        /// </summary>
        private void DumpColumns(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder pageContent = new StringBuilder(Templates.Instance["ssas_table_columns_index.htm"]);
            pageContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            pageContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string CollectionName = "Columns";
            string pageRefer = Database.Server.GetObjectPageName(this.DictKey + "." + CollectionName, CollectionName);

            var tocNode = new ChmTocNode(CollectionName, String.Empty);
            tocNode.File = GetRefer(true, pageRefer);
            index.AddElement(CollectionName, tocNode.File);
            parentNode.AddChildNode(tocNode);

            //iterate through the columns
            int rowCounter = 0;
            StringBuilder rows = new StringBuilder();

            // Each column adds one row (linked name, row identifier, data type, format,
            // default-field flag, expression flag). It then writes its own page under the Columns
            // TOC node, so every column page exists before this index page is written.
            foreach (SsasTableColumn item in Columns)
            {
                #region row processing
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                row.Append(HtmlHelper.TableCell(item.RowIdentifier));
                row.Append(HtmlHelper.TableCell(item.DataType));
                row.Append(HtmlHelper.TableCell(item.Format));
                row.Append(HtmlHelper.TableCell(item.IsDefaultFieldSet));
                row.Append(HtmlHelper.TableCell(item.IsExpression));
                row.Append("</TR>\n");
                rows.Append(row);

                #endregion

                rowCounter += 1;

                //end of the list's row, generating all items page
                item.Document(files, docOptions, statusReporting, tocNode, index);
            }

            // SelectBlock receives the COLUMNS block name and whether no rows were produced. The
            // same count fills TOTAL_ROWS here and TOTAL_COLUMNS on the table page.
            HtmlHelper.SelectBlock(pageContent, "COLUMNS", rowCounter == 0);
            pageContent.Replace("<!--COLUMNS_LIST-->", rows.ToString());
            pageContent.Replace("<!--TOTAL_ROWS-->", rowCounter.ToString());

            // These two replacements change the table page content, which Document writes only
            // after all Dump calls return.
            content.Replace("<!--HREF_COLUMNS-->", pageRefer);
            content.Replace("<!--TOTAL_COLUMNS-->", rowCounter.ToString());

            //write output
            TopBottomContent templateTop = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, pageRefer), pageContent.ToString(), templateTop);
        }

        /// <summary>
        /// Same steps as DumpColumns, for hierarchies. Rows show the linked name, level count,
        /// processing state and structure type, and each hierarchy writes its own page under the
        /// Hierarchies node.
        /// </summary>
        private void DumpHierarchies(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder pageContent = new StringBuilder(Templates.Instance["ssas_table_hierarchies_index.htm"]);
            pageContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            pageContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string CollectionName = "Hierarchies";
            string pageRefer = Database.Server.GetObjectPageName(this.DictKey + "." + CollectionName, CollectionName);

            var tocNode = new ChmTocNode(CollectionName, String.Empty);
            tocNode.File = GetRefer(true, pageRefer);
            index.AddElement(CollectionName, tocNode.File);
            parentNode.AddChildNode(tocNode);

            //iterate through the hierarchies
            int rowCounter = 0;
            StringBuilder rows = new StringBuilder();

            foreach (SsasTableHierarchy item in Hierarchies)
            {
                #region row processing
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                row.Append(HtmlHelper.TableCell(item.LevelsCount));
                row.Append(HtmlHelper.TableCell(item.ProcessingState));
                row.Append(HtmlHelper.TableCell(item.StructureType));
                row.Append("</TR>\n");
                rows.Append(row);

                #endregion

                rowCounter += 1;

                //end of the list's row, generating all items page
                item.Document(files, docOptions, statusReporting, tocNode, index);
            }

            HtmlHelper.SelectBlock(pageContent, "HIERARCHIES", rowCounter == 0);
            pageContent.Replace("<!--HIERARCHIES_LIST-->", rows.ToString());
            pageContent.Replace("<!--TOTAL_ROWS-->", rowCounter.ToString());

            content.Replace("<!--HREF_HIERARCHIES-->", pageRefer);
            content.Replace("<!--TOTAL_HIERARCHIES-->", rowCounter.ToString());

            //write output
            TopBottomContent templateTop = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, pageRefer), pageContent.ToString(), templateTop);
        }

        /// <summary>
        /// Same steps as DumpColumns, for measures. Rows show the linked name, format string and
        /// default-field flag, and each measure writes its own page under the Measures node.
        /// </summary>
        private void DumpMeasures(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder pageContent = new StringBuilder(Templates.Instance["ssas_table_measures_index.htm"]);
            pageContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            pageContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string CollectionName = "Measures";
            string pageRefer = Database.Server.GetObjectPageName(this.DictKey + "." + CollectionName, CollectionName);

            var tocNode = new ChmTocNode(CollectionName, String.Empty);
            tocNode.File = GetRefer(true, pageRefer);
            index.AddElement(CollectionName, tocNode.File);
            parentNode.AddChildNode(tocNode);

            //iterate through the measures
            int rowCounter = 0;
            StringBuilder rows = new StringBuilder();

            foreach (SsasTableMeasure item in Measures)
            {
                #region row processing
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                row.Append(HtmlHelper.TableCell(item.FormatString));
                row.Append(HtmlHelper.TableCell(item.IsDefaultFieldSet));
                row.Append("</TR>\n");
                rows.Append(row);

                #endregion

                rowCounter += 1;

                //end of the list's row, generating all items page
                item.Document(files, docOptions, statusReporting, tocNode, index);
            }

            HtmlHelper.SelectBlock(pageContent, "MEASURES", rowCounter == 0);
            pageContent.Replace("<!--MEASURES_LIST-->", rows.ToString());
            pageContent.Replace("<!--TOTAL_ROWS-->", rowCounter.ToString());

            content.Replace("<!--HREF_MEASURES-->", pageRefer);
            content.Replace("<!--TOTAL_MEASURES-->", rowCounter.ToString());

            //write output
            TopBottomContent templateTop = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, pageRefer), pageContent.ToString(), templateTop);
        }

        /// <summary>
        /// Same steps as DumpColumns, for partitions. Rows show the linked name, storage mode,
        /// state, last schema update and creation date, and each partition writes its own page
        /// under the Partitions node.
        /// </summary>
        private void DumpPartitions(StringBuilder content, DocFiles files, StatusReporting statusReporting,
            DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder pageContent = new StringBuilder(Templates.Instance["ssas_table_partitions_index.htm"]);
            pageContent.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            pageContent.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            string CollectionName = "Partitions";
            string pageRefer = Database.Server.GetObjectPageName(this.DictKey + "." + CollectionName, CollectionName);

            var tocNode = new ChmTocNode(CollectionName, String.Empty);
            tocNode.File = GetRefer(true, pageRefer);
            index.AddElement(CollectionName, tocNode.File);
            parentNode.AddChildNode(tocNode);

            //iterate through the partitions
            int rowCounter = 0;
            StringBuilder rows = new StringBuilder();

            foreach (SsasTablePartition item in Partitions)
            {
                #region row processing
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                row.Append(HtmlHelper.TableCell(item.StorageMode));
                row.Append(HtmlHelper.TableCell(item.State));
                row.Append(HtmlHelper.TableCell(item.LastSchemaUpdate));
                row.Append(HtmlHelper.TableCell(item.DateCreated));
                row.Append("</TR>\n");
                rows.Append(row);

                #endregion

                rowCounter += 1;

                //end of the list's row, generating all items page
                item.Document(files, docOptions, statusReporting, tocNode, index);
            }

            HtmlHelper.SelectBlock(pageContent, "PARTITIONS", rowCounter == 0);
            pageContent.Replace("<!--PARTITIONS_LIST-->", rows.ToString());
            pageContent.Replace("<!--TOTAL_ROWS-->", rowCounter.ToString());

            content.Replace("<!--HREF_PARTITIONS-->", pageRefer);
            content.Replace("<!--TOTAL_PARTITIONS-->", rowCounter.ToString());

            //write output
            TopBottomContent templateTop = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, pageRefer), pageContent.ToString(), templateTop);
        }

        /// <summary>
        /// Builds the property rows for the table page, with the language-specific rows first. ASSL
        /// reads its values through the extended-property getters and also shows Case sensitive.
        /// TMSL reads typed members of the dimension instead. Any other scripting language,
        /// including null, gets only the common rows that follow.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder html = new StringBuilder();
            if (Metadata.ParentDatabase.ScriptingLanguage == "ASSL")
            {
                html.Append(HtmlHelper.MakeRow("Database schema name", DbSchemaName, true));
                html.Append(HtmlHelper.MakeRow("Database table name", DbTableName, true));
                html.Append(HtmlHelper.MakeRow("Is logical", IsLogical, true));
                html.Append(HtmlHelper.MakeRow("Case sensitive", CaseSensitive, true));
                html.Append(HtmlHelper.MakeRow("Table type", TableType, true));
            }
            else if (Metadata.ParentDatabase.ScriptingLanguage == "TMSL")
            {
                html.Append(HtmlHelper.MakeRow("Database schema name", Metadata.Dimension.DbSchemaName, true));
                html.Append(HtmlHelper.MakeRow("Database table name", Metadata.Dimension.DbTableName, true));
                html.Append(HtmlHelper.MakeRow("Is logical", Metadata.Dimension.IsLogical.ToString(), true));
                html.Append(HtmlHelper.MakeRow("Table type", Metadata.Dimension.TableType, true));
            }
            // These common rows appear for every scripting language, in this fixed order, after
            // any language-specific rows.
            html.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            html.Append(HtmlHelper.MakeRow("Description", Description, true));
            html.Append(HtmlHelper.MakeRow("Has errors", HasErrors, true));
            html.Append(HtmlHelper.MakeRow("Hidden", Hidden, true));
            html.Append(HtmlHelper.MakeRow("Is initialized", IsInitialized, true));
            html.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            html.Append(HtmlHelper.MakeRow("Last processed", LastProcessed, true));
            html.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            html.Append(HtmlHelper.MakeRow("State", State, true));

            content.Replace("<!--PROPERTY_LIST-->", html.ToString());
        }

        /// <summary>
        /// Lists the dimension's relationships as From/To rows directly on the table page, with no
        /// separate page or TOC entry. With no relationships the list is empty and the total is
        /// "0".
        /// </summary>
        private void DumpRelationships(StringBuilder content)
        {
            int rowCounter = 0;
            StringBuilder rows = new StringBuilder();

            foreach (RelationshipMetadata item in Metadata.Dimension.Relationships)
            {
                #region row processing

                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(item.From));
                row.Append(HtmlHelper.TableCell(item.To));
                row.Append("</TR>\n");

                rows.Append(row);
                #endregion

                rowCounter += 1;
            }

            HtmlHelper.SelectBlock(content, "RELATIONSHIPS", rowCounter == 0);
            content.Replace("<!--RELATIONSHIPS_LIST-->", rows.ToString());
            content.Replace("<!--TOTAL_RELATIONSHIPS-->", rowCounter.ToString());
        }

        /// <summary>
        /// The query definition is colour-coded as T-SQL and wrapped in a DDL block only when it is
        /// non-empty. Otherwise the QUERY placeholder is replaced with an empty string so no marker
        /// remains. QueryDefinition is read twice, and each read goes through its own exception
        /// guard.
        /// </summary>
        private void DumpSqlStatement(StringBuilder content)
        {
            string sql = string.Empty;
            if (!string.IsNullOrEmpty(QueryDefinition))
            {
                sql = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(QueryDefinition));
            }
            content.Replace("<!--QUERY-->", sql);
        }

        #endregion
    }
}
