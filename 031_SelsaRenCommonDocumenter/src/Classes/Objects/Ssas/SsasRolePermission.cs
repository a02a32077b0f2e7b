/*
 * Wraps one database permission of an SSAS role and renders it as its own HTML help page. The
 * constructor builds a dotted dictionary key from the database, role and permission names, then
 * asks the server for a page name under that key. GetRefer joins the SSAS folder, the encoded
 * server name and that page name, so Path and Url differ only in the delimiter. Document fills the
 * role permission template, registers a table-of-contents node and an index entry that point at
 * the Url, writes the property rows, and saves the page at Path.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database.DatabasePermission;
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasRolePermission : IDocumentableSsasDatabaseObject
    {
        /// <summary>
        /// Collection label for role permissions; the same word appears as a literal segment inside
        /// DictKey.
        /// </summary>
        public const string CollectionName = "Permissions";

        public SsasRolePermission(SsasRole parent, DatabasePermissionMetadata meta)
        {
            Parent = parent;
            Metadata = meta;
            // Produces keys such as Sales.Roles.Readers.Permissions.Perm1. Name reads from
            // Metadata, so Metadata has to be assigned before this line.
            DictKey = Parent.Database.Name + ".Roles." + Parent.Name + ".Permissions." + Name;
            // PageName is fixed here from DictKey and Name and is never recomputed, even if Parent
            // is reassigned later through its setter.
            PageName = Parent.Database.Server.GetObjectPageName(DictKey, Name);
        }

        public bool Administer => Metadata.Administer;
        public DateTime CreatedTimestamp => Metadata.CreatedTimestamp;
        public string Description => Metadata.Description;
        public string Id => Metadata.Id;
        public bool IsLoaded => Metadata.IsLoaded;
        public DateTime LastSchemaUpdate => Metadata.LastSchemaUpdate;
        private DatabasePermissionMetadata Metadata { get; }
        public SsasRole Parent { get; set; }
        /// <summary>
        /// Gives an empty string instead of null when the metadata has no parent server, so the
        /// property row always receives a string.
        /// </summary>
        public string ParentServer => Metadata.ParentServer?.Name ?? string.Empty;
        public bool Process => Metadata.Process;
        public ReadAccessMetadata Read => Metadata.Read;
        public ReadDefinitionAccessMetadata ReadDefinition => Metadata.ReadDefinition;
        public string RoleId => Metadata.RoleId;
        /// <summary>
        /// Uses the same null-to-empty rule as ParentServer for a missing server role.
        /// </summary>
        public string ServerRole => Metadata.ServerRole?.Name ?? string.Empty;
        public WriteAccessMetadata Write => Metadata.Write;

        #region DOCUMENTABLE ELEMENTS

        public string DictKey { get; }

        /// <summary>
        /// Replaces the image, header and property placeholders in a fresh copy of the template.
        /// The page is written only after the TOC node and index entry have been added under
        /// parentNode.
        /// </summary>
        public void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            var content = new StringBuilder(Templates.Instance["ssas_role_permission.htm"]);

            // image dir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // namehdr
            content.Replace("<!--NAMEHEADER-->", Name);

            var node = new ChmTocNode(Name);
            // The TOC node links with the URL form of the reference, while the file itself is
            // written at Path, the file-system form of the same reference.
            node.File = GetRefer(true);

            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(content);

            // The header and footer show the server name, the database name and the Role type
            // label.
            var topBottomShape = new TopBottomContent(Parent.Database.Server.NameFromMetadata, Parent.Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Role));
            files.WriteResultFile(Path, content.ToString(), topBottomShape);
        }

        public string GetRefer(bool isUrl)
        {
            // The delimiter depends on isUrl; the URL and file paths differ only in this
            // character.
            var delimiter = SqlObject.GetDelimiter(isUrl);

            var sb = new StringBuilder(string.Empty);

            var tmpTypeStr = "SSAS";
            sb.Append(DocFiles.EncodeFileName(tmpTypeStr));
            sb.Append(delimiter);
            sb.Append(DocFiles.EncodeFileName(Parent.Database.Server.NameFromMetadata));
            sb.Append(delimiter);
            // PageName is appended as returned by the server lookup, without the EncodeFileName
            // step applied to the folder and server parts.
            sb.Append(PageName);

            return sb.ToString();
        }

        public string Name => Metadata.Name;
        public SsasObjectType ObjectType { get; private set; }
        public string PageName { get; }
        public string Path => GetRefer(false);
        public string Url => GetRefer(true);

        #endregion DOCUMENTABLE ELEMENTS

        #region PRIVATE METHODS

        /// <summary>
        /// Builds one row per property in a fixed order and substitutes the result for
        /// PROPERTY_LIST. Both timestamps use the long date form, so their time of day does not
        /// appear.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            var sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Administer", Administer.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Created timestamp", CreatedTimestamp.ToLongDateString(), true));
            sb.Append(HtmlHelper.MakeRow("Description", Description, true));
            sb.Append(HtmlHelper.MakeRow("Id", Id, true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate.ToLongDateString(), true));
            sb.Append(HtmlHelper.MakeRow("Name", Name, true));
            sb.Append(HtmlHelper.MakeRow("Parent server", ParentServer, true));
            sb.Append(HtmlHelper.MakeRow("Process", Process.ToString(), true));
            // Read, ReadDefinition and Write appear as whatever their metadata types' ToString
            // returns.
            sb.Append(HtmlHelper.MakeRow("Read", Read.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Read definition", ReadDefinition.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Role id", RoleId, true));
            sb.Append(HtmlHelper.MakeRow("Server role", ServerRole, true));
            sb.Append(HtmlHelper.MakeRow("Write", Write.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }
        #endregion PRIVATE METHODS
    }
}
