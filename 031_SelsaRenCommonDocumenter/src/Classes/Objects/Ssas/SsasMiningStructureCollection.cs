/*
 * Holds every mining structure of one multidimensional database and writes their summary page. The
 * constructor fills the collection from the database metadata. Document builds a table with one
 * row per structure, and each structure writes its own page under this list's TOC node. Progress
 * is sized here with InitPartial(Count) and advanced by each structure, so the collection must be
 * filled before Document runs.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Enums;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <inheritdoc />
    class SsasMiningStructureCollection : SsasBaseCollection<SsasMiningStructure>
    {
        /// <summary>
        /// Collection name
        /// </summary>
        public const string CollectionName = "MiningStructures";

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "Mining structures";

        /// <inheritdoc />
        public SsasMiningStructureCollection(SsasDatabaseMultidimensional database)
            : base(database)
        {
            // Filling happens at construction, so Count and lookups by name work as soon as the
            // object exists.
            ReloadMetadata();
        }

        /// <inheritdoc />
        public override string DictKey => Database.Name + ".MiningStructures";

        /// <inheritdoc />
        public override string DocumentingString => strings.SsasDocumentingMiningStructures;
        /// <inheritdoc />
        public override string PageName
        {
            get
            {
                // The name is looked up once from DictKey, for example "Sales.MiningStructures",
                // with CollectionName as the suggested name. It is then kept in m_pageName.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Database.Server.GetObjectPageName(DictKey, CollectionName);
                return m_pageName;
            }
        }

        /// <inheritdoc />
        public override SsasObjectType Type => SsasObjectType.MiningStructure;

        private string m_pageName;

        /// <inheritdoc />
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The partial total equals the number of structures, which matches the one NextPartial
            // call each structure makes.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            StringBuilder content = new StringBuilder(Templates.Instance["ssas_miningstructures.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode curNode = new ChmTocNode(NodeName, string.Empty);
            // Url is this collection's page reference. The node title and index entry both use the
            // fixed text "Mining structures".
            curNode.File = Url;
            index.AddElement(NodeName, curNode.File);
            parentNode.AddChildNode(curNode);

            StringBuilder sbStructures = new StringBuilder();
            int total = 0;

            // Rows are built and structures are documented in the same pass, so every structure
            // page is written before this list page.
            foreach (SsasMiningStructure table in this)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                sb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(table.PageName, table.Name)));
                // Both counts and State are already strings from the structure's properties.
                sb.Append(HtmlHelper.TableCell(table.ColumnCount));
                sb.Append(HtmlHelper.TableCell(table.MiningModelCount));
                sb.Append(HtmlHelper.TableCell(table.State));
                sb.Append(HtmlHelper.TableCell(table.Description));
                sb.Append("</TR>\n");
                sbStructures.Append(sb);
                total++;

                table.Document(files, docOptions, statusReporting, curNode, index);
            }

            // With an empty collection, total is 0 and SelectBlock receives true.
            HtmlHelper.SelectBlock(content, "MININGSTRUCTURES", total == 0);
            content.Replace("<!--MININGSTRUCTURES_LIST-->", sbStructures.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name,
                                                              SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.MiningStructure), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbContent);
        }

        /// <summary>
        /// Return mining structure with given name
        /// </summary>
        /// <param name="name">Mining structure name</param>
        /// <returns>Mining structure</returns>
        public SsasMiningStructure GetMiningStructure(string name)
        {
            // Lookup goes through the base collection's name indexer, and its behaviour for an
            // unknown name applies here.
            return this[name];
        }

        /// <inheritdoc />
        public override void ReloadMetadata()
        {
            // Each metadata entry becomes one wrapper parented to this collection's database, cast
            // to the multidimensional type. Nothing here clears existing entries before adding.
            foreach (SSASLoader.MetadataModels.Server.Database.MiningStructure.MiningStructureMetadata md in Database.Metadata.MiningStructures)
            {
                Add(new SsasMiningStructure(md, (SsasDatabaseMultidimensional)Database));
            }
        }
    }
}
