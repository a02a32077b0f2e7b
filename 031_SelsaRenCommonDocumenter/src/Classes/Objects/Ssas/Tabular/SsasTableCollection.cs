/*
 * Holds one SsasTable for each dimension of the database's first cube and writes the Tables index
 * page that lists them. The constructor loads the tables right away through ReloadMetadata, and
 * creating each table also builds its columns, hierarchies, measures and partitions. Document adds
 * a Tables TOC node, writes one summary row per table and calls each table's Document. Each table
 * then writes its own pages under that node, and the index page itself is written last.
 */
using System;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    internal class SsasTableCollection : SsasBaseCollection<SsasTable>
    {
        #region Fields
        /// <summary>
        /// Used both as the TOC node text and as the display name passed to the page-name lookup.
        /// </summary>
        public const string CollectionName = "Tables";
        private string m_pageName;
        #endregion

        #region Constructors
        public SsasTableCollection(SsasDatabaseTabular database)
            : base(database)
        {
            ReloadMetadata();
        }
        #endregion

        #region Properties
        /// <summary>
        /// For database "Sales" this gives "Sales.Tables", the prefix of every table's DictKey.
        /// </summary>
        public override string DictKey => Database.Name + ".Tables";
        public override string DocumentingString => Properties.strings.SsasDocumentingTables;
        /// <summary>
        /// Looked up once and cached in m_pageName, like the table's PageName. An empty result is
        /// fetched again on the next read.
        /// </summary>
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

        public override SsasObjectType Type => SsasObjectType.Table;
        #endregion

        #region Methods
        /// <summary>
        /// Progress is initialised with the table count, and the stop flag is checked before any
        /// output, so a cancellation here throws before the Tables page or any table page is
        /// written.
        /// </summary>
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {

            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            //get name of the template file
            //dump content of the file
            //create and cut content sectors
            //make some html replacements
            //write file
            StringBuilder content =
                new StringBuilder(Templates.Instance["ssas_tables_tabular.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //make toc node
            ChmTocNode node = new ChmTocNode(CollectionName, String.Empty);
            node.File = Url;
            index.AddElement(CollectionName, node.File);
            parentNode.AddChildNode(node); //adding to the parent node

            //iterate through the SSAS tables
            StringBuilder tables = new StringBuilder();
            int rowCounter = 0;

            int count = Count;
            statusReporting.InitPartial(count);
            foreach (SsasTable item in this)
            {
                #region table list row
                StringBuilder row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                row.Append(HtmlHelper.TableCell(item.ColumnsCount));
                row.Append(HtmlHelper.TableCell(item.HierarchiesCount));
                row.Append(HtmlHelper.TableCell(item.MeasuresCount));
                row.Append(HtmlHelper.TableCell(item.PartitionsCount));
                row.Append(HtmlHelper.TableCell(item.Visible));
                row.Append(HtmlHelper.TableCell(item.Description));
                row.Append(HtmlHelper.TableCell(item.DateCreated));
                row.Append("</TR>\n");

                // Progress advances with the table's name before that table documents itself, and
                // SsasTable.Document then reports its own partial step as well.
                statusReporting.NextPartial(false, item.Name);
                tables.Append(row);
                #endregion


                //end of the list's row, generating all items page
                item.Document(files, docOptions, statusReporting, node, index);
                rowCounter += 1;

            }
            // SelectBlock receives the TABLES block name and whether no table rows were produced.
            HtmlHelper.SelectBlock(content, "TABLES", rowCounter == 0);
            content.Replace("<!--TABLES_LIST-->", tables.ToString());
            content.Replace("<!--TOTAL_ROWS-->", rowCounter.ToString());

            //write output
            TopBottomContent templateTop = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), templateTop);
        }

        /// <summary>
        /// Only the first cube's dimensions are read, and each one becomes a table. Any exception,
        /// including one from reading the first cube, is logged at Info level with only its
        /// message. It ends the loop while keeping the tables added so far. Tables are appended
        /// without clearing the collection first.
        /// </summary>
        public override void ReloadMetadata()
        {
            try
            {
                foreach (CubeDimensionMetadata dimension in Database.Metadata.Cubes[0].Dimensions)
                {
                    Add(new SsasTable(dimension, (SsasDatabaseTabular)Database));
                }
            }
            catch (Exception err)
            {
                Logger.Info(err.Message);
            }
        }

        #endregion

    }
}
