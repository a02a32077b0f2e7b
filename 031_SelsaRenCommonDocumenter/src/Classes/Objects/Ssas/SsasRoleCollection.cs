/*
 * Holds all roles of one multidimensional database and writes the roles list page. The constructor
 * loads one SsasRole per role in the database metadata. Document sizes partial progress by the
 * role count and adds a "Roles" TOC node. It writes one row per role with member and permission
 * counts, and lets each role document itself under that node before the list page is written.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Enums;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <inheritdoc />
    class SsasRoleCollection : SsasBaseCollection<SsasRole>
    {
        /// <summary>
        /// Collection name
        /// </summary>
        public const string CollectionName = "Roles";

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "Roles";

        /// <inheritdoc />
        public SsasRoleCollection(SsasDatabaseMultidimensional database)
            : base(database)
        {
            // Roles are loaded at construction, so Count is correct when Document calls
            // InitPartial.
            ReloadMetadata();
        }

        /// <inheritdoc />
        public override string DictKey => Database.Name + ".Roles";

        /// <inheritdoc />
        public override string DocumentingString => strings.SsasDocumentingRoles;

        /// <inheritdoc />
        public override string PageName
        {
            get
            {
                // The name is resolved once from DictKey, for example "Sales.Roles", with "Roles"
                // as the suggested name, and then cached.
                if (string.IsNullOrEmpty(m_pageName))
                   m_pageName = Database.Server.GetObjectPageName(DictKey, "Roles");
                return m_pageName;
            }
        }

        /// <inheritdoc />
        public override SsasObjectType Type => SsasObjectType.Role;

        private string m_pageName;

        /// <inheritdoc />
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The partial progress total is set to the number of roles.
            statusReporting.InitPartial(Count);
            statusReporting.NextOverall(DocumentingString);

            // A stop request is checked here, before any role page is written.
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            StringBuilder content = new StringBuilder(Templates.Instance["ssas_roles.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The node title "Roles" matches NodeName, which is used for the index entry.
            ChmTocNode curNode = new ChmTocNode("Roles", string.Empty);
            curNode.File = Url;
            index.AddElement(NodeName, curNode.File);
            parentNode.AddChildNode(curNode);

            StringBuilder sbRoles = new StringBuilder();
            int total = 0;

            // Each role is listed and documented in the same pass, so role pages and their
            // sub-pages are written before this page.
            foreach (SsasRole role in this)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                sb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(role.PageName, role.Name)));
                // Both counts arrive as strings. A role whose member or permission list is null
                // shows "0".
                sb.Append(HtmlHelper.TableCell(role.MemberCount));
                sb.Append(HtmlHelper.TableCell(role.PermissionsCount));
                sb.Append("</TR>\n");
                sbRoles.Append(sb);
                total++;

                role.Document(files, docOptions, statusReporting, curNode, index);
            }

            // With no roles, total is 0 and SelectBlock receives true.
            HtmlHelper.SelectBlock(content, "ROLES", total == 0);
            content.Replace("<!--ROLES_LIST-->", sbRoles.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name,
                                                              SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Role), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbContent);
        }

        /// <summary>
        /// Return role with given name
        /// </summary>
        /// <param name="name">Role name</param>
        /// <returns>Role</returns>
        public SsasRole GetRoelRole(string name)
        {
            // Lookup goes through the base collection's name indexer.
            return this[name];
        }

        /// <inheritdoc />
        public override void ReloadMetadata()
        {
            // Each metadata role becomes one SsasRole parented to the database cast to the
            // multidimensional type. Entries are appended.
            foreach (SSASLoader.MetadataModels.Server.Role.ServerRoleMetadata md in Database.Metadata.Roles)
            {
                Add(new SsasRole(md, (SsasDatabaseMultidimensional)Database));
            }
        }
    }
}
