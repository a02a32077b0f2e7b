/*
 * Represents one cube action and writes its single documentation page. The constructor fixes the
 * lookup key and page name from the parent cube's database and name. GetRefer reads the parent's
 * server at call time to turn that page name into a link or file path. Document fills the action
 * template with the action's properties, adds a TOC node under the node passed in, and writes the
 * page.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using System;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasCubeAction :
        IDocumentableSsasDatabaseObject
    {
        /// <summary>
        /// Section segment of the key; it matches the ".Actions" suffix the cube uses for its
        /// actions index page.
        /// </summary>
        private const string ActionsCollectionName = "Actions";

        public SsasCubeAction(SsasCube parent, SSASLoader.MetadataModels.Server.Database.Cube.StandardAction.ActionMetadata action)
        {
            Parent = parent;
            Metadata = action;
            Name = Metadata.Name;
            // With database "Sales", cube "Orders" and action "Drill" this gives
            // "Sales.Cubes.Orders.Actions.Drill".
            DictKey = $"{parent.Database.Name}.Cubes.{parent.Name}.{ActionsCollectionName}.{Name}";
            // Computed once here, so the parent's Database and Name must already be set; later
            // changes to Parent do not alter DictKey or PageName.
            PageName = parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        public string Caption => Metadata.Caption;

        public string CaptionIsMdx => Metadata.CaptionIsMdx.ToString();

        public string Description => Metadata.Description;

        public string Id => Metadata.Id;

        public string Invocation => Metadata.Invocation.ToString();

        private SSASLoader.MetadataModels.Server.Database.Cube.StandardAction.ActionMetadata Metadata { get; }

        public SsasCube Parent { get; set; }

        public string TargetObject => Metadata.Target;

        public string TargetType => Metadata.TargetType.ToString();

        public string Type => Metadata.Type.ToString();

        public string DictKey { get; }

        /// <summary>
        /// This method neither reports progress nor checks the stop flag; the cube's Document does
        /// both before its sections run.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_cube_action.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            ChmTocNode node = new ChmTocNode(Name, string.Empty) { File = GetRefer(true) };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(content);

            TopBottomContent tbContent = new TopBottomContent(Parent.Database.Server.NameFromMetadata,
                Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSourceView), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbContent);
        }

        /// <summary>
        /// Builds "SSAS", a delimiter, the encoded server name, a delimiter and the page name; the
        /// delimiter depends on isUrl, and the page name is appended without encoding.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);

            StringBuilder refer = new StringBuilder(string.Empty);
            string dt = "SSAS";

            refer.Append(DocFiles.EncodeFileName(dt));
            refer.Append(delimiter);
            refer.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            refer.Append(delimiter);
            refer.Append(PageName);

            return refer.ToString();
        }

        public string Name { get; }

        public SsasObjectType ObjectType { get; private set; }

        public string PageName { get; }
        /// <summary>
        /// Path and Url are rebuilt from Parent on every access.
        /// </summary>
        public string Path => GetRefer(false);
        public string Url => GetRefer(true);

        private void DumpProperties(StringBuilder content)
        {
            StringBuilder tdata = new StringBuilder();
            tdata.Append(HtmlHelper.MakeRow("Caption", Caption, true));
            tdata.Append(HtmlHelper.MakeRow("Caption is Mdx", CaptionIsMdx, true));
            tdata.Append(HtmlHelper.MakeRow("Description", Description, true));
            tdata.Append(HtmlHelper.MakeRow("Invocation", Invocation, true));
            tdata.Append(HtmlHelper.MakeRow("Target object", TargetObject, true));
            tdata.Append(HtmlHelper.MakeRow("Target type", TargetType, true));
            tdata.Append(HtmlHelper.MakeRow("Type", Type, true));

            content.Replace("<!--PROPERTY_LIST-->", tdata.ToString());
        }
    }
}
