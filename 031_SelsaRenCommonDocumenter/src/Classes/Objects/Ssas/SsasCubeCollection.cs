/*
 * Holds the SsasCube objects for one multidimensional database and writes the cube list page. The
 * constructor fills the collection from the database metadata through ReloadMetadata. Document
 * sets up progress for the cube count, adds a "Cubes" TOC node, and for each cube adds a table row
 * and writes that cube's pages under the node. The list page is written after every cube so its
 * table and row count are complete.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeCollection :
        SsasBaseCollection<SsasCube>
    {
        public const string CollectionName = "Cubes";
        public const string NodeName = "Cubes";

        private string m_pageName;

        public SsasCubeCollection(SsasDatabaseMultidimensional database)
            : base(database)
        {
            // Filling happens during construction, so Database.Metadata must already be loaded.
            ReloadMetadata();
        }

        /// <summary>
        /// With database "Sales" this gives "Sales.Cubes", the prefix of each cube's own key.
        /// </summary>
        public override string DictKey => $"{Database.Name}.{CollectionName}";

        public override string DocumentingString => strings.SsasDocumentingCubes;

        /// <summary>
        /// Computed on first use and cached; an empty or null result is looked up again on the next
        /// access.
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

        public override SsasObjectType Type => SsasObjectType.Cube;

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            // Sets one partial step per cube, matching the single NextPartial each cube reports.
            // The stop flag is checked before any output.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            StringBuilder content = new StringBuilder(Templates.Instance["ssas_cubes.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode node = new ChmTocNode(NodeName, string.Empty);
            // The TOC and index use the link form, while the page is written to Path.
            node.File = Url;
            index.AddElement(NodeName, node.File);
            parentNode.AddChildNode(node);

            StringBuilder cubes = new StringBuilder();
            int cubesCount = 0;

            foreach (var item in this)
            {
                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));

                // Both lookups run for each cube; when either is not found its cell stays empty
                // instead of holding a link.
                SsasDataSourceView dataSourceView = item.DataSourceView;
                SsasDataSource dataSource = item.DataSource;
                string showDataSourceViewName = string.Empty;
                string showDataSourceName = string.Empty;

                if (dataSourceView != null)
                {
                    showDataSourceViewName = HtmlHelper.MakeHref(dataSourceView.PageName, dataSourceView.Name);
                }
                if (dataSource != null)
                {
                    showDataSourceName = HtmlHelper.MakeHref(dataSource.PageName, dataSource.Name);
                }

                row.Append(HtmlHelper.TableCell(showDataSourceViewName));
                row.Append(HtmlHelper.TableCell(showDataSourceName));
                row.Append(HtmlHelper.TableCell(item.State));
                row.Append(HtmlHelper.TableCell(item.StorageMode));
                row.Append(HtmlHelper.TableCell(item.LastSchemaUpdate));
                row.Append("</TR>\n");
                cubes.Append(row);

                // The cube is documented right after its row is built, so TOC order follows row
                // order.
                item.Document(files, docOptions, statusReporting, node, index);

                ++cubesCount;
            }

            // True when there are no cubes, so the template can choose its empty-list block.
            HtmlHelper.SelectBlock(content, "CUBES", cubesCount == 0);
            content.Replace("<!--CUBES_LIST-->", cubes.ToString());
            content.Replace("<!--TOTAL_ROWS-->", cubesCount.ToString());

            var tbContent = new TopBottomContent(Database.Server.NameFromMetadata,
                Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbContent);
        }

        /// <summary>
        /// Name lookup through the base collection's indexer.
        /// </summary>
        public SsasCube GetCube(string name)
        {
            return this[name];
        }

        /// <summary>
        /// Adds one SsasCube per metadata cube in metadata order, casting Database to the
        /// multidimensional type; it only adds and does not remove cubes already present.
        /// </summary>
        public override void ReloadMetadata()
        {
            foreach (var cube in Database.Metadata.Cubes)
            {
                Add(new SsasCube(cube, (SsasDatabaseMultidimensional)Database));
            }
        }
    }
}
