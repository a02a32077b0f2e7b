/*
 * Documents every full-text catalog of a database as one list page plus one page per catalog, and
 * adds each catalog to the help contents tree. Documenting walks the analyzable catalogs in name
 * order, reports progress and honours a stop request. It asks each catalog to write its own page
 * and collects one table row per catalog for the list page. The rows and a count are then placed
 * into the FullTextCatalogs.htm template, which is written once at the end. PageByFileGroup writes
 * a per-filegroup version of the list from a contents subtree; owner and partition-scheme pages
 * are not produced.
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
    public class FullTextCatalogCollection : ScriptingBaseCollection<FullTextCatalog>
    {
        #region public methods
        public FullTextCatalogCollection(SelsaRen.Common.Documenter.Classes.DbSnapshots.BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.DocumentingFulltextCatalogs); }
        }

        /// <summary>
        /// Catalogs are grouped by filegroup, which is why Documenting passes a filegroup name with
        /// each contents entry and PageByFileGroup writes per-filegroup pages.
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
            get { return ObjectType.FullTextCatalog; }
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting FullTextCatalogCollection started.");
            string sRows = string.Empty;
            string sOutput;
            int objc = 0;
            StringBuilder sb = new StringBuilder(Templates.Instance["FullTextCatalogs.htm"]);
            // The total uses the same Analyzable filter as the loop, and NextPartial runs once per
            // catalog, so the progress count matches the work done.
            int iTotal = this.Cast<FullTextCatalog>().Count(catalog => catalog.Analyzable);
            status.InitPartial(iTotal);
            // Catalogs that are not Analyzable are left out of both the count and the pages;
            // sorting by Name fixes the row order on the list page.
            foreach (var c in this.Cast<FullTextCatalog>().Where(catalog => catalog.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(c.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // A stop request throws after the progress step for the current catalog but before
                // its page is written, so the list page is not written either.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }
                // sOutput is appended to the list rows and is also passed with the contents entry,
                // so the same row markup serves both.
                string href = HtmlHelper.MakeObjectHref(c, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(c.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                sOutput = "<TR>\n";
                sOutput += HtmlHelper.TableCell(href);
                sOutput += "</TR>\n";
                sRows += sOutput;
                // Each catalog's own page is generated between Enter and Leave on the shared
                // file-relations tracker.
                HtmlFilesRelations.Instance.Enter();
                c.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                string sFileGroupName = string.Empty;
                SelsaRen.Common.Scripting.Sql2005FulltextCatalog sql2005FulltextCatalog = c.Obj as SelsaRen.Common.Scripting.Sql2005FulltextCatalog;
                // The filegroup for the contents tree is the 2005 catalog's own filegroup, or
                // PRIMARY when that name is blank, and empty for other catalog types. For example,
                // a 2005 catalog named ' ' is filed under PRIMARY, while a plain catalog gets an
                // empty filegroup.
                if (sql2005FulltextCatalog != null && !string.IsNullOrEmpty(sql2005FulltextCatalog.FileGroupName.Trim()))
                { sFileGroupName = (c.Obj as SelsaRen.Common.Scripting.Sql2005FulltextCatalog).FileGroupName; }
                else
                { sFileGroupName = sql2005FulltextCatalog != null ? "PRIMARY" : string.Empty; }
                toc.AddObject(c.Name, c.Url, sFileGroupName, string.Empty, string.Empty, ObjectType.FullTextCatalog, sOutput);
                objc++;
            }

            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // The root contents entry links to the list page written at the end of this method.
            toc.MakeRoot("Fulltext catalogs", "2000Fulltext Catalogs", files.GetDbUrl("FullTextCatalogs.htm"), ObjectType.FullTextCatalog);

            sb.Replace("<!--ROW_LIST-->", sRows);
            // TOTAL_ROWS shows how many catalogs were documented, which equals iTotal once the
            // loop completes.
            sb.Replace("<!--TOTAL_ROWS-->", objc.ToString(CultureInfo.CurrentCulture));
            // When no catalog was documented, objc is 0 and the block is switched by SelectBlock;
            // if ShowEmptySections is off, the block is also disabled.
            HtmlHelper.SelectBlock(sb, "FULLTEXTCATALOGS", objc == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(sb, "FULLTEXTCATALOGS", (objc == 0));
            }

            TopBottomContent td1 = new TopBottomContent(this.Database.DatabaseInfo.ServerName, this.Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.FullTextCatalog), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("FullTextCatalogs.htm"), sb.ToString(), td1);
            Logger.Info("Documenting FullTextCatalogCollection finished successfully.");
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder sb = new StringBuilder(Templates.Instance["FullTextCatalogs.htm"]);
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // The table rows come from the given contents subtree rather than from this
            // collection.
            Utilities.MakeContentTable(sb, tree, "FULLTEXTCATALOGS");

            sb.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // The file name is derived from the list page name, the owner value and an fg marker.
            // The web-relative name is returned to the caller, and the full path is used only for
            // writing.
            string sNameWeb = Utilities.GetFileName("FullTextCatalogs.htm", owner, "fg");
            string sName = files.GetDbPath(sNameWeb);
            TopBottomContent td1 = new TopBottomContent(this.Database.DatabaseInfo.ServerName, this.Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.FullTextCatalog), string.Empty, string.Empty);
            files.WriteResultFile(sName, sb.ToString(), td1);
            return sNameWeb;
        }

        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Catalogs have no owner-based or partition-scheme pages, so these return an empty
            // name and write nothing.
            return string.Empty;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
        #endregion
    }
}
