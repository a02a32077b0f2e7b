/*
 * Builds the documentation for one SSAS role: a main page with its properties, plus three
 * sub-pages listing its members, database permissions and table permissions. The constructor wraps
 * each entry of those three metadata lists, and a missing list is treated as empty. Document fills
 * the "ssas_role.htm" template. Each Dump method writes its own index page, adds a TOC node under
 * the role's node, and fills link and total placeholders in the role page, so all of them must run
 * before that page is written. Permission and table permission entries also document themselves
 * beneath their sub-page node.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Enums;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.DatabasePermission;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataModels.Server.Role;
using SSASLoader.MetadataModels.Server.Role.RoleMember;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    /// <summary>
    /// Model for SSAS role
    /// </summary>
    public class SsasRole : SsasDatabaseObject<ServerRoleMetadata>
    {
        /// <summary>
        /// Members
        /// </summary>
        public List<SsasRoleMember> Members { get; } = new List<SsasRoleMember>();

        /// <summary>
        /// Permissions
        /// </summary>
        public List<SsasRolePermission> Permissions { get; } = new List<SsasRolePermission>();

        /// <summary>
        /// Table permissions
        /// </summary>
        public List<SsasRoleTablePermission> TablePermissions { get; } = new List<SsasRoleTablePermission>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meta">MD object</param>
        /// <param name="database">Parent database</param>
        public SsasRole(ServerRoleMetadata meta, SsasDatabaseMultidimensional database)
            : base(meta, database)
        {
            // Name is set first because DictKey and PageName are built from it. SsasRoleMember
            // also reads Parent.Name in its constructor below.
            Name = meta.Name;

            // A null member list is skipped, leaving Members empty. Otherwise the order follows
            // the metadata.
            if (Metadata.Members != null)
            {
                foreach (RoleMemberMetadata md in Metadata.Members)
                {
                    Members.Add(new SsasRoleMember(this, md));
                }
            }

            // The same null rule applies to database permissions.
            if (Metadata.Permissions != null)
            {
                foreach (DatabasePermissionMetadata md in Metadata.Permissions)
                {
                    Permissions.Add(new SsasRolePermission(this, md));
                }
            }

            // The same null rule applies to table permissions.
            if (Metadata.TablePermissions != null)
            {
                foreach (TablePermissionMetadata md in Metadata.TablePermissions)
                {
                    TablePermissions.Add(new SsasRoleTablePermission(this, md));
                }
            }
        }

        /// <summary>
        /// Created timestamp
        /// </summary>
        public DateTime CreatedTimestamp => Metadata.CreatedTimestamp;

        /// <summary>
        /// Description
        /// </summary>
        public string Description => Metadata.Description;

        /// <inheritdoc />
        public override string DictKey => Database.Name + ".Roles." + Name;

        /// <summary>
        /// Id
        /// </summary>
        public string Id => Metadata.Id;

        /// <summary>
        /// Is loaded
        /// </summary>
        public bool IsLoaded => Metadata.IsLoaded;

        /// <summary>
        /// Last schema update
        /// </summary>
        public DateTime LastSchemaUpdate => Metadata.LastSchemaUpdate;

        /// <summary>
        /// Member count
        /// </summary>
        public string MemberCount
        {
            get
            {
                // A null member list counts as 0, so the roles table shows "0" instead of failing.
                int count = Metadata.Members?.Count ?? 0;
                return count.ToString();
            }
        }

        /// <inheritdoc />
        public override SsasObjectType ObjectType => SsasObjectType.Role;

        /// <inheritdoc />
        public override string PageName
        {
            get
            {
                // The page name is resolved once from DictKey, for example "Sales.Roles.Admins",
                // and then cached.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                return m_pageName;
            }
        }

        /// <summary>
        /// Parent database
        /// </summary>
        public string ParentDatabase => Database.Name;

        /// <summary>
        /// Parent server
        /// </summary>
        public string ParentServer => Metadata.ParentServer?.Name ?? string.Empty;

        /// <summary>
        /// Count of permissions
        /// </summary>
        public string PermissionsCount
        {
            get
            {
                // A null permission list counts as 0. Table permissions are not included in this
                // count.
                int count = Metadata.Permissions?.Count ?? 0;
                return count.ToString();
            }
        }

        /// <summary>
        /// Role permissions
        /// </summary>
        public string RolePermissions => Metadata.RolePermissions;

        /// <inheritdoc />
        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The role page's placeholders are filled by the steps below, and the page is written
            // only after all three sub-pages.
            StringBuilder content = new StringBuilder(Templates.Instance["ssas_role.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The role node is attached first so that the Members, Permissions and Table
            // permissions nodes nest under it.
            ChmTocNode curNode = new ChmTocNode(Name, string.Empty);
            curNode.File = GetRefer(true);
            index.AddElement(Name, curNode.File);
            parentNode.AddChildNode(curNode);

            // The call order sets the order of the child TOC nodes: Members, then Permissions,
            // then Table permissions.
            DumpProperties(content);
            DumpMembers(content, files, statusReporting, docOptions, curNode, index);
            DumpPermissions(content, files, statusReporting, docOptions, curNode, index);
            DumpTablePermissions(content, files, statusReporting, docOptions, curNode, index);

            // The role page's header and footer use the label "Role".
            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, 
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Role), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbContent);
        }

        #region Dump methods

        /// <summary>
        /// Dump members
        /// </summary>
        private void DumpMembers(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            // The members list is its own page with its own template, and its image placeholders
            // are filled like those of the main page.
            StringBuilder sb1 = new StringBuilder(Templates.Instance["ssas_role_members_index.htm"]);
            sb1.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sb1.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The sub-page key is the role key plus ".Members", for example
            // "Sales.Roles.Admins.Members". The same pageName feeds the URL, the file path and the
            // link placed in the role page.
            string pageName = Database.Server.GetObjectPageName(DictKey + ".Members", "Members");
            ChmTocNode curNode = new ChmTocNode("Members", string.Empty);
            curNode.File = GetRefer(true, pageName);
            index.AddElement("Members", curNode.File);
            parentNode.AddChildNode(curNode);

            int total = 0;
            StringBuilder sbTables = new StringBuilder();

            // Member rows show name and SID as plain text. This loop writes no link and no page
            // for a member.
            foreach (SsasRoleMember member in Members)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                sb.Append(HtmlHelper.TableCell(member.Name));
                sb.Append(HtmlHelper.TableCell(member.Sid));
                sb.Append("</TR>\n");
                sbTables.Append(sb);
                total++;
            }

            // With no members, total is 0 and SelectBlock receives true. The same count goes to
            // the role page as TOTAL_MEMBERS.
            HtmlHelper.SelectBlock(sb1, "MEMBERS", total == 0);
            sb1.Replace("<!--MEMBERS_LIST-->", sbTables.ToString());
            sb1.Replace("<!--TOTAL_ROWS-->", total.ToString());
            // These placeholders belong to the role page, not the sub-page, which is why content
            // is passed in.
            content.Replace("<!--HREF_MEMBERS-->", pageName);
            content.Replace("<!--TOTAL_MEMBERS-->", total.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, 
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);
            // The sub-page is written to the path form of the same reference used for the TOC
            // node.
            files.WriteResultFile(GetRefer(false, pageName), sb1.ToString(), tbContent);
        }

        /// <summary>
        /// Dump permissions
        /// </summary>
        private void DumpPermissions(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder sb1 = new StringBuilder(Templates.Instance["ssas_role_permissions_index.htm"]);
            sb1.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sb1.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The key is the role key plus ".Permissions", for example
            // "Sales.Roles.Admins.Permissions".
            string pageName = Database.Server.GetObjectPageName(DictKey + ".Permissions", "Permissions");
            ChmTocNode curNode = new ChmTocNode("Permissions", string.Empty);
            curNode.File = GetRefer(true, pageName);
            index.AddElement("Permissions", curNode.File);
            parentNode.AddChildNode(curNode);

            int total = 0;
            StringBuilder sbPermissions = new StringBuilder();

            foreach (SsasRolePermission permission in Permissions)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                // Each row links to the permission's own page and shows its Process and Read
                // values as text.
                sb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(permission.PageName, permission.Name)));
                sb.Append(HtmlHelper.TableCell(permission.Process.ToString()));
                sb.Append(HtmlHelper.TableCell(permission.Read.ToString()));
                sb.Append("</TR>\n");
                sbPermissions.Append(sb);
                total++;

                // Each permission writes its page under the Permissions node before this index
                // page is written.
                permission.Document(files, docOptions, statusReporting, curNode, index);
            }

            // An empty permission list gives total 0 and passes true to SelectBlock.
            HtmlHelper.SelectBlock(sb1, "PERMISSIONS", total == 0);
            sb1.Replace("<!--PERMISSIONS_LIST-->", sbPermissions.ToString());
            sb1.Replace("<!--TOTAL_ROWS-->", total.ToString());
            // Fills the permissions link and count in the role page.
            content.Replace("<!--HREF_PERMISSIONS-->", pageName);
            content.Replace("<!--TOTAL_PERMISSIONS-->", total.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, pageName), sb1.ToString(), tbContent);
        }

        /// <summary>
        /// Dump properties
        /// </summary>
        /// <param name="content">Content</param>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder sb = new StringBuilder();

            // Dates use ToLongDateString, which shows the date only, in the current culture's
            // format.
            sb.Append(HtmlHelper.MakeRow("Created timestamp", CreatedTimestamp.ToLongDateString(), true));
            sb.Append(HtmlHelper.MakeRow("Description", Description, true));
            sb.Append(HtmlHelper.MakeRow("Id", Id, true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate.ToLongDateString(), true));
            sb.Append(HtmlHelper.MakeRow("Name", Name, true));
            // This value comes from the parent database's name.
            sb.Append(HtmlHelper.MakeRow("ParentDatabase", ParentDatabase, true));
            // ParentServer is empty when the metadata has no parent server.
            sb.Append(HtmlHelper.MakeRow("ParentServer", ParentServer, true));
            sb.Append(HtmlHelper.MakeRow("RolePermissions", RolePermissions, true));
            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        /// <summary>
        /// Dump table permissions
        /// </summary>
        private void DumpTablePermissions(StringBuilder content, DocFiles files, StatusReporting statusReporting, DocOptions docOptions, ChmTocNode parentNode, ChmIndex index)
        {
            StringBuilder sb1 = new StringBuilder(Templates.Instance["ssas_role_table_permissions_index.htm"]);
            sb1.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            sb1.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The key is the role key plus ".TablePermissions". The TOC title reads "Table
            // permissions", while the index entry uses "TablePermissions".
            string pageName = Database.Server.GetObjectPageName(DictKey + ".TablePermissions", "TablePermissions");
            ChmTocNode curNode = new ChmTocNode("Table permissions", string.Empty);
            curNode.File = GetRefer(true, pageName);
            index.AddElement("TablePermissions", curNode.File);
            parentNode.AddChildNode(curNode);

            int total = 0;
            StringBuilder sbPermissions = new StringBuilder();

            foreach (SsasRoleTablePermission permission in TablePermissions)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                // Each row links to the table permission's page and shows its State.
                sb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(permission.PageName, permission.Name)));
                sb.Append(HtmlHelper.TableCell(permission.State.ToString()));
                sb.Append("</TR>\n");
                sbPermissions.Append(sb);
                total++;

                // Each table permission documents itself under the Table permissions node.
                permission.Document(files, docOptions, statusReporting, curNode, index);
            }

            // This template uses the same PERMISSIONS block and placeholder names as the
            // permissions page. sb1 is a separate builder, so the two do not interfere.
            HtmlHelper.SelectBlock(sb1, "PERMISSIONS", total == 0);
            sb1.Replace("<!--PERMISSIONS_LIST-->", sbPermissions.ToString());
            sb1.Replace("<!--TOTAL_ROWS-->", total.ToString());
            // Fills the table permission link and count in the role page.
            content.Replace("<!--HREF_TABLE_PERMISSIONS-->", pageName);
            content.Replace("<!--TOTAL_TABLE_PERMISSIONS-->", total.ToString());

            TopBottomContent tbContent = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Cube), string.Empty, string.Empty);
            files.WriteResultFile(GetRefer(false, pageName), sb1.ToString(), tbContent);
        }

        #endregion
    }
}
