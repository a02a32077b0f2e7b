/*
 * Builds the message-type listing page. It walks the analyzable message types in name order and
 * emits one table row per type. Each type then writes its own page and is registered in the table
 * of contents. Finally the listing template is filled and written to the database folder. Progress
 * goes through StatusReporting, whose partial count comes from the same Analyzable filter the loop
 * uses, and the row HTML built for each type is shared by the listing and that type's TOC entry.
 */
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class MessageTypeCollection : ScriptingBaseCollection<MessageType>
    {
        public MessageTypeCollection(BaseDocDatabase db)
            : base(db)
        {
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(strings.DocumentingMessageTypes); }
        }

        /// <summary>
        /// Message types are listed flat, with no partition-scheme or filegroup grouping and no
        /// schema basis, which matches the PageBy overrides at the end that return empty strings.
        /// </summary>
        public override bool GroupedByPs
        {
            get { return false; }
        }

        public override bool GroupedByFg
        {
            get { return false; }
        }

        public override bool IsSchemaBased
        {
            get { return false; }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingMessageTypes); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.Sql2005; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.MessageType; }
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
            ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting MessageTypeCollection started.");

            string href, sd;
            var sRows = string.Empty;
            var cnt = 0;
            var sb = new StringBuilder(Templates.Instance["MessageTypes.htm"]);

            // Counted with the same Analyzable filter as the loop below, so InitPartial gets
            // exactly as many steps as there are NextPartial calls; with no analyzable types the
            // loop is skipped and cnt stays 0.
            int tblMs = this.Cast<MessageType>().Count((mt) => mt.Analyzable);
            status.InitPartial(tblMs);

            foreach (var mt in this.Cast<MessageType>().Where(mt => mt.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false,
                    SqlDatabaseObject.ObjectName(mt.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // Checked after every progress step; throwing here stops the whole run before the
                // listing file is written.
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                sd = "<TR>\n";
                href = HtmlHelper.MakeObjectHref(mt,
                    options.DbOptions.OptionalItems.ShowDefaultOwner,
                    SqlDatabaseObject.ObjectName(mt.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                sd += HtmlHelper.TableCell(href);
                string extProp = mt.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                sd += HtmlHelper.TableCell(extProp);
                sd += "</TR>\n";
                sRows += sd;

                // Enter and Leave bracket each child page's generation, so keep the pair wrapped
                // tightly around mt.Documenting.
                HtmlFilesRelations.Instance.Enter();
                mt.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // The same row HTML in sd that went into the listing is passed to the TOC entry
                // for this type.
                toc.AddObject(mt.Name, mt.Url, string.Empty, string.Empty, string.Empty, ObjectType.MessageType, sd);
                cnt++;
            }

            //replacing the tags in the template
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--HREF_DBOVERVIEW-->",
                HtmlHelper.MakeOptionalHref(@"dboverview.htm", "Database overview", options));
            toc.MakeRoot("Message types", "2005Message Types", files.GetDbUrl("MessageTypes.htm"),
                ObjectType.MessageType);

            sb.Replace("<!--ROW_LIST-->", sRows);

            sb.Replace("<!--TOTAL_ROWS-->", cnt.ToString(CultureInfo.CurrentCulture));
            // SelectBlock always receives cnt == 0; DisableBlock is applied on top of it only when
            // ShowEmptySections is off, so the two options combine for an empty list.
            HtmlHelper.SelectBlock(sb, "MESSAGETYPES", cnt == 0);
            if (!options.ShowEmptySections)
                HtmlHelper.DisableBlock(sb, "MESSAGETYPES", cnt == 0);

            // The page header and footer carry the server and database names and the message-type
            // label, with empty schema and object names.
            var topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.MessageType),
                string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("MessageTypes.htm"), sb.ToString(), topBottomContent);

            Logger.Info("Documenting MessageTypeCollection finished successfully.");
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
    }
}
