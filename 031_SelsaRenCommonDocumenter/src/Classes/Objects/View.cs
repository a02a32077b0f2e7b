/*
 * Builds the HTML documentation page for one database view. The constructor registers a list of
 * display options under DictKey the first time any view with that key is created, seeding each
 * option from the stored view settings. Documenting loads the "view.htm" template and adds
 * help-index entries. It fills the template's placeholders with owner, property, column, index,
 * statistics, trigger, dependency, DDL and permission markup, then shows or hides the template
 * blocks and writes the page to Path. IsChecked reads the registered options back by DictKey and
 * enum name, so the sections that appear depend on the list stored at construction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using System.Collections;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Represent SQL view object.
    /// </summary>
    public class View : SqlDatabaseObject
    {
        /// <summary>
        /// Gets SQL view indexes.
        /// </summary>
        public SortedList<string, Index> Indexes { get; } = new SortedList<string, Index>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The option list is built only when DictKey is not yet registered, so the first view
        /// created for a key fixes the options that every later view with the same key reads
        /// through IsChecked.
        /// </summary>
        public View(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                // One DbObjectOption is built per ViewOptionTypes value; its Name is the enum
                // name, which is the same string IsChecked later looks up.
                List<DbObjectOption> viewDbOptions = new List<DbObjectOption>();

                DumpViewOptions viewOptionsFromSettings = m_database.CommonOptions.DbOptions.ViewOptions;

                DbObjectOption dbObjectOption;

                foreach (ViewOptionTypes vot in Enum.GetValues(typeof(ViewOptionTypes)))
                {
                    dbObjectOption = new DbObjectOption
                    {
                        Name = vot.ToString(),
                        Checked = true
                    };
  
                    // Each listed case copies the matching flag from the view settings into
                    // Checked, replacing the initial true, and sets the localized Display text.
                    switch (vot)
                    {
                        case ViewOptionTypes.Columns:
                            dbObjectOption.Checked = viewOptionsFromSettings.Columns;
                            dbObjectOption.Display = GuiStrings.ColuMns;
                            break;

                        case ViewOptionTypes.ExplicitIndexes:
                            dbObjectOption.Checked = viewOptionsFromSettings.ExplicitIndexes;
                            dbObjectOption.Display = GuiStrings.ExplicitIndexes;
                            break;

                        case ViewOptionTypes.ExplicitStatistics:
                            dbObjectOption.Checked = viewOptionsFromSettings.ExplicitStatistics;
                            dbObjectOption.Display = GuiStrings.ExplicitStatistics;
                            break;

                        case ViewOptionTypes.ExplicitTriggers:
                            dbObjectOption.Checked = viewOptionsFromSettings.ExplicitTriggers;
                            dbObjectOption.Display = GuiStrings.ExplicitTriggers;
                            break;

                        case ViewOptionTypes.ExtendedProperties:
                            dbObjectOption.Checked = viewOptionsFromSettings.ExtendedProperties;
                            dbObjectOption.Display = GuiStrings.ExtendedProperties;
                            break;

                        case ViewOptionTypes.Indexes:
                            dbObjectOption.Checked = viewOptionsFromSettings.Indexes;
                            dbObjectOption.Display = GuiStrings.IndexesX;
                            break;

                        case ViewOptionTypes.OptionsSection:
                            dbObjectOption.Checked = viewOptionsFromSettings.OptionsSection;
                            dbObjectOption.Display = GuiStrings.OpTionsSection;
                            break;

                        case ViewOptionTypes.Permissions:
                            dbObjectOption.Checked = viewOptionsFromSettings.Permissions;
                            dbObjectOption.Display = GuiStrings.PerMissions;
                            break;

                        case ViewOptionTypes.Properties:
                            dbObjectOption.Checked = viewOptionsFromSettings.Properties;
                            dbObjectOption.Display = GuiStrings.Properties;
                            break;

                        case ViewOptionTypes.Statistics:
                            dbObjectOption.Checked = viewOptionsFromSettings.Statistics;
                            dbObjectOption.Display = GuiStrings.StatisticsA;
                            break;

                        case ViewOptionTypes.Triggers:
                            dbObjectOption.Checked = viewOptionsFromSettings.Triggers;
                            dbObjectOption.Display = GuiStrings.TriggersG;
                            break;

                        // Enum values without a case are set to null and skipped by the check
                        // below, so the stored list holds only the eleven options handled above.
                        default:
                            dbObjectOption = null;
                            break;
                    }

                    if (dbObjectOption != null)
                    {
                        viewDbOptions.Add(dbObjectOption);
                    }
                }
                // Stored once under DictKey and shared by every View whose DictKey matches.
                DbObjectOptionCollection.Add(DictKey, viewDbOptions);
            }
        }

        /// <summary>
        /// Gets or sets is schema bound.
        /// </summary>
        public bool IsSchemaBound { get; set; }

        /// <summary>
        /// Returns the same fixed combination of thirteen flags for every view; a new set is built
        /// on each read.
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                return PermissionObjectSet.SetCheck(true, true, true, true, true, true, false,
                                                    true, true, true, true, false, false);
            }
        }

        /// <summary>
        /// Works on a StringBuilder copy of the template, replacing placeholders in a fixed order.
        /// Rows for columns, indexes, statistics and triggers are collected in separate builders
        /// first. Their lengths decide whether the matching blocks count as empty before the blocks
        /// are selected or disabled at the end. Each column is also added to the glossary, and the
        /// finished page is written to the path captured at the start.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder sb = new StringBuilder(Templates.Instance["view.htm"]);
            StringBuilder strColumns = new StringBuilder();
            string dependencies;
            int iColumn = 0;

            // Later code reads sqlView members without a null check, so Obj must be a SqlView.
            SqlView sqlView = Obj as SqlView;

            string url = this.Url;
            string p = this.Path;

            // The view-level extended property is only fetched when the ExtendedProperties option
            // is checked. The variable is reused for each column's property further down.
            string extProp = this.GetExtPropSqlObject(options.DbOptions.ExtPropName, this.IsChecked(ViewOptionTypes.ExtendedProperties));

            // 'Main' extended properties
            HtmlHelper.PrepareMainExtPropertyString(sb, extProp, files, true);

            // The view gets its own index entry with child entries between AddStartChild and
            // AddLastChild. Each child's anchor is added only when its section is enabled by the
            // same option or performance flag used to hide that section below.
            index.AddElement(this.Name + " view", url);
            index.AddStartChild();
            if (this.IsChecked(ViewOptionTypes.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }
            if (this.IsChecked(ViewOptionTypes.Columns))
            {
                index.AddElement("columns", url + "#columns");
            }
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", url + "#dependencies");
            }
            if (this.IsChecked(ViewOptionTypes.Permissions))
            {
                index.AddElement("permissions", url + "#permissions");
            }
            if (this.IsChecked(ViewOptionTypes.OptionsSection))
            {
                index.AddElement("options", url + "#options");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }
            index.AddLastChild();

            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--NAME-->", this.Name);
            sb.Replace("<!--NAMEHEADER-->", this.GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // The <!--OWNER--> placeholder is replaced twice. The first Replace inserts table rows
            // that themselves contain <!--OWNER--> (and <!--OWNER1--> in the schema case), and the
            // second Replace fills those inner placeholders, so the two calls must stay in this
            // order.
            if (m_database.UseSchema)
            {
                // With UseSchema on, the view is read as a Sql2005View to get its schema, owner
                // and owning principal.
                Sql2005View sql2005View = sqlView as Sql2005View;

                string owners = @"
					<TR>
						<TD>&nbsp;Schema&nbsp;</TD>
						<TD>&nbsp;<!--OWNER-->&nbsp;</TD>
					</TR>
					<TR>
						<TD>&nbsp;Owner&nbsp;</TD>
						<TD>&nbsp;<!--OWNER1-->&nbsp;</TD>
					</TR>";

                sb.Replace("<!--OWNER-->", owners);

                // When no Schema object is attached, the schema name is written as plain text;
                // otherwise a link to the schema is built from the view's Owner.
                if (sql2005View.Schema == null)
                {
                    sb.Replace("<!--OWNER-->", sql2005View.SchemaName);
                }
                else
                {
                    string ownerSchema = HtmlHelper.MakeObjectHrefByName(sql2005View.Owner, ObjectType.Schema, this.m_database.Objects, this.m_database.ObjectCollections[ObjectType.Schema],
                        SqlDatabaseObject.ObjectName(sql2005View.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));

                    sb.Replace("<!--OWNER-->", ownerSchema);
                }

                // The owner shown is the owning principal's name if present, else the schema's
                // owner, else an empty string, which is still passed on to build the user link.
                string ownerName = String.Empty;

                if (sql2005View.OwningPrincipal != null)
                {
                    ownerName = sql2005View.OwningPrincipal.Name;
                }
                else if (sql2005View.Schema != null)
                {
                    ownerName = sql2005View.Schema.Owner;
                }

                string ownerSchema1 = HtmlHelper.MakeObjectHrefByName(ownerName, ObjectType.User, this.m_database.Objects, this.m_database.ObjectCollections[ObjectType.User],
                    SqlDatabaseObject.ObjectName(ownerName, options.DbOptions.OptionalItems.ShowDefaultOwner));

                sb.Replace("<!--OWNER1-->", ownerSchema1);
            }
            else
            {
                // Without schemas only a single Owner row is inserted, and its placeholder is
                // filled with a link to the owning user.
                string own = @"
					<TR>
						<TD>&nbsp;Owner&nbsp;</TD>
						<TD>&nbsp;<!--OWNER-->&nbsp;</TD>
					</TR>";

                sb.Replace("<!--OWNER-->", own);

                string owner = HtmlHelper.MakeObjectHrefByName(sqlView.Owner, ObjectType.User, this.m_database.Objects, this.m_database.ObjectCollections[ObjectType.User],
                    SqlDatabaseObject.ObjectName(sqlView.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));

                sb.Replace("<!--OWNER-->", owner);
            }

            // Formatted with the application's date format setting.
            sb.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(sqlView.CreateDate));

            // Schema-binding, encryption and ANSI_NULLS are filled only above SQL Server 2000
            // compatibility; at or below it this method leaves those placeholders as they are.
            if (m_database.ServerCompatibilityLevel > SqlVersion.Sql80)
            {
                sb.Replace("<!--IS_SCHEMA_BOUND-->", HtmlHelper.MakeBoolImageRowLeft(this.IsSchemaBound));

                // A view without a Body is reported as not encrypted.
                if (sqlView.Body != null)
                {
                    sb.Replace("<!--IS_ENCRYPTED-->", HtmlHelper.MakeBoolImageRowLeft(sqlView.Body.IsEncrypted));
                }
                else
                {
                    sb.Replace("<!--IS_ENCRYPTED-->", HtmlHelper.MakeBoolImageRowLeft(false));
                }

                sb.Replace("<!--ANSI_NULLS-->", sqlView.IsAnsiNullsOn ? "ON" : "OFF");
            }

            // The object id uses the current culture, while column lengths and counts below use
            // the invariant culture.
            sb.Replace("<!--ID-->", sqlView.Id.ToString(System.Globalization.CultureInfo.CurrentCulture));
            sb.Replace("<!--QUOTED_IDENTIFIER-->", sqlView.IsQuotedIdentifierOn ? "ON" : "OFF");

            // Columns
            if (sqlView.Columns == null)
            {
                // When columns could not be read, one message row spanning five cells is written
                // and iColumn stays 0, so TOTAL_COLUMNS shows 0.
                strColumns.Append("<TR>\n");
                strColumns.Append("        <TD colspan=5>View columns were not extracted. Probably this view referencing non-existing table column.</TD>");
                strColumns.Append("</TR>\n");
            }
            else
            {
                // Each column yields one row of four cells: name, extended property, data type and
                // maximum length.
                foreach (SqlColumn column in sqlView.Columns)
                {
                    strColumns.Append("<TR>\n");
                    strColumns.Append(HtmlHelper.TableCell(column.Name));

                    extProp = this.GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "column", column.Name);

                    strColumns.Append(HtmlHelper.TableCell(extProp));

                    // A user type id that differs from the native type id marks a user-defined
                    // type, whose name is shown instead of the native type name.
                    string dataTypeName = column.UserTypeId != column.NativeTypeId ? column.UserTypeName : column.NativeTypeName;

                    strColumns.Append(HtmlHelper.TableCell(m_database.DataTypeString(column.UserTypeId, dataTypeName)));

                    // The last argument is true only for compatibility levels at or below SQL
                    // Server 2000 that are not Azure.
                    uint maxLenght = Utilities.GetMaxLength(column.NativeTypeName, column.Length, this.m_database, true,
                                                            m_database.ServerCompatibilityLevel <= SqlVersion.Sql80 &&
                                                            m_database.ServerCompatibilityLevel != SqlVersion.SqlAzure);

                    strColumns.Append(HtmlHelper.TableCell(maxLenght.ToString(System.Globalization.CultureInfo.InvariantCulture)));

                    strColumns.Append("</TR>\n");

                    iColumn++;

                    // The glossary call is bracketed by Leave and Enter on the shared
                    // HtmlFilesRelations instance, so the two calls must stay paired around it.
                    HtmlFilesRelations.Instance.Leave();

                    // Recomputes the same type string shown in the column row, for the glossary
                    // entry.
                    string typeName = m_database.DataTypeString(column.UserTypeId, ((column.UserTypeId != column.NativeTypeId) ? column.UserTypeName : column.NativeTypeName));

                    // The url is prefixed with "../" for the glossary entry, and the entry carries
                    // this column's extended property text.
                    glossary.AddItem(column.Name, Name, Owner, Database, Server, "../" + url,
                                     typeName, maxLenght.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                     ObjectType.View, GlossaryObjectType.Column, extProp);

                    HtmlFilesRelations.Instance.Enter();
                }
            }
            // iColumn counts only rows written in the loop above.
            sb.Replace("<!--COLUMNS-->", strColumns.ToString());
            sb.Replace("<!--TOTAL_COLUMNS-->", iColumn.ToString(System.Globalization.CultureInfo.InvariantCulture));

            StringBuilder strStatisticsExists = new StringBuilder();
            StringBuilder strIdxsExists = new StringBuilder();
            StringBuilder strTrigsExists = new StringBuilder();

            // Indexes, statistics and triggers are gathered only above SQL Server 2000
            // compatibility. Otherwise their builders stay empty and the blocks below are treated
            // as empty.
            if (m_database.ServerCompatibilityLevel > SqlVersion.Sql80)
            {
                // Indexes
                foreach (SqlIndex idx in sqlView.Indexes)
                {
                    // On a live database the index size is refreshed from the server before
                    // viewIndex.Length is written to the row.
                    Index viewIndex = new Index(idx, this);

                    if (this.IsLiveDatabase)
                    {
                        viewIndex.UpdateIndexSize(m_database.DatabaseObject);
                    }

                    // The extended property is looked up under "Constraint" first, then under
                    // "Index" if that returns an empty string.
                    string extPropIdx = viewIndex.Parent.GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "Constraint", viewIndex.IndexedConstraint.Name);

                    if (extPropIdx.Length == 0)
                    {
                        extPropIdx = viewIndex.Parent.GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "Index", viewIndex.IndexedConstraint.Name);
                    }

                    // The index's object path is set before its link is built on the next lines.
                    HtmlHelper.MakeObjectPath(idx, true, files);

                    strIdxsExists.Append("<TR>\n");
                    strIdxsExists.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(idx, SqlDatabaseObject.ObjectName(idx.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), this.m_database, files)));
                    strIdxsExists.Append(HtmlHelper.TableCell(extPropIdx));
                    // Brackets are stripped from the column list, so "[A], [B]" becomes "A, B".
                    strIdxsExists.Append(HtmlHelper.TableCell(idx.ColList.Replace("[", String.Empty).Replace("]", String.Empty)));
                    // The fourth index cell is always written as false.
                    strIdxsExists.Append(HtmlHelper.MakeBoolImageRow(false) + "\n");
                    strIdxsExists.Append(HtmlHelper.MakeBoolImageRow(idx.IsUnique) + "\n");
                    strIdxsExists.Append(HtmlHelper.TableCell(viewIndex.Length.ToString(System.Globalization.CultureInfo.CurrentCulture)));
                    strIdxsExists.Append(HtmlHelper.TableCell(idx.FillFactor.ToString()));
                    strIdxsExists.Append("</TR>\n");
                }

                // Statistics
                foreach (SqlStatistics statistics in sqlView.Statistics)
                {
                    // Each statistics object becomes one row holding only a link to its own page.
                    HtmlHelper.MakeObjectPath(statistics, true, files);
                    string str = HtmlHelper.MakeObjectHref(statistics, SqlDatabaseObject.ObjectName(statistics.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), this.m_database, files);

                    strStatisticsExists.Append(HtmlHelper.MakeRow(str));
                }

                // Triggers
                foreach (object itrigger in sqlView.Triggers)
                {
                    // Entries of Triggers that are not SqlTrigger are skipped.
                    SqlTrigger trigger = itrigger as SqlTrigger;

                    if (trigger != null)
                    {
                        // owner is the display text for the link. The initial link value is
                        // replaced in both branches by a schema link or a user link, depending on
                        // UseSchema.
                        string owner = SqlDatabaseObject.ObjectName(trigger.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner);
                        string link = trigger.Owner;

                        if (m_database.UseSchema)
                        {
                            link = HtmlHelper.MakeObjectHrefByName(trigger.Owner, ObjectType.Schema, m_database.Objects, m_database.ObjectCollections[ObjectType.Schema],
                                                                       owner);
                        }
                        else
                        {
                            link = HtmlHelper.MakeObjectHrefByName(trigger.Owner, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User],
                                                                       owner);
                        }
  
                        // Each trigger row holds the trigger link, owner link, extended property,
                        // instead-of flag, the trigger image and a link back to this view.
                        strTrigsExists.Append("<TR>\n");
                        strTrigsExists.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByScriptingObject(trigger, m_database, !options.DbOptions.OptionalItems.ShowDefaultOwner, String.Empty)));
                        strTrigsExists.Append(HtmlHelper.TableCell(link));
                        strTrigsExists.Append(HtmlHelper.TableCell(GetExtPropSqlSubObject(m_database, trigger, options.DbOptions.ExtPropName, "trigger", trigger.Name)));
                        strTrigsExists.Append(HtmlHelper.MakeBoolImageRow(trigger.IsInsteadOfTrigger) + "\n");
                        strTrigsExists.Append(HtmlHelper.GetTriggerImageString(trigger) + "\n");
                        strTrigsExists.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByScriptingObject(sqlView, m_database, !options.DbOptions.OptionalItems.ShowDefaultOwner, String.Empty)));
                        strTrigsExists.Append("</TR>\n");
                    }
                }
            }

            // Each block is selected by whether its rows are empty before the row text is
            // inserted. For example, with no indexes the INDEXES block gets true here and the
            // placeholder becomes an empty string.
            HtmlHelper.SelectBlock(sb, "INDEXES", strIdxsExists.Length == 0);
            HtmlHelper.SelectBlock(sb, "STATISTICS", strStatisticsExists.Length == 0);
            HtmlHelper.SelectBlock(sb, "TRIGGERS", strTrigsExists.Length == 0);

            sb.Replace("<!--INDEXES-->", strIdxsExists.ToString());
            sb.Replace("<!--STATISTICS-->", strStatisticsExists.ToString());
            sb.Replace("<!--TRIGGERS-->", strTrigsExists.ToString());

            //Dependencies
            dependencies = this.GetDependencies(files);
            sb.Replace("<!--DEPENDENCIES-->", dependencies);

            // Fills the template's extended-property placeholders after the column and index text
            // is in place.
            this.ReplaceExtTemplate(sb, options, files);

            // DDL
            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(this.GetObjectDdl(options))));

            // Permission text is produced according to the Permissions option, and the PERMISSIONS
            // block is selected by whether that text is empty.
            string permissions = this.GetFullObjectPermissions(this.IsChecked(ViewOptionTypes.Permissions), files, options);

            HtmlHelper.SelectBlock(sb, "PERMISSIONS", string.IsNullOrEmpty(permissions));
            sb.Replace("<!--PERMISSIONS-->", permissions);

            // Fills the remaining extended parameter placeholders before blocks are disabled.
            HtmlHelper.ReplaceExtParametersTemplate(sb);

            // Sections are hidden when their option is unchecked. Indexes, triggers and statistics
            // are also hidden when empty unless ShowEmptySections is on. For example, a checked
            // Indexes option with no indexes and ShowEmptySections off hides the block.
            HtmlHelper.DisableBlock(sb, "PROPERTIES", !this.IsChecked(ViewOptionTypes.Properties));
            HtmlHelper.DisableBlock(sb, "INDEXES", !this.IsChecked(ViewOptionTypes.Indexes) || (!options.ShowEmptySections && (strIdxsExists.Length == 0)));
            HtmlHelper.DisableBlock(sb, "TRIGGERS", !this.IsChecked(ViewOptionTypes.Triggers) || (!options.ShowEmptySections && (strTrigsExists.Length == 0)));
            HtmlHelper.DisableBlock(sb, "STATISTICS", !this.IsChecked(ViewOptionTypes.Statistics) || (!options.ShowEmptySections && (strStatisticsExists.Length == 0)));
            HtmlHelper.DisableBlock(sb, "COLUMNS", !this.IsChecked(ViewOptionTypes.Columns));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !IsChecked(ViewOptionTypes.Permissions));
            HtmlHelper.DisableBlock(sb, "OPTIONS", !IsChecked(ViewOptionTypes.OptionsSection));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !this.IsChecked(ViewOptionTypes.ExtendedProperties));
            // The custom tags block is always disabled for views.
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);
            
            // Header and footer content carries server, database, type name, owner and view name.
            // The page is written to the Path captured at the start of the method.
            TopBottomContent tbContent = new TopBottomContent(Server, Database,
                                                                    SqlObjectUtil.GetObjectTypeString(ObjectType.View),
                                                                    Owner, Name);
            files.WriteResultFile(p, sb.ToString(), tbContent);
        }

        /// <summary>
        /// Looks up the option named after the enum value in the list registered under DictKey by
        /// the constructor.
        /// </summary>
        private bool IsChecked(ViewOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
