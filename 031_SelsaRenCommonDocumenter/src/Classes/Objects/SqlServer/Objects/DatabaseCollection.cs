/*
 * Builds the server's list of databases and writes its documentation page. Databases come from
 * Server.Loader.Databases and are always walked in name order through a SortedList. ReloadList
 * fills the selection and the collection without duplicates, ReloadMetadata rebuilds the
 * collection with progress reporting, and Document writes one table row per analyzable database.
 * Document also asks each database to write its own page, and it hangs every page under a new
 * contents node.
 */
using System;
using System.Text;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    class DatabaseCollection : SqlServerLevelBaseCollection<Database>
    {
        #region Public constants

        /// <summary>
        /// Used as the contents title, the index entry and the fallback name passed to
        /// GetObjectPageName.
        /// </summary>
        public const string CollectionName = "Databases";

        #endregion

        #region Private variables

        /// <summary>
        /// Cache for PageName; it stays null until the first read.
        /// </summary>
        private string m_pageName;

        #endregion

        #region Constructors

        public DatabaseCollection(SqlServerInstance server) : base(server) { }

        #region Implementation of abstract members

        public override string DictKey
        {
            // For example, server "SRV1" gives the key "SRV1.Databases".
            get { return Server.ServerInfo.ServerName + ".Databases"; }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingDatabase); }
        }

        public override string PageName
        {
            get
            {
                // The name is looked up only while the cache is null or empty, so if the lookup
                // returns an empty string it runs again on the next read.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingDatabases); }
        }

        public override Controls.Classes.SqlVersion StartCompatibility
        {
            get
            {
                return Controls.Classes.SqlVersion.SqlAzureV12;
            }
        }

        public override ObjectType Type
        {
            get { return ObjectType.Database; }
        }

        #endregion

        #endregion

        #region Public members

        #region Implementation of abstract members

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        { }

        /// <summary>
        /// Reloading database list
        /// </summary>
        /// <param name="db">Sql connection</param>
        /// <param name="objects">Selection of objects</param>
        public override void ReloadList(MsSQL.Db.MsSQLConnection db, SelectionCollection objects)
        {
            // Keyed by name so databases are handled alphabetically; SortedList.Add throws
            // ArgumentException if two loader databases share a name.
            SortedList<string, ServerLoader.Database> slist = new SortedList<string, ServerLoader.Database>();
            foreach (ServerLoader.Database sr in Server.Loader.Databases)
                slist.Add(sr.Name, sr);

            foreach (ServerLoader.Database loaderDb in slist.Values)
            {
                Database dbNew = new Database(Server, loaderDb);
                ObjectIdent odNew = new ObjectIdent(dbNew.Key, dbNew.Name);
                // An identity already in the selection keeps its current flag; only new ones are
                // added as selected (true), so calling this again does not reset the user's
                // choices.
                if (!objects.Objects.ContainsKey(odNew))
                    objects.Add(odNew, true);

                // Deduplicates by Key, so a repeated reload adds no second copy.
                if (!Contains(dbNew))
                    Add(dbNew);
            }
        }

        /// <summary>
        /// Reloading database metadata
        /// </summary>
        /// <param name="db">sql connection</param>
        /// <param name="objects">Selection of objects</param>
        /// <param name="status">operation status</param>
        public override void ReloadMetadata(MsSQL.Db.MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logging.Logger.Info("Loading DatabaseCollection Metadata started");

            // Cleared first so the collection holds only what this pass adds.
            Clear();
            StringCollection ids = new StringCollection();
            foreach (ObjectIdent oi in objects.ObjectsByType[ObjectType.Database].Objects.Keys
                .Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.Database)))
                ids.Add(oi.Name);

            SortedList<string, ServerLoader.Database> slist = new SortedList<string, ServerLoader.Database>();
            foreach (ServerLoader.Database sr in Server.Loader.Databases)
                slist.Add(sr.Name, sr);

            // The progress total counts every loader database, including ones later skipped as not
            // analyzable.
            status.InitPartial(slist.Count);
            foreach (ServerLoader.Database loaderDb in slist.Values)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject,
                    SqlDatabaseObject.ObjectName(loaderDb.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, message);
                // Checked after each progress step; the exception is not caught here, so a stop
                // leaves the collection partly rebuilt.
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                Database dbNew = new Database(Server, loaderDb);
                // Only databases that GetAnalyzable accepts against Server.Objects are kept.
                if (SqlObject.GetAnalyzable(Server.Objects, dbNew))
                    Add(dbNew);
            }

            Logging.Logger.Info("Loading DatabaseCollection Metadata finished successfully.");
        }

        #endregion

        #endregion

        #region Internal members

        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The content parameter is replaced by a fresh builder loaded from the template, so
            // the caller's builder is not written to.
            content = new StringBuilder(Templates.Instance["server_databases.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // This node's File is the collection's own Url; each database's node is attached
            // beneath it by db.Document.
            ChmTocNode innerServerObjectsNode = new ChmTocNode(CollectionName, string.Empty) {File = Url};
            index.AddElement(CollectionName, innerServerObjectsNode.File);
            serverObjectsNode.AddChildNode(innerServerObjectsNode);

            StringBuilder builder = new StringBuilder();

            int i = 0;
            foreach (Database db in this)
            {
                // Skipped databases get neither a row nor a page.
                if (!db.Analyzable) continue;

                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                // The link target is the bare name plus ".htm", relative to this page.
                sb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(db.Name + ".htm", db.Name)));
                sb.Append("</TR>\n");
                builder.Append(sb);

                db.Document(files, docOptions, innerServerObjectsNode, index, content, tbc);

                i++;
            }

            // i counts only written rows: with 3 databases of which 1 is not analyzable, i is 2,
            // the flag is false and TOTAL_ROWS becomes "2".
            HtmlHelper.SelectBlock(content, "DATABASES", i == 0);
            content.Replace("<!--DATABASES_LIST-->", builder.ToString());
            content.Replace("<!--TOTAL_ROWS-->", i.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
                Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type),
                string.Empty,
                string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        #endregion

        #region Private members

        /// <summary>
        /// Linear scan comparing Key, so ReloadList takes quadratic time in the number of
        /// databases.
        /// </summary>
        private bool Contains(Database sr)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                    return true;
            return false;
        }

        #endregion
    }
}
