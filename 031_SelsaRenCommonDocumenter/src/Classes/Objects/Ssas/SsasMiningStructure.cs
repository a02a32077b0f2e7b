/*
 * Builds the HTML documentation page for one SSAS mining structure and the mining models under it.
 * The constructor wraps every mining model in the metadata as an SsasMiningModel that points back
 * to this structure. The read-only properties turn metadata values into display strings. Document
 * fills the "ssas_miningstructure.htm" template and registers the page in the CHM table of
 * contents and index. It then lets each child model write its own page beneath this node, and
 * writes this structure's page last. The page name is looked up once through the server and reused
 * on later reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Enums;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.DataSourceView;
using SSASLoader.MetadataModels.Server.Database.MiningStructure;
using SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningModel;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// Model for SSAS mining structure
    /// </summary>
    public class SsasMiningStructure : SsasDatabaseObject<MiningStructureMetadata>
    {
        /// <summary>
        /// Model for SSAS mining models
        /// </summary>
        public List<SsasMiningModel> MiningModels { get; } = new List<SsasMiningModel>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meta">MD object</param>
        /// <param name="database">Parent database</param>
        public SsasMiningStructure(MiningStructureMetadata meta, SsasDatabaseMultidimensional database)
            : base(meta, database)
        {
            // Name is set before the child models are created, so it is already available to them
            // through this parent.
            Name = meta.Name;

            // List order follows the metadata order, and the Models table on the page uses the
            // same order.
            foreach (MiningModelMetadata md in Metadata.MiningModels)
            {
                // Each model receives this structure as its parent.
                MiningModels.Add(new SsasMiningModel(this, md));
            }
        }

        /// <summary>
        /// Cache mode
        /// </summary>
        public string CacheMode => Metadata.CacheMode.ToString();

        /// <summary>
        /// Case table name
        /// </summary>
        public string CaseTableName => Metadata.CaseTableName;

        /// <summary>
        /// Collation
        /// </summary>
        public string Collation => Metadata.Collation;

        /// <summary>
        /// Column count
        /// </summary>
        public string ColumnCount => Metadata.Columns.Count.ToString();

        /// <summary>
        /// Data source view
        /// </summary>
        public DataSourceViewMetadata DataSourceView => Metadata.DataSourceView;

        /// <summary>
        /// Description
        /// </summary>
        public string Description => Metadata.Description;

        /// <inheritdoc />
        public override string DictKey => Database.Name + ".MiningStructures." + Name;

        /// <summary>
        /// Filter component
        /// </summary>
        public string FilterComponent => Metadata.FilterComponent;

        /// <summary>
        /// Holdout actual size
        /// </summary>
        public string HoldoutActualSize => Metadata.HoldoutActualSize.ToString();

        /// <summary>
        /// Holdout max cases
        /// </summary>
        public string HoldoutMaxCases => Metadata.HoldoutMaxCases.ToString();

        /// <summary>
        /// Holdout max percent
        /// </summary>
        public string HoldoutMaxPercent => Metadata.HoldoutMaxPercent.ToString();

        /// <summary>
        /// Holdout seed
        /// </summary>
        public string HoldoutSeed => Metadata.HoldoutSeed.ToString();

        /// <summary>
        /// Is loaded
        /// </summary>
        public string IsLoaded => Metadata.IsLoaded.ToString();

        /// <summary>
        /// Language
        /// </summary>
        public string Language => Metadata.Language.ToString();

        /// <summary>
        /// Last processed
        /// </summary>
        public string LastProcessed => Metadata.LastProcessed.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Mining model count
        /// </summary>
        public string MiningModelCount => Metadata.MiningModels.Count.ToString();
        /// <inheritdoc />
        public override SsasObjectType ObjectType => SsasObjectType.MiningStructure;

        /// <inheritdoc />
        public override string PageName
        {
            get
            {
                // The page name is resolved from DictKey, for example
                // "Sales.MiningStructures.Churn" for database Sales and structure Churn, and then
                // cached. An empty cached value counts as not yet resolved, so the lookup repeats
                // for as long as the server returns an empty name.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                return m_pageName;
            }
        }

        /// <summary>
        /// State
        /// </summary>
        public string State => Metadata.State.ToString();

        /// <inheritdoc />
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // Advances per-item progress once for each structure. The collection sets the total
            // with InitPartial before its loop.
            statusReporting.NextPartial(false, string.Format(strings.SsasDocumentingMiningStructure, Name));

            // A stop request throws before any output for this structure, which also ends the
            // collection's loop.
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            // Each Replace below changes every occurrence of its placeholder. A placeholder that
            // is missing from the template leaves the text unchanged.
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_miningstructure.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The node is attached to the parent before the models are documented, so the model
            // nodes nest under it. GetRefer(true) gives the URL form of this page's reference.
            ChmTocNode curNode = new ChmTocNode(Name, string.Empty);
            curNode.File = GetRefer(true);
            index.AddElement(Name, curNode.File);
            parentNode.AddChildNode(curNode);

            // Both dump steps fill placeholders in content, so they must run before the page is
            // written at the end. DumpMiningModels also writes each model's own page first.
            DumpProperties(content);
            DumpMiningModels(content, files, statusReporting, docOptions, curNode, index);

            // The header and footer carry the server name, the database name and the label "Mining
            // structure".
            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name,
                                                              SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.MiningStructure), string.Empty, string.Empty);
            // Path is the file-system form of the same reference used for curNode.File.
            files.WriteResultFile(Path, content.ToString(), tbContent);
        }
        /// <summary>
        /// Dump mining models
        /// </summary>
        private void DumpMiningModels(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            // total grows by one per row, so it ends equal to MiningModels.Count. For example,
            // three models give three rows and "3" in TOTAL_ROWS.
            int total = 0;
            StringBuilder sbModels = new StringBuilder();

            foreach (SsasMiningModel model in MiningModels)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                // Each row links to the model's page by its PageName and shows its column count.
                sb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(model.PageName, model.Name)));
                sb.Append(HtmlHelper.TableCell(model.ColumnsCount));
                sb.Append("</TR>\n");
                sbModels.Append(sb);
                total++;

                // Each model documents itself under parentNode, which is this structure's TOC
                // node, before this page is written.
                model.Document(files, docOptions, statusReporting, parentNode, index);
            }

            // SelectBlock receives the block name and whether the list is empty. With no models,
            // total is 0 and the flag is true.
            HtmlHelper.SelectBlock(content, "MININGMODELS", total == 0);
            content.Replace("<!--MININGMODELS_LIST-->", sbModels.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());
        }

        /// <summary>
        /// Dump properties
        /// </summary>
        /// <param name="content">Content</param>
        private void DumpProperties(StringBuilder content)
        {
            // Rows appear in this fixed order. DateCreated and LastSchemaUpdate are not defined in
            // this class, and every other value comes from the string properties above.
            StringBuilder sb = new StringBuilder();

            sb.Append(HtmlHelper.MakeRow("Cache mode", CacheMode, true));
            sb.Append(HtmlHelper.MakeRow("Collation", Collation, true));
            sb.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            sb.Append(HtmlHelper.MakeRow("Description", Description, true));
            // The filter text is HTML-encoded only when present. Null or empty becomes an empty
            // string, so this row never passes null to MakeRow.
            string filterComponent = !string.IsNullOrEmpty(FilterComponent) ? DocCommon.HtmlEncode(FilterComponent) : string.Empty;
            sb.Append(HtmlHelper.MakeRow("Filter component", filterComponent, true));
            sb.Append(HtmlHelper.MakeRow("Holdout actual size", HoldoutActualSize, true));
            sb.Append(HtmlHelper.MakeRow("Holdout max cases", HoldoutMaxCases, true));
            sb.Append(HtmlHelper.MakeRow("Holdout max percent", HoldoutMaxPercent, true));
            sb.Append(HtmlHelper.MakeRow("Holdout seed", HoldoutSeed, true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            sb.Append(HtmlHelper.MakeRow("Language", Language, true));
            // LastProcessed is formatted with the current culture, so the date text depends on the
            // machine's settings.
            sb.Append(HtmlHelper.MakeRow("Last processed", LastProcessed, true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            sb.Append(HtmlHelper.MakeRow("Source", "BB", true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }
    }
}
