/*
 * Writes the Groups section of a site document: a summary table with one row per group in
 * Site.Groups, followed by a detail block for each group. Generate drives the flow, and
 * GenerateGroupProperties writes each group's property table. It then calls the users, project,
 * data source and workbook helpers, but only when the matching collection on that group is
 * non-empty. Each helper receives a group name and scans Site.Groups again for groups with that
 * name, so its output depends on the name rather than on the group object. All writing goes
 * through the passed DocumentGenerator, whose style is set before each heading, table and cell it
 * should apply to.
 */
using System.Net;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.TableauGenerators
{
    internal class GroupGenerator : ObjectsGenerator
    {
        #region Fields

        /// <summary>
        /// Static, so one value is shared by every GroupGenerator instance; Generate overwrites it
        /// on each call with the metadata returned by TableauServerConnection.
        /// </summary>
        public static TableauMetadataLoader m_serverMetadata = null;

        #endregion //Fields

        /// <summary>
        /// Only hands the context to ObjectsGenerator, which exposes its Site; every group written
        /// here comes from that Site.
        /// </summary>
        public GroupGenerator(TableauServerContex context)
        : base(context)
        {
        }

        /// <summary>
        /// Writes the whole Groups section in a fixed order: the heading, the summary table, then
        /// the per-group detail from GenerateGroupProperties. The summary table is closed before
        /// the details start, because each detail block opens tables of its own.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // The start and finish log lines bracket the whole section, including every group's
            // detail block.
            Logger.Info("Groups generation started");

            m_serverMetadata = TableauServerConnection.GetTableauServerMetadata();

            // The style is set before each element it applies to: Header for the h3 heading,
            // TableCaption for the table and its header row, then Table for the body rows.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Groups</h3>");
            
            generator.SetStyle(StyleTypes.TableCaption);
            // Three column widths, one per header cell written below; the separate
            // WidthDescription is passed for the table as a whole. Adding a column means adding a
            // width here and a cell to both the header row and the body rows.
            generator.StartTable(
              new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true) },
                new WidthDescription(95, true));

            // The first header cell is inserted between SaveStyle and RestoreStyle, the same
            // bracket used for the first cell of every table in this file; the caption text is
            // written after RestoreStyle.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Group name");
            generator.InsertCell();
            generator.Write("Domain");
            generator.InsertCell();
            generator.Write("User count");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);
            // One row per group, in Site.Groups order; an empty collection still produces the
            // heading and the header row, with no data rows.
            foreach (Group group in Site.Groups)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(group.Name);
         
                generator.InsertCell();
                generator.InsertHyperlink(group.Domain);

                generator.InsertCell();
                generator.InsertHyperlink(group.UserCount);

                generator.EndRow();
            }
            generator.EndTable();

            GenerateGroupProperties(generator);
            Logger.Info("Groups generation finished");

        }

        /// <summary>
        /// Writes one two-cell row, label then value. Callers open a two-column table and set the
        /// body style first; EndRow closes the row, so successive calls stack rows in call order.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Writes the data-source permission table for every group whose name equals groupName. If
        /// two groups share a name, each match gets a table, so a call made for either group writes
        /// both. GenerateGroupProperties calls this only when the current group has data-source
        /// permissions.
        /// </summary>
        private void GenerateDataSourcePermissions(DocumentGenerator generator, string groupName)
        {
            foreach (Group group in Site.Groups)
            {
                if (group.Name != groupName) continue;

                #region Data source permissions

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>Data source permisions</h5>");

                generator.SetStyle(StyleTypes.TableCaption);
                // Seven widths (20 + 5×10 + 20 = 90) match the seven header cells and the seven
                // cells written for each permission row; all three must stay in step.
                generator.StartTable(new WidthDescription[]
                { new WidthDescription(20, true),
                  new WidthDescription(10, true),
                  new WidthDescription(10, true),
                  new WidthDescription(10, true),
                  new WidthDescription(10, true),
                  new WidthDescription(10, true),
                  new WidthDescription(20, true)
                  },
                                   new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Data source name");
                generator.InsertCell();
                generator.Write("View");
                generator.InsertCell();
                generator.Write("Save");
                generator.InsertCell();
                generator.Write("Connect");
                generator.InsertCell();
                generator.Write("Download");
                generator.InsertCell();
                generator.Write("Delete");
                generator.InsertCell();
                generator.Write("Set permissions");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);
                // Cells follow the header order: name, then View, Save, Connect, Download, Delete
                // and SetPermissions.
                foreach (DataSourcePermission dataSourcePermission in group.DataSourcePermissions)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(dataSourcePermission.Name);

                    generator.InsertCell();
                    generator.InsertHyperlink(dataSourcePermission.View);

                    generator.InsertCell();
                    generator.InsertHyperlink(dataSourcePermission.Save);

                    generator.InsertCell();
                    generator.InsertHyperlink(dataSourcePermission.Connect);

                    generator.InsertCell();
                    generator.InsertHyperlink(dataSourcePermission.Download);

                    generator.InsertCell();
                    generator.InsertHyperlink(dataSourcePermission.Delete);

                    generator.InsertCell();
                    generator.InsertHyperlink(dataSourcePermission.SetPermissions);

                    generator.EndRow();
                }
                generator.EndTable();
                #endregion //Data source permissions
            }
        }

        /// <summary>
        /// For each group, in Site.Groups order, writes a Property/Value table and then the
        /// optional sub-sections in the order users, projects, data sources, workbooks. A
        /// sub-section is skipped when its collection on the current group is empty, so a group
        /// with no users gets no Users heading.
        /// </summary>
        private void GenerateGroupProperties(DocumentGenerator generator)
        {
            foreach (Group group in Site.Groups)
            {
                #region Generic group properties

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                // The h4 heading is written with Header style after the table is started and
                // before its first cell; the header-row captions are written after RestoreStyle.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // HtmlEncode keeps the name as text inside the h4 markup: a name such as R&D <EU>
                // is inserted as R&amp;D &lt;EU&gt; instead of being read as a tag.
                generator.InsertHtml("<h4>" + WebUtility.HtmlEncode(group.Name) + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                // Five rows, each a label and one Group value passed directly to AddPropertyRow;
                // they appear in this order for every group.
                AddPropertyRow(generator, "Domain", group.Domain);
                AddPropertyRow(generator, "ID", group.Id);
                AddPropertyRow(generator, "Group name", group.Name);
                AddPropertyRow(generator, "Use capacity", group.UserCapacity);
                AddPropertyRow(generator, "User count", group.UserCount);
                generator.EndTable();
                #endregion //Generic group properties

                #region Users

                // The count is checked on the current group, but GenerateUsers looks groups up
                // again by name.
                if (group.Users.Count > 0)
                {
                    GenerateUsers(generator, group.Name);
                }

                #endregion //Users

                #region Projects

                if (group.ProjectPermissions.Count > 0)
                {
                    GenerateProjectPermissions(generator, group.Name);
                }
                #endregion //Projects

                #region data sources

                if (group.DataSourcePermissions.Count > 0)
                {
                    GenerateDataSourcePermissions(generator, group.Name);
                }

                #endregion //data sources

                #region Workbooks

                if (group.WorkbookPermissions.Count > 0)
                {
                    GenerateWorkbookPermissions(generator, group.Name);
                }
                #endregion //Workbooks
            }
        }

        /// <summary>
        /// Uses the same name-matching scan as the other helpers and writes a four-column
        /// project-permission table for each matching group.
        /// </summary>
        private void GenerateProjectPermissions(DocumentGenerator generator, string groupName)
        {
            foreach (Group group in Site.Groups)
            {
                if (group.Name != groupName) continue;

                #region Projects

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>Project permisions</h5>");

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[]
                { new WidthDescription(20, true),
                  new WidthDescription(20, true),
                  new WidthDescription(20, true),
                  new WidthDescription(20, true) },
                                   new WidthDescription(95, true));

                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Project name");
                generator.InsertCell();
                generator.Write("View");
                generator.InsertCell();
                generator.Write("Save");
                generator.InsertCell();
                generator.Write("Project folder");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);
                // Cells are written in the order name, Read, Write and ProjectLeader, under the
                // four captions written above.
                foreach (ProjectPermission project in group.ProjectPermissions)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(project.Name);

                    generator.InsertCell();
                    generator.InsertHyperlink(project.Read);

                    generator.InsertCell();
                    generator.InsertHyperlink(project.Write);

                    generator.InsertCell();
                    generator.InsertHyperlink(project.ProjectLeader);


                    generator.EndRow();
                }
                generator.EndTable();
                #endregion //Projects
            }
        }

        /// <summary>
        /// Writes a four-column user table for each group whose name equals the argument; the
        /// argument is compared with group.Name, so callers pass a group name.
        /// </summary>
        private void GenerateUsers(DocumentGenerator generator, string userUsername)
        {
            foreach (Group group in Site.Groups)
            {
                if (group.Name != userUsername) continue;

                #region Users

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>Users</h5>");

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[]
                {new WidthDescription(20, true),
                 new WidthDescription(20, true),
                 new WidthDescription(20, true),
                 new WidthDescription(20, true)},
                new WidthDescription(95, true));




                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("User name");
                generator.InsertCell();
                generator.Write("Display name");
                generator.InsertCell();
                generator.Write("Site role");
                generator.InsertCell();
                generator.Write("last login");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);
                // Each user row holds Username, DisplayName, SiteRole and LastLogin, in header
                // order.
                foreach (User gu in group.Users)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(gu.Username);

                    generator.InsertCell();
                    generator.InsertHyperlink(gu.DisplayName);

                    generator.InsertCell();
                    generator.InsertHyperlink(gu.SiteRole);

                    generator.InsertCell();
                    generator.InsertHyperlink(gu.LastLogin);

                    generator.EndRow();
                }
                generator.EndTable();
                #endregion //Users
            }
        }

        /// <summary>
        /// Writes a separate two-column Property/Value table for each workbook permission of the
        /// matching groups, each headed by the HTML-encoded workbook name in an h6. It is called
        /// only from GenerateWorkbookPermissions, after the list of names.
        /// </summary>
        private void GenerateWorkbookPermission(DocumentGenerator generator, string groupName)
        {
            foreach (Group group in Site.Groups)
            {
                if (group.Name != groupName) continue;

                foreach (WorkbookPermission workbookPermission in group.WorkbookPermissions)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h6>" + WebUtility.HtmlEncode(workbookPermission.Name) + "</h6>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    // Fourteen rows, one per permission value, written in this order through
                    // AddPropertyRow.
                    AddPropertyRow(generator, "Read", workbookPermission.Read);
                    AddPropertyRow(generator, "Export image", workbookPermission.ExportImage);
                    AddPropertyRow(generator, "Summary data", workbookPermission.SummaryData);
                    AddPropertyRow(generator, "View comments", workbookPermission.ViewComments);
                    AddPropertyRow(generator, "Add comments", workbookPermission.AddComments);
                    AddPropertyRow(generator, "Filter", workbookPermission.Filter);
                    AddPropertyRow(generator, "Full data", workbookPermission.FullData);
                    AddPropertyRow(generator, "Share customized", workbookPermission.ShareCustomized);
                    AddPropertyRow(generator, "Web edit", workbookPermission.WebEdit);
                    AddPropertyRow(generator, "Write", workbookPermission.Write);
                    AddPropertyRow(generator, "Download", workbookPermission.Download);
                    AddPropertyRow(generator, "Move", workbookPermission.Move);
                    AddPropertyRow(generator, "Delete", workbookPermission.Delete);
                    AddPropertyRow(generator, "Set permissions", workbookPermission.SetPermissions);
                    generator.EndTable();
                }
            }
        }

        /// <summary>
        /// Writes a one-column list of workbook names for each matching group, then calls
        /// GenerateWorkbookPermission for the per-workbook detail tables. That call scans for
        /// groupName again, so two groups sharing a name would each repeat the detail tables of
        /// both.
        /// </summary>
        private void GenerateWorkbookPermissions(DocumentGenerator generator, string groupName)
        {
            foreach (Group group in Site.Groups)
            {
                if (group.Name != groupName) continue;

                #region workbook permissions

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>Workbook permisions</h5>");

                generator.SetStyle(StyleTypes.TableCaption);
                // A single column width for the single Workbook name column.
                generator.StartTable(new WidthDescription[] { new WidthDescription(10, true) }, new WidthDescription(95, true));


                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Workbook name");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);
                foreach (WorkbookPermission workbookPermission in group.WorkbookPermissions)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(workbookPermission.Name);


                    generator.EndRow();
                }
                generator.EndTable();

                // Runs after EndTable, so the detail tables follow the name list instead of being
                // nested inside it.
                GenerateWorkbookPermission(generator, groupName);
                #endregion //workbook permissions
            }
        }
    }
}
