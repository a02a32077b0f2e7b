/*
 * Builds the HTML documentation for the database's queues: a summary page listing every analyzable
 * queue, plus content pages per file group and per owner. Documenting walks the analyzable queues
 * in owner-then-name order and reports progress to the status object. Each queue writes its own
 * page, and the method collects one table row per queue into a single string that fills the
 * summary template. Each row also goes to the table of contents, after which the TOC root for
 * queues is created, pointing at Queues.htm. The two page methods reuse the Queues.htm template
 * but fill its table from a TOC node.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// QueueCollection class.
    /// </summary>
    public class QueueCollection : ScriptingBaseCollection<Queue>
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="db">Database object.</param>
        public QueueCollection(BaseDocDatabase db)
            : base(db)
        { }
        #endregion

        #region Override properties
        /// <summary>
        /// Documenting string.
        /// </summary>
        public override string DocumentingString
        {
            // Status text for this collection: the DocumentingQueues resource after
            // DocCommon.UpdateStrings processing.
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.DocumentingQueues);
            }
        }

        /// <summary>
        /// Returns true if object types is grouped by file group.
        /// </summary>
        public override bool GroupedByFg
        {
            // True, in line with Documenting filing every queue under the database's default file
            // group in the TOC and PageByFileGroup writing a real page.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true if object types is grouped by Partition Scheme.
        /// </summary>
        public override bool GroupedByPs
        {
            // False, and PageByPartitionScheme accordingly returns an empty path.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if this collection is schema based.
        /// </summary>
        public override bool IsSchemaBased
        {
            // True: queues are sorted and listed by owner, and PageByOwner labels that column
            // Schema or Owner depending on Database.UseSchema.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reloading string.
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.ReloadingQueues);
            }
        }

        /// <summary>
        /// Start compatibility.
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get
            {
                // Reports SQL Server 2005 as the starting version, in line with Documenting
                // casting each queue's Obj to Sql2005Queue.
                return SqlVersion.Sql2005;
            }
        }

        /// <summary>
        /// Collection type.
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Queue;
            }
        }
        #endregion

        #region Override methods
        /// <summary>
        /// Documenting collection.
        /// </summary>
        /// <param name="options">Documenter options.</param>
        /// <param name="files">Documenter files.</param>
        /// <param name="status">Status object.</param>
        /// <param name="toc">Table Of Contents object.</param>
        /// <param name="index">Index object.</param>
        /// <param name="glossary">Glossary object.</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index,
            Glossary glossary)
        {
            Logger.Info("Documenting QueueCollection started.");

            // objdefault holds the current row's HTML; subhref accumulates all rows for ROW_LIST
            // and stays empty when no queue is analyzable.
            string objdefault, subtext;
            string subhref = string.Empty;
            int total = 0;

            StringBuilder template = new StringBuilder(Templates.Instance["Queues.htm"]);

            // Uses the same Analyzable filter as the loop below, so InitPartial receives exactly
            // the number of NextPartial calls that follow.
            int objCount = this.Cast<Queue>().Count(q => q.Analyzable);

            status.InitPartial(objCount);

            // Non-analyzable queues get no row, page or TOC entry. Sorting by Owner then Name puts
            // dbo.B before sales.A, fixing the row order on the summary page.
            foreach (Queue q in (from queue in this.Cast<Queue>()
                                 where queue.Analyzable == true
                                 orderby queue.Owner, queue.Name
                                 select queue))
            {
                // Progress advances before the stop check, so a cancellation request is noticed at
                // the start of each queue, before any of its output is written.
                status.NextPartial(false, SqlDatabaseObject.ObjectName(q.Owner, q.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

                if (status.StopProcess)
                {
                    // Cancelling aborts the whole method, so neither the TOC root nor the summary
                    // page is written for a partly processed collection.
                    throw new UserBrokenProcessException();
                }

                objdefault = "<TR>\n";
                // First cell links to the queue's own page and shows the name without the owner,
                // while the progress text above includes the owner.
                objdefault += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(q, options.DbOptions.OptionalItems.ShowDefaultOwner,
                    SqlDatabaseObject.ObjectName(q.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                // Second cell links to the schema object by name. Precondition: Obj must be a
                // Sql2005Queue, because the as-cast yields null otherwise and reading SchemaName
                // then throws.
                objdefault += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName((q.Obj as Sql2005Queue).SchemaName,
                    ObjectType.Schema, Database.Objects, Database.ObjectCollections[ObjectType.Schema], String.Empty));

                // Third cell shows the extended property selected by
                // options.DbOptions.ExtPropName.
                subtext = q.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                objdefault += HtmlHelper.TableCell(subtext);

                // The appended &nbsp; gives the cell content even if FormatDate returns an empty
                // string.
                objdefault += HtmlHelper.TableCell(DocAppOptions.Instance.FormatDate(q.Obj.CreateDate) + "&nbsp;");
                objdefault += "</TR>\n";

                // The same four-cell row string is later passed to toc.AddObject, so the summary
                // list and the TOC see identical HTML.
                subhref += objdefault;

                // The queue's page is generated between Enter and Leave on the shared
                // HtmlFilesRelations instance; if q.Documenting throws, Leave is not reached.
                HtmlFilesRelations.Instance.Enter();
                q.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // Each queue is filed under Database.DefaultFileGroup and its owner, with its row
                // HTML attached.
                toc.AddObject(q.Name, q.Url, Database.DefaultFileGroup, String.Empty, q.Owner,
                    ObjectType.Queue, objdefault);
                // Counts only processed queues, so at the end total equals objCount.
                total++;
            }

            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // The root is created after every AddObject call and links to the summary page written
            // at the end of this method.
            toc.MakeRoot("Queues", "2005Queues", files.GetDbUrl("Queues.htm"), ObjectType.Queue);

            //Replace row_list
            template.Replace("<!--ROW_LIST-->", subhref);
            //Replace total rows
            template.Replace("<!--TOTAL_ROWS-->", total.ToString(CultureInfo.CurrentCulture));

            // SelectBlock is told whether the list is empty; when ShowEmptySections is false, a
            // total of 0 also disables the QUEUES block.
            HtmlHelper.SelectBlock(template, "QUEUES", total == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(template, "QUEUES", total == 0);
            }

            // Header and footer carry the server, database and queue type name, with the last two
            // fields empty for a collection page.
            TopBottomContent topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Queue),
                string.Empty, string.Empty);
            // Written last, to the path files.GetDbPath gives for Queues.htm.
            files.WriteResultFile(files.GetDbPath("Queues.htm"), template.ToString(), topBottomContent);

            Logger.Info("Documenting QueueCollection finished successfully.");
        }

        /// <summary>
        /// Page by file group.
        /// </summary>
        /// <param name="tree">Tree node.</param>
        /// <param name="owner">Owner.</param>
        /// <param name="options">Documenter options.</param>
        /// <param name="files">Documenter files.</param>
        /// <returns>Relative path.</returns>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Builds a Queues.htm variant for one file-group TOC node; Utilities.MakeContentTable
            // fills the QUEUES table from that node, not from the collection.
            StringBuilder template = new StringBuilder(Templates.Instance["Queues.htm"]);

            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            Utilities.MakeContentTable(template, tree, "QUEUES");
            template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // The name comes from Queues.htm, the owner argument and the "fg" tag; relpath is
            // returned to the caller, while the full path is used only for writing.
            string relpath = Utilities.GetFileName("Queues.htm", owner, "fg");
            string path = files.GetDbPath(relpath);

            TopBottomContent topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Queue),
                string.Empty, string.Empty);
            files.WriteResultFile(path, template.ToString(), topBottomContent);
            return relpath;
        }

        /// <summary>
        /// Page by owner.
        /// </summary>
        /// <param name="tree">Tree node.</param>
        /// <param name="owner">Owner.</param>
        /// <param name="options">Documenter options.</param>
        /// <param name="files">Documenter files.</param>
        /// <returns>Relative path.</returns>
        public override string  PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder template = new StringBuilder(Templates.Instance["Queues.htm"]);

            // Only the owner page fills OWNERNAME: Schema when the database uses schemas,
            // otherwise Owner.
            template.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");
            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            Utilities.MakeContentTable(template, tree, "QUEUES");
            template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // Built like the file-group name, differing only in the "owner" tag passed to
            // GetFileName.
            string relpath = Utilities.GetFileName("Queues.htm", owner, "owner");
            string path = files.GetDbPath(relpath);

            TopBottomContent topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Queue),
                string.Empty, string.Empty);
            files.WriteResultFile(path, template.ToString(), topBottomContent);
            return relpath;
        }

        /// <summary>
        /// Page by partition scheme.
        /// </summary>
        /// <param name="tree">Tree node.</param>
        /// <param name="owner">Owner.</param>
        /// <param name="options">Documenter options.</param>
        /// <param name="files">Documenter files.</param>
        /// <returns>Relative path.</returns>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // No partition-scheme page is produced for queues, so the path is empty.
            return string.Empty;
        }
        #endregion
    }
}
