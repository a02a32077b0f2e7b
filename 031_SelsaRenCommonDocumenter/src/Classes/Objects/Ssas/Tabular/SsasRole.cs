using SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    /// <summary>
    /// A single role of a tabular database; it builds the role's own page and supplies the values
    /// for its row in the role listing.
    /// </summary>
    internal class SsasRole : SsasDatabaseObject<SSASLoader.MetadataModels.Server.Role.ServerRoleMetadata>
    {
        #region Constructors
        /// <summary>
        /// Inits a new instance of a role object
        /// </summary>
        /// <param name="meta">metadata object</param>
        /// <param name="database">database object</param>
        public SsasRole(SSASLoader.MetadataModels.Server.Role.ServerRoleMetadata meta, SsasDatabaseTabular database)
            : base(meta, database)
        {
            // The name is copied once at construction and is later used for the dictionary key,
            // the page name, the TOC title and the index entry.
            Name = meta.Name;
        }
        #endregion
        #region Public properties
        /// <summary>
        /// Gets the role description
        /// </summary>
        public string Description
            =>
             Metadata.Description;

        /// <summary>
        /// Defines the key into doc dictionary hash
        /// </summary>
        public override string DictKey
            =>
             $"{ Database.Name }.Roles.{ Name }";

        /// <summary>
        /// Gets the role's ID parameter
        /// </summary>
        public string Id
            =>
             Metadata.Id;

        /// <summary>
        /// Defines whether the role is loaded or not
        /// </summary>
        public string IsLoaded
            =>
            Metadata.IsLoaded.ToString();

        /// <summary>
        /// Returns object type
        /// </summary>
        public override SsasObjectType ObjectType
            =>
             SsasObjectType.Role;

        /// <summary>
        /// Returns a name of the object's HTML file.
        /// </summary>
        public override string PageName
        {
            get
            {
                // Cached like the collection page names; the role name serves as the fallback name
                // when resolving the page.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Gets the list of permissions of a role
        /// </summary>
        public string Permissions
        {
            get
            {
                var listOfPermissions = new StringBuilder();

                // A missing or empty permission list gives an empty string rather than failing.
                if (Metadata.Permissions!=null && Metadata.Permissions.Count > 0)
                {
                    var count = Metadata.Permissions.Count;

                    for (var i = 0; i < count; i++)
                    {
                        listOfPermissions.Append(Metadata.Permissions[i].Name);

                        // A separator is added only between items, so two permissions give "A, B"
                        // with no trailing comma.
                        if (i + 1 < count)
                        {
                            listOfPermissions.Append(", ");
                        }
                    }
                }

                return listOfPermissions.ToString();
            }
        }
        #endregion

        #region Documenation methods
        /// <summary>
        /// Documents this object.
        /// </summary>
        /// <param name="files">Colection of documenting files</param>
        /// <param name="docOptions">Options of documenter</param>
        /// <param name="statusReporting">Update process progress</param>
        /// <param name="parentNode">Chm parent node from which this object should be linked</param>
        /// <param name="index">Chm index of all documented objects</param>
        public override void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index
            )
        { 
            //set progress
            statusReporting.NextPartial(false, string.Format(strings.SsasDocumentingRole, Name));

            //interrupt process
            if (statusReporting.StopProcess)
            {
                // Cancelling here stops this role and the roles after it before the listing page
                // is written.
                throw new UserBrokenProcessException();
            }
            StringBuilder content;
            // TMSL databases use a separate template that has placeholders for members and
            // filters; any other scripting language gets the properties-only page.
            if (Metadata.ParentDatabase.ScriptingLanguage == "TMSL")
            {
                content = new StringBuilder(Templates.Instance["ssas_role_tabular_tmsl.htm"]);
            }
            else
            {
                content = new StringBuilder(Templates.Instance["ssas_role_tabular.htm"]);
            }
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            // The header placeholder is filled with the raw role name.
            content.Replace("<!--NAMEHEADER-->", Name);

            //TOC is linked to the universal part of the Url, 
            //so two different objects from the same databases have different TOC nodes
            var node = new ChmTocNode(Name, string.Empty) { File = Url };
            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpProperties(content);
            // This must match the template choice above; members and filters are filled only for
            // TMSL, because only that template has those lists.
            if (Metadata.ParentDatabase.ScriptingLanguage == "TMSL")
            {
                DumpMembers(content);
                DumpFilters(content);
            }
            var tbc = new TopBottomContent(
                 Database.Server.NameFromMetadata,
                 Database.Name,
                 SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Role),
                 string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Dumps properties of an role object.
        /// </summary>
        /// <param name="content">HTML page content stringbuilder</param>
        private void DumpProperties(StringBuilder content)
        {
            var properties = new StringBuilder();

            // Each property row is always emitted, even when its value is empty.
            properties.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            properties.Append(HtmlHelper.MakeRow("Description", Description, true));
            properties.Append(HtmlHelper.MakeRow("Is loaded", IsLoaded, true));
            properties.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            properties.Append(HtmlHelper.MakeRow("Permissions", Permissions, true));
            
            content.Replace("<!--PROPERTY_LIST-->", properties.ToString());
        }
        /// <summary>
        /// Writes one row per table permission: table name, DAX filter and state. With no
        /// permissions the list is left empty.
        /// </summary>
        private  void DumpFilters(StringBuilder content)
        {
            var filters = new StringBuilder();
            // The collection is enumerated without a null check, so it must not be null for TMSL
            // databases.
            foreach (var element in Metadata.TablePermissions)
            {
                var row = new StringBuilder();
                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(element.TableName));
                row.Append(HtmlHelper.TableCell(element.DaxFilter));
                row.Append(HtmlHelper.TableCell(element.State.ToString()));
                row.Append("</TR>\n");
                filters.Append(row);
            }
            content.Replace("<!--FILTERS_LIST-->", filters.ToString());
        }
        /// <summary>
        /// Writes one row per member: name and SID. Like the filters, this runs only for TMSL
        /// databases.
        /// </summary>
        private void DumpMembers(StringBuilder content)
        {
            var members = new StringBuilder();
            // The member collection is also enumerated without a null check.
            foreach (var member in Metadata.Members)
            {
                var row = new StringBuilder();
                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(member.Name));
                row.Append(HtmlHelper.TableCell(member.Sid));
                row.Append("</TR>\n");
                members.Append(row);
            }
            content.Replace("<!--MEMBERS_LIST-->", members.ToString());
        }
        #endregion
    }
}
