using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Properties;
using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class SequenceCollection : ScriptingBaseCollection<Sequence>
    {
        public SequenceCollection(DbSnapshots.BaseDocDatabase db): base(db){}

        /// <summary>
        /// Gets string that represent documenting display for item
        /// </summary>
        public override string DocumentingString => DocCommon.UpdateStrings(strings.DocumentingSequences);

        /// <summary>
        /// Gets value indicating whether scripting object is group by file group
        /// </summary>
        public override bool GroupedByFg => false;

        /// <summary>
        /// Gets value indicating whether scripting object is group by partition scheme
        /// </summary>
        public override bool GroupedByPs => false;

        /// <summary>
        /// Gets value indicating is schema based (when schema objects is disabled in docoptions)
        /// </summary>
        public override bool IsSchemaBased => true;

        /// <summary>
        /// Gets string that represent reloading display for item
        /// </summary>
        public override string ReloadingString => DocCommon.UpdateStrings(strings.ReloadingSequences);

        /// <summary>
        /// Gets value indicating least sql server version (a sql version that the object is supported from)
        /// </summary>
        public override SqlVersion StartCompatibility => SqlVersion.SqlAzureV12;

        /// <summary>
        /// Gets object type
        /// </summary>
        public override ObjectType Type => ObjectType.Sequence;

        /// <summary>
        /// Make html for schema collection
        /// </summary>
        /// <param name="options">DocOptions</param>
        /// <param name="files">Documentfiles</param>
        /// <param name="status">StatusReporting</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index,
            Glossary glossary)
        {

            Logger.Info("Documenting SequenceCollection started.");
            string extprop;
            string link;
            string html = string.Empty;
            int c = 0;
            StringBuilder sb = new StringBuilder(Templates.Instance["Sequences.htm"]);

            // The count uses the same Analyzable filter as the loop so progress totals match the
            // NextPartial calls.
            int maxItems = this.Cast<Sequence>().Count(item => item.Analyzable);
            status.InitPartial(maxItems);
            // Sequences are written in name order, which fixes the row order on the summary page
            // and in the TOC.
            foreach (Sequence item in this.Cast<Sequence>().Where(item => item.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(item.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // Cancelling throws, so no summary page or TOC root is written for a stopped run.
                if (status.StopProcess) throw new UserBrokenProcessException();
                link = "<TR>\n";

                link += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(item, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(item.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                link += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(item.Obj.Owner, ObjectType.User, this.Database.Objects,
                    this.Database.ObjectCollections[ObjectType.User], SqlDatabaseObject.ObjectName(item.Obj.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner)));

                // Called without the option flag, so the summary shows extended properties even
                // when the sequence option is off.
                extprop = item.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                link += HtmlHelper.TableCell(extprop);
                link += HtmlHelper.TableCell(DocAppOptions.Instance.FormatDate(item.Obj.CreateDate) + "&nbsp;");

                link += "</TR>\n";
                html += link;
                // Enter and Leave bracket the child page so links recorded while writing it are
                // tied to that page; an exception skips Leave.
                HtmlFilesRelations.Instance.Enter();
                item.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                toc.AddObject(item.Name, item.Url, string.Empty, string.Empty, item.Owner, ObjectType.Sequence, link);
                ++c;
            }

            // The root is made after the loop has added every child object.
            toc.MakeRoot("Sequences", "2011Sequences", files.GetDbUrl("Sequences.htm"), ObjectType.Sequence);
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--ROW_LIST-->", html);
            sb.Replace("<!--TOTAL_ROWS-->", c.ToString(CultureInfo.CurrentCulture));
            // c == 0 selects the empty variant; when empty sections are not wanted the block is
            // also disabled.
            HtmlHelper.SelectBlock(sb, "Sequences", c == 0);
            if (!options.ShowEmptySections)
                HtmlHelper.DisableBlock(sb, "Sequences", c == 0);

            TopBottomContent infocontent = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Sequence), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("Sequences.htm"), sb.ToString(), infocontent);

            Logger.Info("Documenting SequenceCollection finished successfully.");
        }

        /// <summary>
        /// Pages the by filegroup.
        /// </summary>
        /// <param name="tree">The tree.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="options">The options.</param>
        /// <param name="files">The files.</param>
        /// <returns></returns>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Pages the by owner.
        /// </summary>
        /// <param name="tree">The tree.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="options">The options.</param>
        /// <param name="files">The files.</param>
        /// <returns></returns>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder sb = new StringBuilder(Templates.Instance["Sequences.htm"]);
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");
            Utilities.MakeContentTable(sb, tree, "SEQUENCES");
            sb.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // The page name is derived from the owner, so each owner gets a separate file and its
            // href is returned.
            string href = Utilities.GetFileName("Sequences.htm", owner, "owner");
            string path = files.GetDbPath(href);
            TopBottomContent infocontent = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(path, sb.ToString(), infocontent);
            return href;
        }

        /// <summary>
        /// Pages the by partition scheme.
        /// </summary>
        /// <param name="tree">The tree.</param>
        /// <param name="owner">The owner.</param>
        /// <param name="options">The options.</param>
        /// <param name="files">The files.</param>
        /// <returns></returns>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        
    }
}
