/*
 * Holds the perspectives of a tabular database and writes the perspectives summary page. The
 * constructor loads one SsasPerspective per perspective of the first cube in the database
 * metadata. An exception during loading, for example when there are no cubes, is logged at info
 * level and leaves in place whatever was added before it. Document reports progress, writes one
 * row per perspective with its table count, column count and dates, documents each perspective
 * under this collection's node right after its row, and finishes with the list block and the row
 * total.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.Cube.Perspective;
using SelsaRen.Common.Logging;
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    class SsasPerspectiveCollection : SsasBaseCollection<SsasPerspective>
    {
        public const string CollectionName= "Perspectives";

        /// <summary>
        /// Caches the collection page name on first read of PageName.
        /// </summary>
        private string m_pageName;

        public SsasPerspectiveCollection(SsasDatabaseTabular database)
            : base(database)
        {
            // Loading runs inside the constructor, so the database metadata must be readable by
            // then.
            ReloadMetadata();
        }

        /// <summary>
        /// Produces keys such as Sales.Perspectives; the page lookup uses "Perspectives" as the
        /// display name.
        /// </summary>
        public override string DictKey => Database.Name + ".Perspectives";
        public override string DocumentingString => strings.SsasDocumentingPerspectives;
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
        public override SsasObjectType Type => SsasObjectType.Perspective;

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // InitPartial receives the item count before the loop, so each perspective's
            // NextPartial call advances against that total.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            // A cancel stops the run before any row or child page of this collection is produced.
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var content = new StringBuilder(Templates.Instance["ssas_perspectives_tabular.htm"]);

            // image dir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var node = new ChmTocNode(CollectionName);
            node.File = Url;

            index.AddElement(CollectionName, node.File);
            parentNode.AddChildNode(node);

            var frag1 = new StringBuilder();

            var totaldata = 0;

            // Rows and child pages are produced in collection order, one perspective at a time.
            foreach (var item in this)
            {
                var tmpItem = new StringBuilder();

                tmpItem.Append("<TR>\n");
                tmpItem.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.PageName, item.Name)));
                tmpItem.Append(HtmlHelper.TableCell(item.TableCount));
                tmpItem.Append(HtmlHelper.TableCell(item.ColumnCount));
                tmpItem.Append(HtmlHelper.TableCell(item.DateCreated));
                tmpItem.Append(HtmlHelper.TableCell(item.LastSchemaUpdate));
                tmpItem.Append("</TR>\n");

                frag1.Append(tmpItem);

                // The perspective's own page is written under this collection's node right after
                // its row.
                item.Document(files, docOptions, statusReporting, node, index);

                totaldata += 1;
            }

            // Whether the list is empty decides the PERSPECTIVES block before the rows are
            // inserted.
            HtmlHelper.SelectBlock(content, "PERSPECTIVES", totaldata == 0);
            content.Replace("<!--FRAGMENT_PERSPECTIVES_LIST-->", frag1.ToString());

            // TOTAL_ROWS is the number of perspectives written.
            content.Replace("<!--TOTAL_ROWS-->", totaldata.ToString());

            // The header and footer use the Perspective type label.
            var topBottomShape = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Perspective));
            files.WriteResultFile(Path, content.ToString(), topBottomShape);
        }

        public override void ReloadMetadata()
        {
            try
            {
                // Only the first cube's perspectives are loaded, which matches the first-cube
                // count shown in the database object index. An empty cube list makes First throw,
                // and the catch below handles it.
                foreach (PerspectiveMetadata perspective in Database.Metadata.Cubes.First().Perspectives)
                {
                    Add(new SsasPerspective(perspective, (SsasDatabaseTabular)Database));
                }

            }
            catch (Exception ex)
            {
                // Only the message is logged, and the collection keeps any perspectives already
                // added.
                Logger.Info(ex.Message);
            }
        }
    }
}
