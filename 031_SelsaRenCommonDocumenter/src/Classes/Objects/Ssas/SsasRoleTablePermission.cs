/*
 * Wraps one table permission of an SSAS role, named after the table it applies to, and renders it
 * as an HTML help page. The constructor fixes a dotted key and a page name, and GetRefer builds
 * the SSAS/server/page reference from them. Document registers a TOC node and an index entry, then
 * writes a page with the DAX filter, the state and the table name.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Other;
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasRoleTablePermission : IDocumentableSsasDatabaseObject
    {
        public const string CollectionName = "TablePermissions";
        /// <summary>
        /// Display label for the table permissions group; a plural form of the CollectionName used
        /// in DictKey.
        /// </summary>
        public const string NodeName = "Table permissions";

        public SsasRoleTablePermission(SsasRole parent, TablePermissionMetadata meta)
        {
            Parent = parent;
            Metadata = meta;
            // Produces keys such as Sales.Roles.Readers.TablePermissions.Customer, where the last
            // segment is Metadata.TableName. Metadata must be set before Name is read here.
            DictKey = Parent.Database.Name + ".Roles." + Parent.Name + ".TablePermissions." + Name;
            // The page name is computed once at construction from the key and the table name.
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        /// <summary>
        /// The DAX row filter text is shown verbatim as a property row.
        /// </summary>
        public string DaxFilter => Metadata.DaxFilter;
        private TablePermissionMetadata Metadata { get; }
        public SsasRole Parent { get; set; }
        public ObjectStateMetadata State => Metadata.State;

        #region IDocumentableSsasDatabaseObject

        public string DictKey { get; }

        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var content = new StringBuilder(Templates.Instance["ssas_role_permission.htm"]);

            // image dir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // namehdr
            content.Replace("<!--NAMEHEADER-->", Name);

            var node = new ChmTocNode(Name);
            // The node links with the URL delimiter; the file is saved at Path with the
            // file-system delimiter.
            node.File = GetRefer(true);

            // The index term is the table name, so every role with a permission on the same table
            // adds an entry under that same term.
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(content);

            var topBottomShape = new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Role));
            files.WriteResultFile(Path, content.ToString(), topBottomShape);
        }

        public string GetRefer(bool isUrl)
        {
            // The delimiter alone distinguishes the URL reference from the file path.
            var delimiter = SqlObject.GetDelimiter(isUrl);

            var sb = new StringBuilder(string.Empty);

            var tmpTypeStr = "SSAS";
            sb.Append(DocFiles.EncodeFileName(tmpTypeStr));
            sb.Append(delimiter);
            sb.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            sb.Append(delimiter);
            sb.Append(PageName);

            return sb.ToString();
        }

        /// <summary>
        /// The permission is named after its table rather than after a name of its own.
        /// </summary>
        public string Name => Metadata.TableName;
        public SsasObjectType ObjectType { get; private set; }
        public string PageName { get; }
        public string Path => GetRefer(false);
        public string Url => GetRefer(true);

        #endregion IDocumentableSsasDatabaseObject

        #region PRIVATE METHODS

        /// <summary>
        /// Writes three rows, filter, state and name, into the PROPERTY_LIST placeholder.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Dax filter", DaxFilter, true));
            sb.Append(HtmlHelper.MakeRow("State", State.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Name", Name, true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }
        #endregion PRIVATE METHODS
    }
}
