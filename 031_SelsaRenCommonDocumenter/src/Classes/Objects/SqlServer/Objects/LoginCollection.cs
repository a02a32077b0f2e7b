/*
 * Loads and documents the logins of one SQL Server instance. ReloadList adds every login from
 * Server.Loader.Logins to the selection and to the collection. ReloadMetadata clears the
 * collection and keeps only the logins that GetAnalyzable accepts, reporting progress as it goes.
 * Document writes the "Logins" list page and one page per analyzable login through Login.Document.
 * Both reloads go through a name-sorted SortedList, and none of these methods catches exceptions,
 * so errors and cancellation reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents collection of Smo.Login objects 
    /// </summary>
    public class LoginCollection : SqlServerLevelBaseCollection<Login>
    {
        public const string CollectionName = "Logins";
        /// <summary>
        /// Cached page name, filled on the first read of PageName.
        /// </summary>
        private string m_pageName;

        #region Class constructors

        public LoginCollection(SqlServerInstance server) : base(server) { }

        #endregion

        #region Public properties

        /// <summary>
        /// Lookup key, e.g. "SRV1.Logins" for server "SRV1".
        /// </summary>
        public override string DictKey
        {
            get { return Server.ServerInfo.ServerName + ".Logins"; }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(strings.DocumentingLogins); }
        }

        public override string PageName
        {
            get
            {
                // A null or empty cache makes the next read call GetObjectPageName again.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);

                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingLogins); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.SqlServerEngineLogin; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Does nothing; Document writes the pages for this collection.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary) { }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // SortedList.Add throws on a duplicate login name, and with no catch here that
            // exception ends ReloadList and reaches the caller.
            SortedList<string, SelsaRen.Common.ServerLoader.Login> sl =
                new SortedList<string, SelsaRen.Common.ServerLoader.Login>();

            foreach (SelsaRen.Common.ServerLoader.Login ssrsItem in Server.Loader.Logins)
                sl.Add(ssrsItem.Name, ssrsItem);

            foreach (SelsaRen.Common.ServerLoader.Login smoLogin in sl.Values)
            {
                Login ss = new Login(Server, smoLogin);
                ObjectIdent ident = new ObjectIdent(ss.Key, ss.Name);
                // Existing selection entries keep their flag; new logins are added as selected
                // (true).
                if (!objects.Objects.ContainsKey(ident))
                    objects.Add(ident, true);
                // Matching on Key keeps a second reload from adding the same login again.
                if (!Contains(ss))
                    Add(ss);
            }
        }

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading LoginCollection Metadata started");
            // Because the collection is cleared first, a reload that fails leaves only the logins
            // added before the failure.
            Clear();

            StringCollection selection = new StringCollection();
            // Collects the names of selected login identifiers that pass GetAnalyzable.
            foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.SqlServerEngineLogin].Objects.Keys
                .Where(item => SqlObject.GetAnalyzable(Server.Objects, item, ObjectType.SqlServerEngineLogin)))
                selection.Add(ident.Name);

            SortedList<string, SelsaRen.Common.ServerLoader.Login> sl =
                new SortedList<string, SelsaRen.Common.ServerLoader.Login>();
            foreach (SelsaRen.Common.ServerLoader.Login ssrsItem in Server.Loader.Logins)
                sl.Add(ssrsItem.Name, ssrsItem);

            // init process
            status.InitPartial(sl.Count);

            // Progress was sized to sl.Count just above; each login advances it by one step, with
            // a status message built from its display name.
            foreach (SelsaRen.Common.ServerLoader.Login smoLogin in sl.Values)
            {
                string name = string.Format(
                    CultureInfo.CurrentCulture, strings.ReloadingObject,
                    SqlDatabaseObject.ObjectName(smoLogin.Name,
                        Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                status.NextPartial(true, name);

                // Cancellation throws UserBrokenProcessException straight to the caller, which
                // skips the closing log line.
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                // Only logins that GetAnalyzable accepts are added; the rest are counted in
                // progress but not kept.
                Login ls = new Login(Server, smoLogin);
                // document only selected objects
                if (SqlObject.GetAnalyzable(Server.Objects, ls))
                    Add(ls);
            }

            Logger.Info("Loading LoginCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Writes the "Logins" list page. Its TOC node goes under serverObjectsNode and becomes the
        /// parent of every login node that Login.Document adds.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            // make main file
            content = new StringBuilder(Templates.Instance["server_logins.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // toc and index updated
            ChmTocNode dsNode = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            index.AddElement(CollectionName, dsNode.File);
            serverObjectsNode.AddChildNode(dsNode);

            StringBuilder list = new StringBuilder();
            int count = 0;
            foreach (Login ss in this)
            {
                // A non-analyzable login gets no row and no page, and is not counted.
                if (!ss.Analyzable)
                    continue;

                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                // Strips backslashes and '#' exactly as Login.Document does for its file, so the
                // link matches the written name, e.g. "DOMAIN\app#1" becomes "DOMAINapp1.htm".
                string fname = ss.Name.Replace(@"\", "").Replace("#", "") + ".htm";
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(fname, ss.Name)));
                row.Append("</TR>\n");
                list.Append(row);

                // document object page
                ss.Document(files, docOptions, dsNode, index, content, tbc);

                count++;
            }

            // count == 0 selects which variant of the template's LOGINS block is kept; count also
            // fills TOTAL_ROWS.
            HtmlHelper.SelectBlock(content, "LOGINS", count == 0);
            content.Replace("<!--LOGINS_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_ROWS-->", count.ToString());

            // make bottom links
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            // write main file
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Returns indication if collection contains Login by given
        /// <param name="sr">Instance of <see cref="Login"/> to seek</param>
        /// </summary>
        bool Contains(Login sr)
        {
            // Linear scan that returns true on the first member whose Key equals sr.Key.
            for (int i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                    return true;

            return false;
        }

        #endregion
    }
}
