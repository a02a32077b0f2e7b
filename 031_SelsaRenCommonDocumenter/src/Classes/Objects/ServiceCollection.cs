using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Linq;

using SSQLS=SelsaRen.Common.ServerScripting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.MsSQL.Db;
using System;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// A proxy class for collection of database services.
    /// </summary>
    public class ServiceCollection : ScriptingBaseCollection<Service>
    {
        /// <summary>
        /// Constructor, creates database service collection.
        /// </summary>
        /// <param name="db">Databse proxy object.</param>
        public ServiceCollection(BaseDocDatabase db) : base(db)
        {
        }

        /// <summary>
        /// Template expression indicating documenting process.
        /// </summary>
        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingServices); }
        }

        /// <summary>
        /// Flag indicating whether service can be grouped by filegroups.
        /// </summary>
        public override bool GroupedByFg
        {
            get { return false; }
        }

        /// <summary>
        /// Flag indicating whether service can be grouped by partition schemes.
        /// </summary>
        public override bool GroupedByPs
        {
            get { return false; }
        }

        /// <summary>
        /// Flag indicating whether service is schema based.
        /// </summary>
        public override bool IsSchemaBased
        {
            get { return false;  }
        }

        /// <summary>
        /// Template expression indicated reloading process.
        /// </summary>
        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingServices); }
        }

        /// <summary>
        /// Start sql server compatibilty.
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.Sql2005; }
        }

        /// <summary>
        /// The collection type.
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.Service; }
        }

        /// <summary>
        /// Documenting database services.
        /// </summary>
        /// <param name="options">DocOptions object.</param>
        /// <param name="files">DocFiles object.</param>
        /// <param name="status">Status object.</param>
        /// <param name="toc">Table of contents.</param>
        /// <param name="index">Chm index.</param>
        /// <param name="glossary">Glossary object.</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting ServiceCollection started.");

            string rows = string.Empty;
            int usedCount = 0;

            StringBuilder htmServices = new StringBuilder(Templates.Instance["Services.htm"]);

            SortedList<string, Service> sortedServices = new SortedList<string, Service>();
            // This counter holds the number of analyzable services and sets the progress total.
            int existedDependencies = 0;
            foreach (Service t in this)
            {
                if (t.Analyzable)
                {
                    existedDependencies++;
                }
                // Every service is added, analyzable or not. Duplicate names make SortedList.Add
                // throw.
                sortedServices.Add(t.Name, t);
            }

            status.InitPartial(existedDependencies);
            // The SortedList already orders by key, so OrderBy adds nothing as long as key and
            // Name are equal.
            foreach (Service tp in sortedServices.Select(serKey => serKey.Value).Where(ser => ser.Analyzable).OrderBy(s1 => s1.Name))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(tp.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // This row HTML is used both in the list page and in the table of contents object
                // entry.
                string row = "<TR>\n";
                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(tp, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(tp.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));

                string extProp = tp.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                row += HtmlHelper.TableCell(extProp);

                row += "</TR>\n";

                rows += row;

                HtmlFilesRelations.Instance.Enter();
                // The child page is written before its table of contents entry is added, which is
                // the reverse of the server role collection.
                tp.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                toc.AddObject(tp.Name, tp.Url, string.Empty, string.Empty, string.Empty, ObjectType.Service, row);
                // usedCount ends equal to existedDependencies unless the process is stopped.
                usedCount++;
            }

            htmServices.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            htmServices.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            htmServices.Replace("<!--HREF_DBOVERVIEW-->",HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // MakeRoot runs after all children have been added and runs even when no service was
            // documented.
            toc.MakeRoot("Services", "2005Services", files.GetDbUrl("Services.htm"), ObjectType.Service);

            htmServices.Replace("<!--ROW_LIST-->", rows);
            htmServices.Replace("<!--TOTAL_ROWS-->", usedCount.ToString(CultureInfo.CurrentCulture));
            HtmlHelper.SelectBlock(htmServices, "SERVICES", (usedCount == 0));
            // The block variant is selected first, and the block is then hidden when it is empty
            // and empty sections are off.
            if (!options.ShowEmptySections)
            { 
                HtmlHelper.DisableBlock(htmServices, "SERVICES", (usedCount == 0));
            }

            TopBottomContent content = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Service), string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("Services.htm"), htmServices.ToString(), content);

            Logger.Info("Documenting ServiceCollection finished successfully.");
        }

        /// <summary>
        /// Documenting page by file group.
        /// </summary>
        /// <param name="tree">Table of contents tree.</param>
        /// <param name="owner">Description for current folder.</param>
        /// <param name="options">Documenting options object.</param>
        /// <param name="files">Documenting files manager.</param>
        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Services are not grouped by filegroup, owner or partition scheme, so these pages
            // return empty content, matching the false grouping flags.
            return string.Empty;
        }

        /// <summary>
        /// Documenting page by owner.
        /// </summary>
        /// <param name="tree">Table of contents tree.</param>
        /// <param name="owner">Description for current folder.</param>
        /// <param name="options">Documenting options object.</param>
        /// <param name="files">Documenting files manager.</param>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Documenting page by partition scheme.
        /// </summary>
        /// <param name="tree">Table of contents tree.</param>
        /// <param name="owner">Description for current folder.</param>
        /// <param name="options">Documenting options object.</param>
        /// <param name="files">Documenting files manager.</param>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }
    }
}
