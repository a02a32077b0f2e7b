/*
 * Produces the summary page for remote service bindings and drives the documentation of each
 * binding. Documenting takes the analyzable bindings in name order, advances the status for each,
 * and lets each binding write its own page. For each one it builds a two-cell row, holding the
 * link and the extended property, that goes both into the summary's row list and into the table of
 * contents. Afterwards it creates the TOC root for the category and writes
 * RemoteServiceBindings.htm. Bindings are not schema based and are grouped neither by file group
 * nor by partition scheme, and all three page methods return an empty path.
 */
using System;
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
    /// Sql server remote service binding collection.
    /// </summary>
    public class RemoteServiceBindingCollection : ScriptingBaseCollection<RemoteServiceBinding>
    {
        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="db">Database object.</param>
        public RemoteServiceBindingCollection(BaseDocDatabase db)
            : base(db)
        { }
        #endregion

        #region Override properties
        /// <summary>
        /// Documenting string.
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.DocumentingRemoteServiceBindings);
            }
        }

        /// <summary>
        /// Returns true if object types is grouped by file group.
        /// </summary>
        public override bool GroupedByFg
        {
            get
            {
                // False: no file-group page is produced, and PageByFileGroup returns an empty
                // path.
                return false;
            }
        }

        /// <summary>
        /// Returns true if object types is grouped by Partition Scheme.
        /// </summary>
        public override bool GroupedByPs
        {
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
            get
            {
                // False: bindings are sorted by name only, and their TOC entries carry no owner.
                return false;
            }
        }

        /// <summary>
        /// Reloading string.
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.ReloadingRemoteServiceBindings);
            }
        }

        /// <summary>
        /// Start compatibility.
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get
            {
                // Reports SQL Server 2005 as the starting version, in line with each binding's
                // cast to Sql2005RemoteServiceBinding.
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
                return ObjectType.RemoteServiceBinding;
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
            Logger.Info("Documenting RemoteServiceBindingCollection started.");

            StringBuilder template;
            // subhref collects the rows for ROW_LIST and stays empty when nothing is analyzable.
            string subhref = string.Empty;
            string subtext, objdefault;
            int total = 0;

            template = new StringBuilder(Templates.Instance["RemoteServiceBindings.htm"]);

            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            // Uses the same Analyzable filter as the loop, so InitPartial receives exactly the
            // number of NextPartial calls that follow.
            int objCount = this.Cast<RemoteServiceBinding>().Count(rsb => rsb.Analyzable);

            status.InitPartial(objCount);

            // Sorted by Name alone, since bindings have no owner. Non-analyzable bindings get no
            // row, page or TOC entry.
            foreach (RemoteServiceBinding remoteServiceBinding in (from s1 in this.Cast<RemoteServiceBinding>()
                                                        where s1.Analyzable == true
                                                        orderby s1.Name
                                                        select s1))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(remoteServiceBinding.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

                // A stop request throws before this binding's output is written, so the summary
                // page and TOC root are not produced.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                objdefault = "<TR>\n";
                // Each row has only two cells, the link to the binding's page and its extended
                // property, with no schema or date columns as on the queue summary.
                objdefault += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(remoteServiceBinding, 
                    options.DbOptions.OptionalItems.ShowDefaultOwner, 
                    SqlDatabaseObject.ObjectName(remoteServiceBinding.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));

                subtext = remoteServiceBinding.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                objdefault += HtmlHelper.TableCell(subtext);

                objdefault += "</TR>\n";
                subhref += objdefault;

                // The binding's page is generated between Enter and Leave on the shared
                // HtmlFilesRelations instance; if Documenting throws, Leave is not reached.
                HtmlFilesRelations.Instance.Enter();
                remoteServiceBinding.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // File group and owner are passed as empty strings, so the TOC entry is tied to no
                // group or owner.
                toc.AddObject(remoteServiceBinding.Name, remoteServiceBinding.Url, string.Empty, string.Empty, string.Empty, 
                    ObjectType.RemoteServiceBinding, objdefault);
                // Counts only processed bindings, so at the end total equals objCount.
                total++;
            }

            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // The root is created after every AddObject call and links to the summary page written
            // at the end of this method.
            toc.MakeRoot("Remote service bindings", "2005Remote Service Bindings", files.GetDbUrl("RemoteServiceBindings.htm"),
                ObjectType.RemoteServiceBinding);

            //Replace row_list
            template.Replace("<!--ROW_LIST-->", subhref);
            //Replace total rows
            template.Replace("<!--TOTAL_ROWS-->", total.ToString(CultureInfo.CurrentCulture));

            // SelectBlock is told whether the list is empty; when ShowEmptySections is false, a
            // total of 0 also disables the REMOTESERVICEBINDINGS block.
            HtmlHelper.SelectBlock(template, "REMOTESERVICEBINDINGS", total == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(template, "REMOTESERVICEBINDINGS", total == 0);
            }

            // Header and footer carry the server, database and object type name, with the last two
            // fields empty for a collection page.
            TopBottomContent topBottomContent = new TopBottomContent(Database.DatabaseInfo.ServerName,
                Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.RemoteServiceBinding),
                string.Empty, string.Empty);
            files.WriteResultFile(files.GetDbPath("RemoteServiceBindings.htm"), template.ToString(), topBottomContent);

            Logger.Info("Documenting RemoteServiceBindingCollection finished successfully.");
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
            // Empty path: no file-group page is produced, consistent with GroupedByFg being false.
            return string.Empty;
           
        }

        /// <summary>
        /// Page by owner.
        /// </summary>
        /// <param name="tree">Tree node.</param>
        /// <param name="owner">Owner.</param>
        /// <param name="options">Documenter options.</param>
        /// <param name="files">Documenter files.</param>
        /// <returns>Relative path.</returns>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            // Empty path: no owner page is produced for bindings, whose TOC entries have no owner.
            return string.Empty;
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
            // Empty path: no partition-scheme page is produced, consistent with GroupedByPs being
            // false.
            return string.Empty;
        }
        #endregion
    }
}
