/*
 * Renders one hierarchy of a tabular table as an HTML help page. The constructor builds a
 * dictionary key from the parent table's key and asks the server for a page name. GetRefer joins a
 * fixed "SSAS" segment, the encoded server name and that page name into either a URL or a file
 * path. Document fills the ssas_table_hierarchy.htm template, adds a table-of-contents node and an
 * index entry that point at the URL form, writes the property rows and the level table, and saves
 * the page under the path form. Which property rows appear depends on whether the database's
 * scripting language is ASSL or TMSL.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.UserInterface;
using SSASLoader.MetadataModels.Server.Other;
using System.Text;
using SSASLoader.MetadataModels.Server.Database.Cube.CubeDimension.CubeHierarchy;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    public class SsasTableHierarchy : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "Hierarchies";

        public SsasTableHierarchy(SsasTable parent, CubeHierarchyMetadata meta)
        {
            Parent = parent;
            Metadata = meta;

            Name = Metadata.Hierarchy.Name;
            // The key nests under the parent's key: a parent key "X" and the name "Geo" give
            // "X.Hierarchies.Geo". PageName is looked up from this key, so Parent and Name must be
            // assigned before these two lines.
            DictKey = Parent.DictKey + ".Hierarchies." + Name;
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        public string AllowDuplicateNames =>
            Metadata.Hierarchy.AllowDuplicateNames.ToString();

        public string LevelsCount =>
            Metadata.Hierarchy.Levels.Count.ToString();

        public string MemberKeysUnique =>
            Metadata.Hierarchy.MemberKeysUnique.ToString();

        /// <summary>
        /// Each string property reads this metadata when it is accessed, so the page shows whatever
        /// the metadata holds at the moment Document runs.
        /// </summary>
        private CubeHierarchyMetadata Metadata { get; }

        public SsasTable Parent { get; set; }

        public string ProcessingState => Metadata.Hierarchy.ProcessingState.ToString();

        public string StructureType => Metadata.Hierarchy.StructureType.ToString();

        public string DictKey { get; }

        /// <summary>
        /// Each Dump method replaces its own placeholder in the same builder. The TOC node and the
        /// index use the URL form of the reference, while the file is written to the path form of
        /// the same three segments.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions,
            StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var sTableHierarchy = new StringBuilder(Templates.Instance["ssas_table_hierarchy.htm"]);
            sTableHierarchy.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sTableHierarchy.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            sTableHierarchy.Replace("<!--NAMEHEADER-->", Name);

            // Add new node in chm file
            var node = new ChmTocNode(Name, "")
            { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(sTableHierarchy);
            DumpLevels(sTableHierarchy);

            var topBottomContent = new TopBottomContent(
                Parent.Database.Server.NameFromMetadata, Parent.Database.Name,
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Table), string.Empty, string.Empty);

            files.WriteResultFile(Path, sTableHierarchy.ToString(), topBottomContent);
        }

        /// <summary>
        /// isUrl only changes the delimiter returned by SqlObject.GetDelimiter, so one set of
        /// segments serves both as a link target and as an output file path. The species caption
        /// and the server name are encoded, but PageName is appended exactly as the server lookup
        /// returned it.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            var delim = SqlObject.GetDelimiter(isUrl);
            var result = new StringBuilder(string.Empty);
            // SSAS
            var speciesCaption = "SSAS";
            result.Append(DocFiles.EncodeFileName(speciesCaption));
            result.Append(delim);
            // MyServer
            result.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            result.Append(delim);
            result.Append(PageName);
            return result.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        #region Supporting methods

        /// <summary>
        /// Builds one table row per level, linking each row to the parent table's column whose id
        /// matches the level id. The counter i tracks how many rows were written, for the block
        /// selection and the total that follow.
        /// </summary>
        private void DumpLevels(StringBuilder content)
        {
            var i = 0;
            var list = new StringBuilder();
            foreach (LevelMetadata level in Metadata.Hierarchy.Levels)
            {
                var p = new StringBuilder();
                p.Append("<TR>\n");
                var col = Parent.GetTableColumnById(level.Id);
                // When GetTableColumnById returns null, the link gets an empty target and empty
                // text instead of throwing.
                var columnName = col?.PageName ?? string.Empty;
                var name = col?.Name ?? string.Empty;
                p.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(columnName, name)));
                p.Append(HtmlHelper.TableCell(level.HideMemberIf.ToString()));
                p.Append(HtmlHelper.TableCell(level.Description));
                p.Append("</TR>\n");
                list.Append(p);
                i++;
            }
            // SelectBlock gets true only when no level was written. A hierarchy with three levels
            // passes false and sets TOTAL_LEVELS to "3".
            HtmlHelper.SelectBlock(content, "LEVELS", i == 0);
            content.Replace("<!--LEVELS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_LEVELS-->", i.ToString());
        }

        /// <summary>
        /// The two language checks are exact, case-sensitive string comparisons. Any other value,
        /// including null, leaves the property list empty, but the placeholder is still replaced.
        /// Processing state is the only row written for both languages.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var properties = new StringBuilder();
            if (Metadata.ParentDatabase.ScriptingLanguage == "ASSL")
            {
                properties.Append(HtmlHelper.MakeRow("Allow duplicate names", AllowDuplicateNames, true));
                properties.Append(HtmlHelper.MakeRow("Member keys unique", MemberKeysUnique, true));
                properties.Append(HtmlHelper.MakeRow("Structure type", StructureType, true));
                properties.Append(HtmlHelper.MakeRow("Processing state", ProcessingState, true));
            }

            if (Metadata.ParentDatabase.ScriptingLanguage == "TMSL")
            {
                properties.Append(HtmlHelper.MakeRow("Processing state", ProcessingState, true));
                properties.Append(HtmlHelper.MakeRow("Display folder", Metadata.Hierarchy.DisplayFolder, true));
                properties.Append(HtmlHelper.MakeRow("Description", Metadata.Hierarchy.Description, true));
            }

            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }

        #endregion Supporting methods
    }
}
