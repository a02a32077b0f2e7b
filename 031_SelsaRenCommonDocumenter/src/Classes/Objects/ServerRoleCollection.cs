/*
 * Holds the server-level roles of one server and drives their loading and documentation.
 * ReloadList asks the scripter for the role list and registers each role in the selection list and
 * in this collection. ReloadMetadata clears the collection, reloads full role data and keeps only
 * the roles marked analyzable. Documenting walks the analyzable roles by name, adds each to the
 * server table of contents and has each write its own page, then writes the ServerRoles.htm
 * summary that lists them.
 */
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;

using SSQLS = SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// A proxy class for collection of server roles.
    /// </summary>
    public class ServerRoleCollection : ServerLevelBaseCollection<ServerRole>
    {
        /// <summary>
        /// Constructor, creates server role collection.
        /// </summary>
        /// <param name="server">Server proxy object.</param>
        public ServerRoleCollection(Instance server) : base(server) { }

        /// <summary>
        /// Template expression indicating documenting process.
        /// </summary>
        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingServerRoles); }
        }

        /// <summary>
        /// Template expression indicated reloading process.
        /// </summary>
        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingServerRoles); }
        }

        /// <summary>
        /// Start sql server compatibilty.
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        /// The collection type.
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.ServerRole; }
        }

        /// <summary>
        /// Documenting server roles.
        /// </summary>
        /// <param name="options">DocOptions object.</param>
        /// <param name="files">DocFiles object.</param>
        /// <param name="status">Status object.</param>
        /// <param name="toc">Table of contents.</param>
        /// <param name="index">Chm index.</param>
        /// <param name="glossary">Glossary object.</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting ServerRoleCollection started.");

            StringBuilder rows = new StringBuilder();

            StringBuilder htmRoles = new StringBuilder(Templates.Instance["ServerRoles.htm"]);
            htmRoles.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            htmRoles.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // Counts only roles flagged Analyzable, and this number drives the TOC entry, the
            // empty-block handling, the progress total and the TOTAL_ROWS figure; for example, 5
            // roles with 3 analyzable gives 3.
            int usedContributerCount = this.Cast<ServerRole>().Count(obj => obj.Analyzable);
            // The "Server roles" node goes into the TOC at level 1 when there is at least one
            // analyzable role or empty nodes are to be shown.
            if (options.ShowEmptyNodes || usedContributerCount != 0)
            {
                toc.Add2ServerToc("Server roles", files.GetServerUrl("ServerRoles.htm"), 1);
            }
            // The block is first selected by emptiness and, when ShowEmptySections is off, is then
            // disabled if no role is analyzable.
            HtmlHelper.SelectBlock(htmRoles, "SERVERROLES", (usedContributerCount == 0));
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(htmRoles, "SERVERROLES", (usedContributerCount == 0));
            }

            // The progress total matches the number of pages the loop below writes.
            status.InitPartial(usedContributerCount);
            // Roles are visited sorted by name, so the summary rows and the TOC children come out
            // in the same alphabetical order.
            foreach (ServerRole role in this.Cast<ServerRole>().Where(role => role.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(role.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // A stop request aborts the whole run with UserBrokenProcessException after the
                // progress step, before this role's row or page is produced.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                rows.Append(HtmlHelper.MakeRow(new string[]
                {
                    HtmlHelper.MakeObjectHref(role, options.DbOptions.OptionalItems.ShowDefaultOwner)
                }));

                // Enter and Leave on the shared HtmlFilesRelations instance bracket the role's own
                // page writing.
                HtmlFilesRelations.Instance.Enter();
                // Each role becomes a level-2 child under the "Server roles" node.
                toc.Add2ServerToc(role.Name, role.Url, 2);
                role.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
            }

            htmRoles.Replace("<!--ROW_LIST-->", rows.ToString());
            htmRoles.Replace("<!--TOTAL_ROWS-->", usedContributerCount.ToString(CultureInfo.CurrentCulture));
            htmRoles.Replace("<!--HREF_SRVOVERVIEW-->", HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", options));

            // The summary page goes to the server folder under the same file name used for the TOC
            // link above.
            files.WriteResultFile(files.GetServerPath("ServerRoles.htm"), htmRoles.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Server role", string.Empty, string.Empty));

            Logger.Info("Documenting ServerRoleCollection finished successfully.");
        }

        /// <summary>
        /// Realods a list of server roles for certain server.
        /// </summary>
        /// <param name="db">Instance to load server roles from.</param>
        /// <param name="objects">Reference to object list with syncing values.</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // The scripter is bound to this connection before the role list is reloaded into
            // Scripter.ServerRoles.
            Scripter.Init(db.Connection);
            Scripter.ReloadObjectsList(Scripting.SqlObjClass.ServerRole);

            // Keyed by role name so roles are handled in sorted order; SortedList.Add throws
            // ArgumentException if two roles share a name.
            SortedList<string, SSQLS.ServerRole> serverRoles = new SortedList<string, SSQLS.ServerRole>();

            foreach (SSQLS.ServerRole role in Scripter.ServerRoles)
                serverRoles.Add(role.Name, role);

            foreach (SSQLS.ServerRole role in serverRoles.Values)
            {
                ServerRole ar = new ServerRole(Server, role);
                ObjectIdent ident = new ObjectIdent(ar.Key, ar.Name);

                // New roles are added to the selection as selected, while existing entries keep
                // their current selection value.
                if (!objects.Objects.ContainsKey(ident))
                    objects.Add(ident, true);

                // The Key check keeps repeated reloads from adding the same role twice.
                if (!Contains(ar))
                    Add(ar);
            }
        }

        /// <summary>
        /// Reload server role metadata.
        /// </summary>
        /// <param name="db">Instance to reload from.</param>
        /// <param name="objects">List of selected objects.</param>
        /// <param name="status">Reference to status object.</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading ServerRoleCollection metadata started.");
            // The collection is emptied first, so after this call it holds only the roles loaded
            // here.
            Clear();
            Scripter.Init(db.Connection);
            Scripter.Reload(Scripting.SqlObjClass.ServerRole);

            StringCollection selectedRoles = new StringCollection();
            foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.ServerRole].Objects.Keys.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.ServerRole)))
            {
                selectedRoles.Add(ident.Name);
            }

            SortedList<string, SSQLS.ServerRole> serverRoles = new SortedList<string, SSQLS.ServerRole>();
            foreach (SSQLS.ServerRole role in Scripter.ServerRoles)
                serverRoles.Add(role.Name, role);

            // The progress total counts every role the scripter returned, including those skipped
            // below as not analyzable.
            status.InitPartial(serverRoles.Count);
            foreach (SSQLS.ServerRole role in serverRoles.Values)
            {
                ServerRole ar = new ServerRole(Server, role);

                string message = string.Format(CultureInfo.InvariantCulture, Properties.strings.ReloadingObject, SqlDatabaseObject.ObjectName(ar.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, message);
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // Only roles that the server's object list marks analyzable are kept; the others
                // still advance the progress.
                if (SqlObject.GetAnalyzable(Server.Objects, ar))
                {
                    Add(ar);
                }
            }

            Logger.Info("Loading ServerRoleCollection metadata finished successfully.");
        }

        /// <summary>
        /// Check if item already exist in collection.
        /// </summary>
        /// <param name="sr">Server role object.</param>
        /// <returns>True if exist, false is not.</returns>
        private bool Contains(ServerRole sr)
        {
            // Linear scan by Key, so each duplicate check in ReloadList takes time in proportion
            // to the collection size.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                    return true;
            }
            return false;
        }
    }
}
