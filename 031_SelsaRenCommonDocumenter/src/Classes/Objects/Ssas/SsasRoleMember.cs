/*
 * Describes one member of an SSAS role and writes a small page with its name and SID. It
 * implements the documentable interface directly instead of deriving from the database object base
 * class, so it builds its own dictionary key, page name and file reference. The key and page name
 * are fixed in the constructor from the parent role and database, while Path and Url recompute the
 * reference on every read.
 */
using System;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Enums;
using SSASLoader.MetadataModels.Server.Role.RoleMember;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// Model for SSAS role member
    /// </summary>
    public class SsasRoleMember : IDocumentableSsasDatabaseObject
    {
        /// <summary>
        /// Collection name
        /// </summary>
        public const string CollectionName = "Members";

        /// <summary>
        /// RoleMemberMetadata
        /// </summary>
        private RoleMemberMetadata Metadata { get; }

        /// <summary>
        /// Parent role
        /// </summary>
        public SsasRole Parent { get; set; }

        /// <summary>
        /// Security identifier
        /// </summary>
        public string Sid => Metadata.Sid;

        /// <inheritdoc />
        public string DictKey { get; }

        /// <inheritdoc />
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The template's NAMEHEADER and PROPERTY_LIST placeholders are filled here and in
            // DumpProperties.
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_dimension_attribute.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The member's node is attached under the node passed in by the caller.
            ChmTocNode curNode = new ChmTocNode(Name, string.Empty);
            curNode.File = GetRefer(true);
            index.AddElement(Name, curNode.File);
            parentNode.AddChildNode(curNode);

            DumpProperties(content);

            // The server and database names are reached through the parent role.
            TopBottomContent tbContent = new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name,
                                                              SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Role), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbContent);
        }

        /// <inheritdoc />
        public string GetRefer(bool isUrl)
        {
            // SqlObject.GetDelimiter chooses a different separator for the URL form and the
            // file-path form.
            char delimiter = SqlObject.GetDelimiter(isUrl);
            StringBuilder result = new StringBuilder(string.Empty);

            // The reference is "SSAS", then the encoded server name, then PageName, joined by the
            // delimiter. For server S1 and page P it reads "SSAS", d, "S1", d, "P", where only
            // PageName skips EncodeFileName.
            string modelName = "SSAS";
            result.Append(DocFiles.EncodeFileName(modelName));
            result.Append(delimiter);
            result.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            result.Append(delimiter);
            result.Append(PageName);

            return result.ToString();
        }

        /// <inheritdoc />
        public string Name => Metadata.Name;

        /// <inheritdoc />
        public SsasObjectType ObjectType { get; private set; }

        /// <inheritdoc />
        public string PageName { get; }

        /// <inheritdoc />
        public string Path => GetRefer(false);

        /// <inheritdoc />
        public string Url => GetRefer(true);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent">Parent</param>
        /// <param name="meta">MD object</param>
        public SsasRoleMember(SsasRole parent, RoleMemberMetadata meta)
        {
            // Parent and Metadata must be assigned before DictKey, because Name reads Metadata and
            // the key reads Parent.
            Parent = parent;
            Metadata = meta;
            // For example, database Sales, role Admins and member M1 give
            // "Sales.Roles.Admins.Members.M1".
            DictKey = Parent.Database.Name + ".Roles." + Parent.Name + ".Members." + Name;
            // Computed once, so a later change to Parent does not update DictKey or PageName.
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        #region Dump methods

        /// <summary>
        /// Dump properties
        /// </summary>
        /// <param name="content">Content</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();

            // The page shows only these two rows: name and SID.
            sb.Append(HtmlHelper.MakeRow("Name", Name, true));
            sb.Append(HtmlHelper.MakeRow("Sid", Sid, true));
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        #endregion
    }
}
