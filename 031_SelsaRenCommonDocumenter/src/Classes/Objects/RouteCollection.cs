using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Data;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Class containing RouteCollection
    /// </summary>
    public class RouteCollection : ScriptingBaseCollection<Route>
    {
        #region Constructors
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="db"></param>
        public RouteCollection(DbSnapshots.BaseDocDatabase db) : base(db)
        { }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// Name of Route documenting
        /// </summary>
        public override string DocumentingString { get { return DocCommon.UpdateStrings(strings.DocumentingRoutes); } }

        /// <summary>
        /// The property is not applicable to this object type
        /// </summary>
        public override bool GroupedByFg { get { return false; } }

        /// <summary>
        /// The property is not applicable to this object type
        /// </summary>
        public override bool GroupedByPs { get { return false; } }

        /// <summary>
        /// The property is not applicable to this object type
        /// </summary>
        public override bool IsSchemaBased { get { return false; } }

        /// <summary>
        /// Name of Route realoading
        /// </summary>
        public override string ReloadingString { get { return DocCommon.UpdateStrings(strings.ReloadingRoutes); } }

        /// <summary>
        /// Minimum server version for this object
        /// </summary>
        public override SqlVersion StartCompatibility { get { return SqlVersion.Sql2005; } }

        /// <summary>
        /// Type of object
        /// </summary>
        public override ObjectType Type { get { return ObjectType.Route; } }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Procedure for documenting objects
        /// </summary>
        /// <param name="options">DocOptions object</param>
        /// <param name="files">Files directory</param>
        /// <param name="status">Document process status window</param>
        /// <param name="toc">Table of contents</param>
        /// <param name="index">Index file</param>
        /// <param name="glossary"></param>
        public override void Documenting(Options.DocOptions options, DocFiles files, StatusReporting status,
                                        ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting RouteCollection started.");
            string content = string.Empty;
            string row;
            string descr;
            int count = 0;
            StringBuilder template = new StringBuilder(Templates.Instance["Routes.htm"]);
            // Counts with the same Analyzable filter the loop uses, so the progress bar gets one
            // step per route.
            int total = this.Cast<Route>().Count(route => route.Analyzable);
            status.InitPartial(total);
            // Routes are not schema-based, so ordering is by name alone.
            foreach (Route route in this.Cast<Route>().Where(route => route.Analyzable).OrderBy(s1 => s1.Name))
            {
                // Progress advances before the cancel check. Cancelling throws before Routes.htm
                // is written below, so a cancelled run leaves no list page.
                status.NextPartial(false, SqlDatabaseObject.ObjectName(route.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // check if user cancel process
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                // The row goes into the list page content and is also passed to the table of
                // contents.
                row = "<TR>\n";
                // make link
                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(route,
                    options.DbOptions.OptionalItems.ShowDefaultOwner,
                    SqlDatabaseObject.ObjectName(route.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                // make extended property column

                descr = route.GetExtPropSqlObject(options.DbOptions.ExtPropName);
                    // The description cell is added even when empty, keeping every row at two
                    // cells.
                    row += HtmlHelper.TableCell(descr);
                row += "</TR>\n";
                content += row;
                // result file for object
                HtmlFilesRelations.Instance.Enter();
                route.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
                // table of contents
                toc.AddObject(route.Name, route.Url, string.Empty, string.Empty, string.Empty, ObjectType.Route, row);
                // count equals the rows written and drives both TOTAL_ROWS and the empty-section
                // test.
                count++;
            }
            // replace navigation links
            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", 
                "Database overview", options));
            // root table of contents item
            toc.MakeRoot("Routes", "2005Routes", files.GetDbUrl("Routes.htm"), ObjectType.Route);
            template.Replace("<!--ROW_LIST-->", content);
            template.Replace("<!--TOTAL_ROWS-->", count.ToString(CultureInfo.CurrentCulture));
            // With no routes, SelectBlock picks the empty case. The block is removed altogether
            // only when empty sections are not to be shown.
            HtmlHelper.SelectBlock(template, "ROUTES", (count == 0));
            if (!options.ShowEmptySections)
                HtmlHelper.DisableBlock(template, "ROUTES", (count == 0));
            // results file
            TopBottomContent tb = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName,
                                                       SqlObjectUtil.GetObjectTypeString(ObjectType.Route), string.Empty,
                                                       string.Empty);
            // Written once, after every route page is done.
            files.WriteResultFile(files.GetDbPath("Routes.htm"), template.ToString(), tb);

            Logger.Info("Documenting RouteCollection finished successfully.");
        }

        /// <summary>
        /// Make pages by FileGroup
        /// </summary>
        /// <param name="tree">Tree of nodes</param>
        /// <param name="owner">Owner filter</param>
        /// <param name="options">Options object</param>
        /// <param name="files">Docfiles object</param>
        /// <returns>Created file or empty string</returns>
        public override string PageByFileGroup(ChmTocNode tree, string owner, Options.DocOptions options, DocFiles files)
        {
            // Routes are not grouped by file group, owner or partition scheme; an empty string
            // means no page is created.
            return string.Empty;
        }

        /// <summary>
        /// Make pages by owner
        /// </summary>
        /// <param name="tree">Tree of nodes</param>
        /// <param name="owner">Owner filter</param>
        /// <param name="options">Options object</param>
        /// <param name="files">Docfiles object</param>
        /// <returns>Created file or empty string</returns>
        public override string PageByOwner(ChmTocNode tree, string owner, Options.DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Make pages by partition scheme
        /// </summary>
        /// <param name="tree">Tree of nodes</param>
        /// <param name="owner">Owner filter</param>
        /// <param name="options">Options object</param>
        /// <param name="files">Docfiles object</param>
        /// <returns>Created file or empty string</returns>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, Options.DocOptions options,
            DocFiles files)
        {
            return string.Empty;
        }

        #endregion Methods
    }
}
