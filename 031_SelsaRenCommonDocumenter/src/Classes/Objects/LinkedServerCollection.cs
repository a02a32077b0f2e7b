/*
 * Collects the server's linked servers and produces their HTML pages. ReloadList adds name-sorted
 * entries from Scripter and registers them in the selection without clearing, while ReloadMetadata
 * clears the collection and rebuilds it with only analyzable entries. Documenting walks the
 * analyzable linked servers alphabetically and adds a list row and a level-2 TOC node for each. It
 * lets each LinkedServer write its own page, then writes LinkedServers.htm. GetLinkedServerNames
 * queries names straight from the server with SQL, independently of the collection's contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using Controls = SelsaRen.Common.Documenter.Controls;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class LinkedServerCollection : ServerLevelBaseCollection<LinkedServer>
    {
        public LinkedServerCollection(Instance server)
            :base(server)
        {
        }

        #region properties
        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingLinkedServers); }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingLinkedServers); }
        }

        public override Controls.Classes.SqlVersion StartCompatibility
        {
            get { return Controls.Classes.SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.LinkedServer; }
        }
        #endregion

        #region methods
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Common.Logging.Logger.Info("Documenting LinkedServerCollection started.");

            var sb = new StringBuilder();
            var html = new StringBuilder(Templates.Instance["LinkedServers.htm"]);
            // total counts only analyzable entries; it decides the TOC node and the empty-section
            // blocks and sets the progress range and TOTAL_ROWS.
            int total = this.Cast<LinkedServer>().Count(obj => obj.Analyzable);

            // The level-1 node appears when at least one analyzable linked server exists, or
            // always when ShowEmptyNodes is set.
            if (options.ShowEmptyNodes || total != 0)
                toc.Add2ServerToc("Linked servers", files.GetServerUrl("LinkedServers.htm"), 1);
            
            HtmlHelper.SelectBlock(html, "LINKEDSERVERS", total == 0);
            if (!options.ShowEmptySections) 
                HtmlHelper.DisableBlock(html, "LINKEDSERVERS", total == 0);
            
            status.InitPartial(total);

            // Entries go in name order. A stop request throws UserBrokenProcessException before
            // LinkedServers.htm is written, while pages already written stay on disk.
            foreach (var obj in this.Cast<LinkedServer>().Where(srv => srv.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(obj.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                // Each row pairs the linked server's link with its provider name.
                sb.Append(HtmlHelper.MakeRow(HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner), 
                    obj.ProviderName));

                HtmlFilesRelations.Instance.Enter();

                // The TOC title is the name passed through DocFiles.EncodeFileName, not the raw
                // name.
                toc.Add2ServerToc(DocFiles.EncodeFileName(obj.Name), obj.Url, 2);

                // Enter and Leave bracket each linked server's own page generation.
                obj.Documenting(options, files, index, glossary);

                HtmlFilesRelations.Instance.Leave();
            }

            // The image placeholders are filled once, after all rows are in.
            html.Replace("<!--ROW_LIST-->", sb.ToString());
            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            html.Replace("<!--TOTAL_ROWS-->", total.ToString(System.Globalization.CultureInfo.CurrentCulture));
            html.Replace("<!--HREF_SRVOVERVIEW-->", HtmlHelper.MakeOptionalHref("serveroverview.htm", "Server overview", options));
            files.WriteResultFile(files.GetServerPath("LinkedServers.htm"), html.ToString(), new TopBottomContent(Server.ServerInfo.ServerName, string.Empty, "Linked server", string.Empty, string.Empty));

            Common.Logging.Logger.Info("Documenting LinkedServerCollection finished successfully.");
        }

        /// <summary>
        /// Picks the query by db.ServerVersion. Above 80 it reads sys.servers rows with is_linked
        /// set; otherwise it reads master.dbo.sysservers rows whose srvid is not 0.
        /// </summary>
        public static List<string> GetLinkedServerNames(MsSQLConnection db)
        {
            var serverLinkedServerNames = new List<string>();
            try
            {
                if (db.ServerVersion > 80)
                {
                    System.Data.Common.DbDataReader dbDataReader;
                    // The shared DbMutex lock is held only while the query is issued; rows are
                    // read after it is released.
                    lock (DbMutex.Mutex)
                    {
                        dbDataReader = db.ExecuteReader("select name from sys.servers where is_linked='1'");
                    }
                    while (dbDataReader.Read())
                        serverLinkedServerNames.Add(dbDataReader["name"].ToString());
                    dbDataReader.Close();
                }
                else
                {
                    System.Data.Common.DbDataReader dbDataReader;
                    lock (DbMutex.Mutex)
                    {
                        dbDataReader = db.ExecuteReader(@"SELECT srv.srvname FROM master.dbo.sysservers as srv WHERE (srv.srvid != 0)");
                    }
                    while (dbDataReader.Read())
                        serverLinkedServerNames.Add(dbDataReader["srvname"].ToString());
                    dbDataReader.Close();
                }
            }
            catch
            {
                // Any exception ends the read, and the method returns whatever names were gathered
                // before it, possibly none, instead of throwing.
                return serverLinkedServerNames;
            }

            return serverLinkedServerNames;
        }

        /// <summary>
        /// Adds linked servers without clearing first, and puts each ident into the selection as
        /// selected when it is absent.
        /// </summary>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            Scripter.Init(db.Connection);
            Scripter.ReloadObjectsList(SqlObjClass.LinkedServer);

            // The list is sorted by name, and a duplicate name makes SortedList.Add throw.
            var lss = new SortedList<string, SelsaRen.Common.ServerScripting.LinkedServer>();
            foreach (SelsaRen.Common.ServerScripting.LinkedServer ss in Scripter.LinkedServers)
            {
                lss.Add(ss.Name, ss);
            }

            foreach (SelsaRen.Common.ServerScripting.LinkedServer sls in lss.Values)
            {
                var ss = new LinkedServer(Server, sls);
                ObjectIdent ident = new ObjectIdent(ss.Key, ss.Name);
                if (!objects.Objects.ContainsKey(ident))
                    objects.Add(ident, true);
                // A linked server joins the collection only if no member already has its Key.
                if (!Contains(ss))
                    Add(ss);
            }
        }

        /// <summary>
        /// Clears the collection, reloads linked servers through Scripter and adds analyzable ones
        /// in name order.
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Common.Logging.Logger.Info("Loading LinkedServer's Metadata started");

            Clear();
            Scripter.Init(db.Connection);
            Scripter.Reload(SqlObjClass.LinkedServer);

            // names gathers the names of selected linked-server idents that GetAnalyzable accepts.
            StringCollection names = new StringCollection();
            foreach (ObjectIdent obj in objects.ObjectsByType[ObjectType.LinkedServer].Objects.Keys)
            {
                if (SqlObject.GetAnalyzable(Server.Objects, obj, ObjectType.LinkedServer))
                    names.Add(obj.Name);
            }

            SortedList<string, SelsaRen.Common.ServerScripting.LinkedServer> lss = new SortedList<string, SelsaRen.Common.ServerScripting.LinkedServer>();
            foreach (SelsaRen.Common.ServerScripting.LinkedServer ss in Scripter.LinkedServers)
            {
                lss.Add(ss.Name, ss);
            }

            // The progress range covers every reloaded linked server, not just analyzable ones.
            status.InitPartial(lss.Count);
            foreach (SelsaRen.Common.ServerScripting.LinkedServer sls in lss.Values)
            {
                LinkedServer srv = new LinkedServer(Server, sls);
                string msg = String.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.strings.ReloadingObject,
                                           SqlDatabaseObject.ObjectName(srv.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, msg);
                if (status.StopProcess)
                {
                    // The end is logged before the cancellation exception leaves the method.
                    Common.Logging.Logger.Info("Loading LinkedServer's Metadata ended");
                    throw new UserBrokenProcessException();
                }
                // Both conditions must hold. After Clear, the Key check only matches entries added
                // earlier in this same loop.
                if (SqlObject.GetAnalyzable(Server.Objects, srv) && !Contains(srv))
                    Add(srv);
            }

            Common.Logging.Logger.Info("Loading LinkedServer's Metadata finished");
        }

        /// <summary>
        /// A linear scan that compares Key with ==; both reload methods use it to avoid adding the
        /// same Key twice.
        /// </summary>
        private bool Contains(LinkedServer ls)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == ls.Key)
                    return true;
            }
            return false;
        }
        #endregion
    }
}
