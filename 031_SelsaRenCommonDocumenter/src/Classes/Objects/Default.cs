/*
 * Models one database default object and renders its HTML documentation page. The constructor
 * builds a per-type list of display options (columns, extended properties, properties) from the
 * default-option settings, but only when none is stored under DictKey yet. IsChecked later reads
 * that list to decide which sections appear. Columns holds the bound columns that
 * DefaultCollection.ReloadMetadata fills. Documenting reads them, fills the "default.htm" template
 * placeholders, adds index entries and writes the page through DocFiles, so metadata must be
 * loaded before it runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class Default : SqlDatabaseObject
    {
        /// <summary>
        /// Backing list behind Columns; each entry carries a column name, its parent object's name
        /// and owner, the type name and the length.
        /// </summary>
        private readonly List<BoundColumn> m_columns = new List<BoundColumn>();

        public Default(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            // The option list lives in a shared DbObjectOptionCollection keyed by DictKey, so only
            // the first Default built for that key creates it; later instances reuse it and do not
            // reread DefaultOptions.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> alObjectCollectionOptions = new List<DbObjectOption>();
                DumpDefaultOptions options = m_database.CommonOptions.DbOptions.DefaultOptions;

                // Walks every DefaultOptionTypes value; the three handled values get a Checked
                // flag from the settings and a display label, while any other value is nulled in
                // the default branch and never added to the list.
                foreach (DefaultOptionTypes type in Enum.GetValues(typeof(DefaultOptionTypes)))
                {
                    // The initial Checked = true is overwritten in each of the three branches that
                    // keep the option.
                    DbObjectOption objectOption = new DbObjectOption { Name = type.ToString(), Checked = true };
                    switch (type)
                    {
                        case DefaultOptionTypes.Columns:
                            objectOption.Checked = options.Columns;
                            objectOption.Display = GuiStrings.ColuMns;
                            break;
                        case DefaultOptionTypes.ExtendedProperties:
                            objectOption.Checked = options.ExtendedProperties;
                            objectOption.Display = GuiStrings.ExtendedProperties;
                            break;
                        case DefaultOptionTypes.Properties:
                            objectOption.Checked = options.Properties;
                            objectOption.Display = GuiStrings.Properties;
                            break;
                        default:
                            objectOption = null;
                            break;
                    }
                    if (objectOption != null)
                        alObjectCollectionOptions.Add(objectOption);
                }
                DbObjectOptionCollection.Add(DictKey, alObjectCollectionOptions);
            }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so ReloadMetadata clears and adds to it
        /// directly.
        /// </summary>
        public ICollection<BoundColumn> Columns => m_columns;

        /// <summary>
        /// Defaults report no permission object set.
        /// </summary>
        public override PermissionObjectSet PermissionSet => null;

        /// <summary>
        /// Fills the page template step by step; StringBuilder.Replace swaps every occurrence of a
        /// placeholder, so each marker is filled everywhere it appears.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder tmp;
            String url, path, extPropSql;
            StringBuilder cols = new StringBuilder();
            int cnt = 0;

            tmp = new StringBuilder(Templates.Instance["default.htm"]);

            url = Url;
            path = Path;

            // The second argument passes whether the extended-properties option is checked for
            // defaults.
            extPropSql = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(DefaultOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(tmp, extPropSql, files, true);

            // One index entry named after the default, with child entries for the properties, ddl
            // and dependencies anchors, each added only when its option is on and nested between
            // AddStartChild and AddLastChild.
            index.AddElement(Name + " default", url);
            index.AddStartChild();
            if (IsChecked(DefaultOptionTypes.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", url + "#dependencies");
            }
            index.AddLastChild();

            tmp.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            tmp.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            tmp.Replace("<!--DEFAULT_NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            tmp.Replace("<!--DEFAULT_NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // With schemas, the OWNER marker is first replaced by two table rows that themselves
            // contain <!--OWNER--> and <!--OWNER1-->; the following Replace calls then fill those,
            // so this order of steps is required.
            if (m_database.UseSchema)
            {
                string ownerRow = "\n\t<TR>\n\t\t<TD>&nbsp;Schema&nbsp;</TD>\n\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\n\t</TR>" +
                                  "\n\t<TR>\n\t\t<TD>&nbsp;Owner&nbsp;</TD>\n\t\t<TD>&nbsp;<!--OWNER1-->&nbsp;</TD>\n\t</TR>";
                tmp.Replace("<!--OWNER-->", ownerRow);
                // In schema mode SqlObject is used as a Sql2005Default to reach its schema and
                // owning principal.
                Sql2005Default sqlObj = SqlObject as Sql2005Default;
                // When the schema object is not resolved the cell shows the bare schema name;
                // otherwise it shows a link built from Owner.
                string ownerUrl = sqlObj.Schema == null ? sqlObj.SchemaName : HtmlHelper.MakeObjectHrefByName(sqlObj.Owner, ObjectType.Schema, m_database.Objects, m_database.ObjectCollections[ObjectType.Schema], ObjectName(sqlObj.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                tmp.Replace("<!--OWNER-->", ownerUrl);

                // The owner user comes from the owning principal first, then from the schema's
                // owner, and stays an empty string if neither exists.
                string objectName = string.Empty;
                if (sqlObj.OwningPrincipal != null)
                {
                    objectName = sqlObj.OwningPrincipal.Name;
                }
                else if (sqlObj.Schema != null)
                {
                    objectName = sqlObj.Schema.Owner;
                }

                string ownerUrl1 = HtmlHelper.MakeObjectHrefByName(objectName, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], ObjectName(objectName, options.DbOptions.OptionalItems.ShowDefaultOwner));
                tmp.Replace("<!--OWNER1-->", ownerUrl1);
            }
            else
            {
                // Without schemas a single row holding its own OWNERNAME and OWNER markers is
                // inserted first, then both markers are filled, with a link to the owning user.
                string ownerRow = "\r\n" +
                                  "\t\t\t\t\t\t<TR>\r\n" +
                                  "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNERNAME-->&nbsp;</TD>\r\n" +
                                  "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\r\n" +
                                  "\t\t\t\t\t\t</TR>";
                tmp.Replace("<!--OWNER-->", ownerRow);
                tmp.Replace("<!--OWNERNAME-->", "Owner");
                string ownerUrl = HtmlHelper.MakeObjectHrefByName(SqlObject.Owner, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], ObjectName(SqlObject.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                tmp.Replace("<!--OWNER-->", ownerUrl);
            }

            tmp.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(SqlObject.CreateDate));

            // db.GetDefinition for rule returns SQL with GO RAISERROR inside. 
            // Azure DB throws "RAISERROR is not supported in SQL Azure"
            m_database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = true;
            m_database.DbScripting.FormatProvider.Options.IgnoreComments = true;
            m_database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = true;
            // The default's expression body is turned into script text, then trimmed and
            // colour-coded without new lines for the DEFAULT_VALUE slot.
            string rule = Utilities.GetBodyAsScript((SqlObject as SqlDefault).Body.Body, false);

            // Restore SQL Parser settings
            m_database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = false;
            m_database.DbScripting.FormatProvider.Options.IgnoreComments = false;
            m_database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = false;
            tmp.Replace("<!--DEFAULT_VALUE-->", ColorSql.Instance.ColorCodeTsqlWithoutNewLines(rule.Trim()));

            tmp.Replace("<!--ID-->", SqlObject.Id.ToString());
            // Builds one table row per bound column: name, parent link, column description, data
            // type and length; cnt counts the rows for TOTAL_COLUMNS.
            if (IsChecked(DefaultOptionTypes.Columns))
            {
                foreach (BoundColumn column in m_columns)
                {
                    cols.Append("<TR>\n");
                    cols.Append(HtmlHelper.TableCell(column.Name));
                    String parentObjectUrl = "&nbsp;";
                    // The parent is looked up by name and owner; if it is not found the cell shows
                    // the plain qualified name and the description cell shows a non-breaking
                    // space.
                    SqlDatabaseObject parentDbObject = m_database.GetObject(column.ParentName, column.ParentOwner);
                    if (parentDbObject != null)
                        parentObjectUrl = HtmlHelper.MakeObjectHref(parentDbObject, options.DbOptions.OptionalItems.ShowDefaultOwner);
                    else
                        parentObjectUrl = SqlObjectUtil.ObjectName(options.DbOptions.OptionalItems.ShowDefaultOwner, column.ParentOwner, column.ParentName);
                    cols.Append(HtmlHelper.TableCell(parentObjectUrl));
                    cols.Append(HtmlHelper.TableCell(parentDbObject == null ? "&nbsp;" : parentDbObject.GetColumnDescription(column.Name)));
                    cols.Append(HtmlHelper.TableCell(m_database.DataTypeString(column.Type)));
                    cols.Append(HtmlHelper.TableCell(column.Length.ToString()));
                    cols.Append("</TR>\n");
                    cnt++;
                }
                // SelectBlock is told whether no rows were built; a default bound to no column
                // gives an empty cols and TOTAL_COLUMNS of 0.
                HtmlHelper.SelectBlock(tmp, "COLUMNS", cols.Length == 0);
                tmp.Replace("<!--COLUMNS-->", cols.ToString());
                tmp.Replace("<!--TOTAL_COLUMNS-->", cnt.ToString());
            }
            string deps = GetDependencies(files);
            tmp.Replace("<!--DEPENDENCIES-->", deps);
            ReplaceExtTemplate(tmp, options, files);
            tmp.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));
            HtmlHelper.ReplaceExtParametersTemplate(tmp);
            // Sections are disabled last, after all markers are filled. Extended properties need
            // both the global ExtProperties option and the per-type flag. Columns are hidden when
            // unchecked, or when cnt is 0 and ShowEmptySections is off. CUSTOM_TAGS is always
            // disabled.
            HtmlHelper.DisableBlock(tmp, "PROPERTIES", !IsChecked(DefaultOptionTypes.Properties));
            HtmlHelper.DisableBlock(tmp, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(tmp, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(DefaultOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(tmp, "COLUMNS", !IsChecked(DefaultOptionTypes.Columns) || (cnt == 0 && !options.ShowEmptySections));
            HtmlHelper.DisableBlock(tmp, "CUSTOM_TAGS", true);
            // Writes the finished page to Path, with header and footer content naming server,
            // database, object type, owner and name.
            files.WriteResultFile(path, tmp.ToString(), new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), Owner, Name));
        }
        /// <summary>
        /// Reads the option's flag by its enum name from the shared option list registered in the
        /// constructor.
        /// </summary>
        private bool IsChecked(DefaultOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
