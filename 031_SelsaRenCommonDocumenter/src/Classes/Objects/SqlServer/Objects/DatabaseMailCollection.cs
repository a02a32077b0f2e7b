/*
 * Collects the server's single Database Mail object and writes its list page. ReloadList and
 * ReloadMetadata take the object from Server.Loader.Mail, so the collection never holds more than
 * one entry. ReloadList records it in the selection and collection, and ReloadMetadata rebuilds
 * the collection with progress reporting, keeping it only if analyzable. Both methods catch and
 * log every exception. Document writes a table linking to each analyzable entry and has that entry
 * write its own page under a new contents node.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    internal class DatabaseMailCollection : SqlServerLevelBaseCollection<DatabaseMail>
    {
        #region Public constants

        /// <summary>
        /// Contents title, index entry and fallback page name.
        /// </summary>
        public const string CollectionName = "Database mails";

        #endregion

        #region Private variables
        /// <summary>
        /// Cache for PageName, filled on first read.
        /// </summary>
        private string m_pageName;

        #endregion

        #region Constructors

        public DatabaseMailCollection(SqlServerInstance server) : base(server) { }

        #region Implementation of abstract members

        public override string DictKey => Server.ServerInfo.ServerName + ".Database mails";

        public override string DocumentingString => DocCommon.UpdateStrings(Properties.strings.DocumentingDatabaseMails);

        public override string PageName
        {
            get
            {
                // The lookup repeats on each read while it keeps returning null or empty.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                return m_pageName;
            }
        }

        public override string ReloadingString => DocCommon.UpdateStrings(Properties.strings.ReloadingDatabaseMails);

        public override Controls.Classes.SqlVersion StartCompatibility => Controls.Classes.SqlVersion.SqlAzureV12;

        public override ObjectType Type => ObjectType.DatabaseMail;

        #endregion

        #endregion

        #region Public members

        #region Implementation of abstract members

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        { }

        public override void ReloadList(MsSQL.Db.MsSQLConnection db, SelectionCollection objects)
        {
            try
            {
                // The loader exposes one mail object; wrapping it in a list lets the same
                // sort-and-add loop as other collections handle it.
                SortedList<string, SqlMail> slist = new SortedList<string, SqlMail>();
                List<SqlMail> sqlMails = new List<SqlMail> { Server.Loader.Mail };
                // A null Mail is filtered out, so the loop runs zero or one time.
                foreach (SqlMail sr in sqlMails.Where(databaseMail => databaseMail != null))
                    slist.Add(sr.Name, sr);

                foreach (SqlMail databaseMail in slist.Values)
                {
                    DatabaseMail dMail = new DatabaseMail(Server, databaseMail);
                    ObjectIdent dMailNew = new ObjectIdent(dMail.Key, dMail.Name);
                    // Only a new identity is added, and it is added as selected; an existing one
                    // keeps its flag.
                    if (!objects.Objects.ContainsKey(dMailNew))
                        objects.Add(dMailNew, true);
                    if (!Contains(dMail))
                        Add(dMail);
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, so the selection and collection keep whatever was
                // added before it.
                Logging.Logger.Exception(ex);
            }
        }

        public override void ReloadMetadata(MsSQL.Db.MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logging.Logger.Info("Loading DatabaseMailCollection Metadata started");
            try
            {
                // Cleared first so a failed pass leaves an empty or partial collection rather than
                // stale entries.
                Clear();

                StringCollection ids = new StringCollection();
                foreach (ObjectIdent oi in objects.ObjectsByType[ObjectType.DatabaseMail].Objects.Keys
                    .Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.DatabaseMail)))
                    ids.Add(oi.Name);

                SortedList<string, SqlMail> slist = new SortedList<string, SqlMail>();
                List<SqlMail> sqlMails = new List<SqlMail> { Server.Loader.Mail };
                // Without the null filter used in ReloadList, a null Mail throws when its Name is
                // read, and the catch below logs that.
                foreach (SqlMail sr in sqlMails)
                    slist.Add(sr.Name, sr);

                // The total here is 1, because the list always holds exactly one element.
                status.InitPartial(slist.Count);
                foreach (SqlMail databaseMail in slist.Values)
                {
                    string message = string.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject,
                        SqlDatabaseObject.ObjectName(databaseMail.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                    status.NextPartial(true, message);
                    // The exception is caught by the catch below, so a user stop is logged as an
                    // exception and the method then returns normally.
                    if (status.StopProcess)
                        throw new UserBrokenProcessException();

                    DatabaseMail dataMail = new DatabaseMail(Server, databaseMail);
                    // Kept only if GetAnalyzable accepts it against Server.Objects.
                    if (SqlObject.GetAnalyzable(Server.Objects, dataMail))
                        Add(dataMail);
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Exception(ex);
            }

            // Logged even when the catch above ran.
            Logging.Logger.Info("Loading DatabaseMailCollection Metadata finished successfully.");
        }

        #endregion

        #endregion

        #region Internal members

        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // Loads a fresh template builder; the caller's content is not written to.
            content = new StringBuilder(Templates.Instance["server_database_mails.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode dmNode = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            index.AddElement(CollectionName, dmNode.File);
            serverObjectsNode.AddChildNode(dmNode);

            StringBuilder builder = new StringBuilder();
            int i = 0;
            // This removes the literal placeholder text whenever the collection is non-empty, even
            // if no entry turns out analyzable.
            if (Count > 0)
                content.Replace("No database mails exist", string.Empty);

            foreach (DatabaseMail dataMail in this)
            {
                // Non-analyzable entries get no row and no page.
                if (!dataMail.Analyzable) continue;

                StringBuilder sb = new StringBuilder();
                sb.Append("<TR>\n");
                sb.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(dataMail.Name + ".htm", dataMail.Name)));
                sb.Append("</TR>\n");
                builder.Append(sb);

                // DatabaseMail.Document assigns its own new builder before writing, so this page's
                // content is not altered by the call.
                dataMail.Document(files, docOptions, dmNode, index, content, tbc);

                i++;
            }

            // i counts written rows only; with one analyzable entry i is 1, the flag is false and
            // TOTAL_ROWS becomes "1".
            HtmlHelper.SelectBlock(content, "DATABASE_MAILS", i == 0);
            content.Replace("<!--DATABASE_MAILS_LIST-->", builder.ToString());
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
        /// Linear Key comparison used by ReloadList to avoid adding the same mail object twice.
        /// </summary>
        private bool Contains(DatabaseMail sr)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                    return true;
            return false;
        }

        #endregion
    }
}
