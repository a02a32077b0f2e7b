/*
 * Writes the database-level listing page for symmetric keys and drives the documentation of each
 * key. Documenting counts the keys whose Analyzable flag is set and walks them in name order. For
 * each key it adds a linked table row, writes the key's own page via SymmetricKey.Documenting and
 * registers a table-of-contents entry, and only after the loop does it fill and write
 * SymmetricKeys.htm. The file-group and partition-scheme groupings are off, so those page methods
 * return an empty string, while PageByOwner writes a per-owner page from a TOC tree it is given.
 * Progress and cancellation run through the StatusReporting object passed in.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using System;
using System.Globalization;
using System.Linq;
using System.Text;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Collection of SymmetricKeys
    /// </summary>
    public class SymmetricKeyCollection : ScriptingBaseCollection<SymmetricKey>
    {
        public SymmetricKeyCollection(DbSnapshots.BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(strings.DocumentingSymmetricKeys); }
        }

        /// <summary>
        /// Keys are grouped neither by file group nor by partition scheme, and PageByFileGroup and
        /// PageByPartitionScheme below return an empty string to match.
        /// </summary>
        public override bool GroupedByFg
        {
            get { return false; }
        }

        public override bool GroupedByPs
        {
            get { return false; }
        }

        /// <summary>
        /// Keys are reported as schema-based, and PageByOwner is the grouped page this collection
        /// actually writes.
        /// </summary>
        public override bool IsSchemaBased
        {
            get { return true; }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingSymmetricKeys); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.SymmetricKey; }
        }

        /// <summary>
        /// Documenting collection
        /// </summary>
        /// <param name="options">documenting options</param>
        /// <param name="files">files utility</param>
        /// <param name="status">status window</param>
        /// <param name="toc">chm toc file</param>
        /// <param name="index">chm index file</param>
        /// <param name="glossary">glossary</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting SymmetricKeyCollection started.");

            string rowResult;
            string rowsList = string.Empty;
            int rowsCount = 0;

            StringBuilder page = new StringBuilder(Templates.Instance["SymmetricKeys.htm"]);

            page.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            page.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            // The same Analyzable filter is used here and in the loop, so the progress total
            // matches the number of keys the loop visits.
            int count = this.Cast<SymmetricKey>().Count(k => k.Analyzable);

            status.InitPartial(count);

            // Keys are sorted by Name with the default string comparer, so the listing rows, the
            // key pages and the TOC entries all come out in that order.
            foreach (SymmetricKey key in
                from k in this.Cast<SymmetricKey>()
                where k.Analyzable
                orderby k.Name
                select k)
            {
                // The stop request is checked before any work on a key. Throwing abandons the
                // remaining keys, and because the listing page is written only after the loop, it
                // is not written at all.
                status.NextPartial(false, SqlDatabaseObject.ObjectName(key.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // rows
                rowResult = "<TR>\n";
                // Each row holds one cell linking to the key's page, and the same row HTML is
                // handed to the TOC entry below.
                rowResult += (HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(key, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(key.Name, options.DbOptions.OptionalItems.ShowDefaultOwner))));
                rowResult += ("</TR>\n");
                // Rows accumulate by string concatenation and are inserted into ROW_LIST in one
                // replace after the loop.
                rowsList += rowResult;

                // Enter and Leave bracket the generation of the key's own page within
                // HtmlFilesRelations.
                HtmlFilesRelations.Instance.Enter();
                key.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // The owner shown in the TOC entry is the owning principal name read from the
                // scripting object cast as the 2005 key type.
                var sql05key = key.Obj as Common.Scripting.Sql2005SymmetricKey;
                toc.AddObject(key.Name, key.Url, String.Empty, String.Empty, sql05key.OwningPrincipalName,
                              ObjectType.SymmetricKey, rowResult);

                // rowsCount counts only rows actually added. It drives both TOTAL_ROWS and the
                // empty-section handling below.
                rowsCount++;
            }

            page.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview",
                                                                               options));

            // toc
            toc.MakeRoot("Symmetric keys", "2005Symmetric Keys", files.GetDbUrl("SymmetricKeys.htm"), ObjectType.SymmetricKey);

            // All rows are inserted at once, so a cancelled run never reaches this point with a
            // partial list.
            page.Replace("<!--ROW_LIST-->", rowsList);
            page.Replace("<!--TOTAL_ROWS-->", rowsCount.ToString(CultureInfo.CurrentCulture));

            // When no rows were added, the SYMMETRICKEYS block is selected as empty, and it is
            // hidden only if ShowEmptySections is off. For example, with zero keys and
            // ShowEmptySections false the block disappears; with ShowEmptySections true it stays
            // and TOTAL_ROWS shows 0.
            HtmlHelper.SelectBlock(page, "SYMMETRICKEYS", rowsCount == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(page, "SYMMETRICKEYS", rowsCount == 0);
            }

            // The listing header carries the server, the database and the type label, with empty
            // owner and object-name fields because the page covers the whole collection.
            TopBottomContent tbParts = new TopBottomContent(Database.DatabaseInfo.ServerName,
                                                            Database.DatabaseInfo.DatabaseName,
                                                            SqlObjectUtil.GetObjectTypeString(ObjectType.SymmetricKey), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("SymmetricKeys.htm"), page.ToString(), tbParts);

            Logger.Info("Documenting SymmetricKeyCollection finished successfully.");
        }

        /// <summary>
        /// Documents by file group
        /// </summary>
        /// <param name="tree">TOC</param>
        /// <param name="owner">owner</param>
        /// <param name="options">documenting options</param>
        /// <param name="files">outfile</param>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Always empty, since GroupedByFg is false for this collection.
            return string.Empty;
        }

        /// <summary>
        /// Documenting by owner
        /// </summary>
        /// <param name="tree">TOC</param>
        /// <param name="owner">owner filter</param>
        /// <param name="options">documenting options</param>
        /// <param name="files">outfile</param>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // The per-owner page reuses the listing template, but its table comes from the
            // supplied TOC tree, not from this collection's items.
            StringBuilder page = new StringBuilder(Templates.Instance["SymmetricKeys.htm"]);

            page.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            page.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // The column label reads Schema when the database uses schemas and Owner otherwise.
            page.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");

            Utilities.MakeContentTable(page, tree, "SYMMETRICKEYS");
            page.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview",
                                                                               options));

            // The file name is derived from the owner, and the page is written under the database
            // folder.
            string objFileName = Utilities.GetFileName("SymmetricKeys.htm", owner, "owner");
            string path = files.GetDbPath(objFileName);

            TopBottomContent tbParts = new TopBottomContent(Database.DatabaseInfo.ServerName,
                                                            Database.DatabaseInfo.DatabaseName,
                                                            string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(path, page.ToString(), tbParts);
            // Returns the relative file name, not the full path used for writing.
            return objFileName;
        }

        /// <summary>
        /// Documents by partition scheme
        /// </summary>
        /// <param name="tree">TOC</param>
        /// <param name="owner">owner</param>
        /// <param name="options">documenting options</param>
        /// <param name="files">outfile</param>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Always empty, since GroupedByPs is false for this collection.
            return string.Empty;
        }
    }
}
