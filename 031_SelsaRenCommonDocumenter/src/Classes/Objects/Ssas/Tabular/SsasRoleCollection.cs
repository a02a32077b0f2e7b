using SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server.Other;
using SSASLoader.MetadataModels.Server.Role;
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    /// <summary>
    /// Represents a role collection class
    /// </summary>
    internal class SsasRoleCollection : SsasBaseCollection<SsasRole>
    {
        #region Constants
        /// <summary>
        /// Used as the TOC and index title for the role listing and as the fallback page name.
        /// </summary>
        public const string CollectionName = @"Roles";
        #endregion

        #region Fields
        private string m_pageName;
        #endregion

        #region Constructors
        /// <summary>
        /// Inits a new instance of a role collection object
        /// </summary>
        /// <param name="database"></param>
        public SsasRoleCollection(SsasDatabaseTabular database) : base(database)
        {
            //load metadata
            ReloadMetadata();
        }
        #endregion
        #region Public properties
        /// <summary>
        /// Returns the dictionary key of the object.
        /// </summary>
        public override string DictKey
                    =>
                     Database.Name + @".Roles";

        /// <summary>
        /// Returns a string to be displayed as a header of a dialog window 
        /// </summary>
        public override string DocumentingString
            =>
             strings.SsasDocumentingRoles;

        /// <summary>
        /// Returns a name for this collection within html.
        /// </summary>
        public override string PageName
        {
            get
            {
                // The page name is resolved once and cached; an empty result is looked up again on
                // the next access.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Gets the type of the collection 
        /// </summary>
        public override SsasObjectType Type
            =>
             SsasObjectType.Role;
        #endregion
        #region Overridden core methods
        /// <summary>
        /// Documents a collection of roles.
        /// Also documents each role of the collection.
        /// </summary>
        /// <param name="files">Colection of documenting files</param>
        /// <param name="docOptions">Options of documenter</param>
        /// <param name="statusReporting">Update process progress</param>
        /// <param name="parentNode">This collection chm node under the database child nodes will be added</param>
        /// <param name="index">Create chm index</param>
        public override void Document(
            DocFiles files,
            DocOptions docOptions,
            StatusReporting statusReporting,
            ChmTocNode parentNode,
            ChmIndex index)
        {
            //init progress
            statusReporting.InitPartial(Count);
            // Progress is set before the stop check, so a cancelled run still shows this step as
            // the current one.
            statusReporting.NextOverall(DocumentingString);

            //interrupt process
            if (statusReporting.StopProcess)
            {
                // Cancelling aborts the run before any role page or the listing page is written.
                throw new UserBrokenProcessException();
            }
            var content = new StringBuilder(Templates.Instance["ssas_roles_tabular.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            //TOC is linked to the universal part of the Url, 
            //so two different objects from the same databases have different TOC nodes
            var node = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            // This node must exist before the loop, because each role attaches its own node under
            // it.
            index.AddElement(CollectionName, node.File);
            parentNode.AddChildNode(node);

            var roles = new StringBuilder();
            var counter = 0;

            // Each role's row in the listing and its own page are produced in the same pass, so
            // links in the listing match the pages created.
            foreach (SsasRole role in this)
            {
                var row = new StringBuilder();

                row.Append("<TR>\n");
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(role.PageName, role.Name)));
                // The permissions are shown as a comma-separated list, for example "Read,
                // Process".
                row.Append(HtmlHelper.TableCell(role.Permissions));
                row.Append(HtmlHelper.TableCell(role.DateCreated));
                row.Append(HtmlHelper.TableCell(role.LastSchemaUpdate));
                row.Append(HtmlHelper.TableCell(role.Description));
                row.Append("</TR>\n");
                roles.Append(row);

                role.Document(files, docOptions, statusReporting, node, index);
                counter++;
            }
            // An empty role set selects the template's empty-state block.
            HtmlHelper.SelectBlock(content, "ROLES", counter == 0);
            content.Replace("<!--ROLES_LIST-->", roles.ToString());
            content.Replace("<!--TOTAL_ROWS-->", counter.ToString());

            var tbc = new TopBottomContent(
                Database.Server.NameFromMetadata,
                Database.Name,
                SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Role),
                string.Empty,
                string.Empty);

            // Written after every role page, so a cancellation raised inside the loop leaves no
            // listing page.
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Reloads collection object metadata
        /// </summary>
        public override void ReloadMetadata()
        {
            try
            {
                // Roles are read from the database metadata, not from a cube, unlike perspectives.
                foreach (ServerRoleMetadata metaRole in Database.Metadata.Roles)
                {
                    Add(new SsasRole(metaRole, (SsasDatabaseTabular)Database));
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at info level and swallowed, leaving a partial or empty
                // collection.
                Logger.Info(ex.Message);
            }
        }
        #endregion
    }
}
