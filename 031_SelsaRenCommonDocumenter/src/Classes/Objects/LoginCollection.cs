/*
 * Holds a server's logins, loads them through the Scripter and writes the server's logins list
 * page. ReloadMetadata empties the collection, reloads full login data and keeps only logins
 * selected for analysis, filling in certificate name and enabled state before closing the
 * connection. ReloadList reloads just the login list, registers each login in the selection as
 * checked and adds it here unless a login with the same Key is already present. Documenting turns
 * the analyzable logins into rows of the Logins.htm template, adds table of contents entries and
 * has each login write its own page. Both reporting loops feed StatusReporting and abort with
 * UserBrokenProcessException once StopProcess is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Class that represents list of login objects
    /// </summary>
    public class LoginCollection : ServerLevelBaseCollection<Login>
    {
        /// <summary>
        /// Constructor. Creates logins list.
        /// </summary>
        public LoginCollection(Instance server) : base(server)
        {
        }

        /// <summary>
        /// String displayed when processing current collection
        /// </summary>
        public override string DocumentingString
        {
            // The localized text is passed through DocCommon.UpdateStrings before it is shown.
            get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.DocumentingLogins); }
        }

        /// <summary>
        /// String displayed when processing refreshing current collection
        /// </summary>
        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.ReloadingLogins); }
        }

        /// <summary>
        /// Returns start compatibile version
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        /// Collection type
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.Login; }
        }

        /// <summary>
        /// Documents current collection to corresponding file
        /// </summary>
        /// <param name="options">Documenter options</param>
        /// <param name="files">Writer for result files</param>
        /// <param name="status">Internal status reporting driver</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting LoginCollection started.");

            // rows gathers one HTML row per login, while docxDoc starts as the Logins.htm template
            // whose placeholders are filled after the loop.
            StringBuilder rows = new StringBuilder();
            StringBuilder docxDoc = new StringBuilder(Templates.Instance["Logins.htm"]);

            // Only logins flagged Analyzable are counted and documented; for example 5 logins with
            // 3 analyzable give 3 rows and a total of 3.
            int analyzable = this.Cast<Login>().Count(l => l.Analyzable);
            // The level 1 Logins node goes into the server TOC when analyzable logins exist, or
            // when empty nodes are to be shown anyway.
            if (options.ShowEmptyNodes || analyzable != 0)
            {
                toc.Add2ServerToc("Logins", files.GetServerUrl("Logins.htm"), 1);
            }

            // Both block helpers receive analyzable == 0, so an empty collection switches the
            // LOGINS block, and the block is disabled only when empty sections are not wanted.
            HtmlHelper.SelectBlock(docxDoc, "LOGINS", analyzable == 0);

            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(docxDoc, "LOGINS", analyzable == 0);
            }

            // The progress total equals the number of logins the loop below visits.
            status.InitPartial(analyzable);

            // Ordering by name puts rows and TOC children in name order.
            foreach (Login login in this.Cast<Login>().Where(l => l.Analyzable).OrderBy(l => l.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(login.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

                // Checked right after progress is reported, so a cancel stops before the current
                // login adds its row or page.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                string href = HtmlHelper.MakeObjectHref(login, options.DbOptions.OptionalItems.ShowDefaultOwner);

                rows.Append(HtmlHelper.MakeRow(
                    href,
                    SqlObjectUtil.LoginTypeString(login.Name, login.IsNtGroup, login.IsNtUser, login.CertificateName),
                    login.DefaultDatabase));

                // Each login's TOC child and its own page are written between Enter and Leave of
                // HtmlFilesRelations.
                HtmlFilesRelations.Instance.Enter();
                // Level 2 places the login under the level 1 Logins node added above.
                toc.Add2ServerToc(login.Name, login.Url, 2);
                login.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
            }

            docxDoc.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            docxDoc.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // Row list and total are inserted only after the loop, when both are known.
            docxDoc.Replace("<!--ROW_LIST-->", rows.ToString());
            docxDoc.Replace("<!--TOTAL_ROWS-->", analyzable.ToString(CultureInfo.CurrentCulture));
            docxDoc.Replace("<!--HREF_SRVOVERVIEW-->", HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", options));

            // The page is written to the server path, with header and footer content built from
            // the server name and the "Login" label.
            files.WriteResultFile(files.GetServerPath("Logins.htm"), docxDoc.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Login", string.Empty, string.Empty));

            Logger.Info("Documenting LoginCollection finished successfully.");
        }

        /// <summary>
        /// Reload list from database
        /// </summary>
        /// <param name="db">Mssql connection</param>
        /// <param name="objects">List of selected objects</param>
        public override void ReloadList(SelsaRen.Common.MsSQL.Db.MsSQLConnection db, SelectionCollection objects)
        {
            // The Scripter is bound to this connection and reloads only the list of logins, not
            // their full metadata.
            Scripter.Init(db.Connection);
            Scripter.ReloadObjectsList(SqlObjClass.Login);

            // Copying into a SortedList keyed by name orders the logins; SortedList.Add throws if
            // two logins share a name.
            SortedList<string, SelsaRen.Common.ServerScripting.Login> sortedList = new SortedList<string, SelsaRen.Common.ServerScripting.Login>();

            foreach (SelsaRen.Common.ServerScripting.Login login in Scripter.ServerLogins)
            {
                sortedList.Add(login.Name, login);
            }

            foreach (SelsaRen.Common.ServerScripting.Login login in sortedList.Values)
            {
                Login sqlLogin = new Login(base.Server, login);
                ObjectIdent ident = new ObjectIdent(sqlLogin.Key, sqlLogin.Name);
                // Logins missing from the selection are added as selected, while existing entries
                // keep their state.
                if (!objects.Objects.ContainsKey(ident))
                {
                    objects.Add(ident, true);
                }

                // Contains compares by Key, so a login loaded again is not added twice.
                if (!Contains(sqlLogin))
                {
                    this.Add(sqlLogin);
                }
            }
        }

        /// <summary>
        /// Reload metadata
        /// </summary>
        /// <param name="db">DB connection</param>
        /// <param name="objects">Objects selection</param>
        /// <param name="status">Status reporting driver</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            // Cleared first so the collection ends up holding only logins from this reload.
            base.Clear();

            Logger.Info("Loading LoginCollection Metadata started.");

            Scripter.Init(db.Connection);
            // Reload loads full login data, unlike ReloadObjectsList in ReloadList.
            Scripter.Reload(SqlObjClass.Login);

            // Progress counts every server login, including those not selected.
            status.InitPartial(Scripter.ServerLogins.Count);
            // Evaluated once before the loop; it connects and reads the server version.
            bool shouldGetCertificates = ShouldGetCertificates(db);

            foreach (SelsaRen.Common.ServerScripting.Login login in Scripter.ServerLogins)
            {
                Login sqlLogin = new Login(Server, login);

                string objectName = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, SqlDatabaseObject.ObjectName(sqlLogin.Name, base.Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, objectName);
                //if object is on the list of selected objects...
                if (SqlObject.GetAnalyzable(Server.Objects, sqlLogin))
                {
                    // The certificate name is copied only when certificates are wanted, the
                    // version is above 80 and the scripting login carries one.
                    if (shouldGetCertificates && db.ServerVersion > 80 && login.CertificateName != null)
                    {
                        sqlLogin.CertificateName = login.CertificateName;
                    }

                    //Reading  disabled part of the login
                    sqlLogin.Enabled = SqlObjectUtil.IsLoginEnabled(sqlLogin.Name, db);

                    // Only selected logins are kept; the others only advance progress.
                    this.Add(sqlLogin);
                }

                // Cancellation is checked after every login, selected or not.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
            }

            // The connection is closed under DbMutex; a failure is logged, and the finished
            // message is still written afterwards.
            try
            {
                lock (DbMutex.Mutex)
                {
                    db.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Loading LoginCollection Metadata failed:");
                Logger.Exception(ex);
            }

            Logger.Info("Loading LoginCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Linear scan comparing Key with every element, so each call costs time in proportion to
        /// the collection size.
        /// </summary>
        private bool Contains(Login l)
        {
            for (int i = 0; i < Count; i++)
                if(this[i].Key == l.Key)
                {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Gets value if certificates should be retrieved
        /// </summary>
        /// <param name="db">Db connection</param>
        /// <returns>True if server version valid for retrieving certificates</returns>
        private static bool ShouldGetCertificates(MsSQLConnection db)
        {
            // Connects under DbMutex; version 80 or higher returns true with the connection left
            // open, while a lower version closes it and returns false.
            try
            {
                lock (DbMutex.Mutex)
                {
                    db.Connect();
                }
                if (db.ServerVersion >= 80)
                {
                    return true;
                }

                lock (DbMutex.Mutex)
                {
                    db.CloseConnection();
                }
            }
            catch
            {
                // Any exception from Connect or the version check lands here, closes the
                // connection and falls through to return false.
                lock (DbMutex.Mutex)
                {
                    db.CloseConnection();
                }
            }

            return false;
        }
    }
}
