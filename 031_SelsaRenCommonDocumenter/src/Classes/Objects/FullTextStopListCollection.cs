/*
 * Documents every full-text stoplist of a database as one list page plus one page per stoplist,
 * and adds each stoplist to the help contents tree. Documenting visits the analyzable stoplists in
 * name order with progress reporting and a stop check. It has each stoplist write its own page,
 * collects one row per stoplist, and finally writes FullTextStoplists.htm with the rows and the
 * count. PageByFileGroup writes a per-filegroup list page from a contents subtree; the owner and
 * partition-scheme pages return an empty name without writing anything.
 */
using System;
using System.Linq;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class FullTextStopListCollection : ScriptingBaseCollection<FullTextStopList>
    {
        #region public methods
        public FullTextStopListCollection(SelsaRen.Common.Documenter.Classes.DbSnapshots.BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.DocumentingFulltextCatalogs); }
        }

        /// <summary>
        /// Grouping is by filegroup, so Documenting supplies a filegroup name for each contents
        /// entry.
        /// </summary>
        public override bool GroupedByFg
        {
            get { return true; }
        }

        public override bool GroupedByPs
        {
            get { return false; }
        }

        public override bool IsSchemaBased
        {
            get { return false; }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.ReloadingFulltextCatalogs); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.FullTextStopList; }
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting FullTextStopListCollection started.");
            int objc = 0;
            string sRows = string.Empty;
            string sOutput;
            StringBuilder sb = new StringBuilder(Templates.Instance["FullTextStoplists.htm"]);
            // The count uses the same Analyzable filter as the loop, so the progress total matches
            // the number of NextPartial calls.
            int iTotal = this.Cast<FullTextStopList>().Count(catalog => catalog.Analyzable);
            status.InitPartial(iTotal);
            // Stoplists that are not Analyzable are skipped, and sorting by Name fixes the row
            // order on the list page.
            foreach (var c in this.Cast<FullTextStopList>().Where(stoplist => stoplist.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(c.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // A stop request throws before this stoplist's page and before the list page are
                // written.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // The row built here goes into the list page and is also passed with the contents
                // entry.
                string href = HtmlHelper.MakeObjectHref(c, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(c.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                sOutput = "<TR>\n";
                sOutput += HtmlHelper.TableCell(href);
                sOutput += "</TR>\n";
                sRows += sOutput;
                // The stoplist's own page is generated between Enter and Leave on the shared
                // file-relations tracker.
                HtmlFilesRelations.Instance.Enter();
                c.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                string sFileGroupName = string.Empty;
                // Stoplists carry no filegroup of their own: a Sql2008FullTextStopList is filed
                // under PRIMARY, and any other object under an empty name.
                sFileGroupName = (c.Obj as SelsaRen.Common.Scripting.Sql2008FullTextStopList) != null ? "PRIMARY" : string.Empty;
                toc.AddObject(c.Name, c.Url, sFileGroupName, string.Empty, string.Empty, ObjectType.FullTextStopList, sOutput);
                objc++;
            }

            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // The root contents entry for stoplists links to the list page written at the end of
            // this method.
            toc.MakeRoot("Fulltext stoplists", "2005Fulltext Stoplists", files.GetDbUrl("FullTextStoplists.htm"), ObjectType.FullTextStopList);

            sb.Replace("<!--ROW_LIST-->", sRows);
            // TOTAL_ROWS holds the number of stoplists documented, which equals iTotal once the
            // loop completes.
            sb.Replace("<!--TOTAL_ROWS-->", objc.ToString(CultureInfo.CurrentCulture));
            // When no stoplist was documented, objc is 0 and the block is switched through
            // SelectBlock; unless empty sections are shown, the block is also disabled.
            HtmlHelper.SelectBlock(sb, "FULLTEXTSTOPLISTS", objc == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(sb, "FULLTEXTSTOPLISTS", (objc == 0));
            }

            TopBottomContent td1 = new TopBottomContent(this.Database.DatabaseInfo.ServerName, this.Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.FullTextStopList), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("FullTextStoplists.htm"), sb.ToString(), td1);
            Logger.Info("Documenting FullTextStopListCollection finished successfully.");
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder sb = new StringBuilder(Templates.Instance["FullTextCatalogs.htm"]);
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // The table rows come from the given contents subtree rather than from this
            // collection.
            Utilities.MakeContentTable(sb, tree, "FULLTEXTSTOPLIST");

            sb.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // The returned web name is derived from the stoplist list page name, the owner value
            // and an fg marker; the full path is used only for the write.
            string sNameWeb = Utilities.GetFileName("FullTextStoplists.htm", owner, "fg");
            string sName = files.GetDbPath(sNameWeb);
            TopBottomContent td1 = new TopBottomContent(this.Database.DatabaseInfo.ServerName, this.Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.FullTextStopList), string.Empty, string.Empty);
            files.WriteResultFile(sName, sb.ToString(), td1);
            return sNameWeb;
        }

        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Stoplists have no owner-based or partition-scheme pages, so an empty name is
            // returned and nothing is written.
            return string.Empty;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
        #endregion
    }
}
