/*
 * Builds the documentation page for one database schema. The constructor registers an option list
 * once per DictKey, seeded from the schema dump options. IsChecked reads that list back to decide
 * which page sections and index entries appear. Documenting fills the Schema.htm template: it adds
 * index entries, replaces placeholders for name, owner, id, objects, dependencies, DDL and
 * permissions, then disables blocks whose options are off and writes the result file. The objects
 * table comes from scanning every scripting object in the database for a matching schema id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;
using ScriptingSqlObject = SelsaRen.Common.Scripting.SqlObject;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class Schema : SqlDatabaseObject
    {
        public Schema(BaseDocDatabase database, ScriptingSqlObject obj)
            : base(database, obj)
        {
            // The list is built only for the first instance with a given DictKey. Later instances
            // with the same key reuse it, so constructing another schema does not reset its
            // Checked flags.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> list = new List<DbObjectOption>();

                DumpSchemaOptions dumpOptions = m_database.CommonOptions.DbOptions.SchemaOptions;
                // Enum.GetValues yields values in ascending numeric order, so the list follows the
                // enum order; any value without a case below is dropped.
                foreach (SchemaOptionTypes type in Enum.GetValues(typeof(SchemaOptionTypes)))
                {
                    // Checked starts true, but every named case overwrites it from the dump
                    // options.
                    DbObjectOption option = new DbObjectOption()
                    {
                        Name = type.ToString(),
                        Checked = true
                    };
                    switch (type)
                    {
                        case SchemaOptionTypes.ExtendedProperties:
                            option.Checked = dumpOptions.ExtendedProperties;
                            option.Display = GuiStrings.ExtendedProperties;
                            break;
                        case SchemaOptionTypes.Permissions:
                            option.Checked = dumpOptions.Permissions;
                            option.Display = GuiStrings.PerMissions;
                            break;
                        case SchemaOptionTypes.Properties:
                            option.Checked = dumpOptions.Properties;
                            option.Display = GuiStrings.Properties;
                            break;
                        case SchemaOptionTypes.Objects:
                            option.Checked = dumpOptions.Objects;
                            option.Display = GuiStrings.ObjectsJ;
                            break;
                        default:
                            // Nulling the option is what keeps an unhandled enum value out of the
                            // list, through the check that follows.
                            option = null;
                            break;
                    }
                    if (option != null)
                    {
                        list.Add(option);
                    }
                }
                DbObjectOptionCollection.Add(DictKey, list);
            }
        }

        public override bool IsSystem => false;

        public override PermissionObjectSet PermissionSet
        {
            get
            {
                return PermissionObjectSet.SetCheck(true, true, true, true, true, true, true, true, true, true, false, false, false);
            }
        }

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            // Obj is expected to be a Sql2005Schema; its OwningPrincipal and Id drive the owner
            // link and the object scan below.
            var schema = Obj as Sql2005Schema;

            var s = new StringBuilder(Templates.Instance["Schema.htm"]);

            var url = Url;

            var path = Path;

            var extProp = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(SchemaOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(s, extProp, files, true);

            // One parent entry gets a child per enabled section, each pointing at an anchor on the
            // same page, such as url + "#permissions". AddStartChild and AddLastChild must bracket
            // the children.
            index.AddElement(Name + " schema", url);
            index.AddStartChild();
            if (IsChecked(SchemaOptionTypes.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }
            if (IsChecked(SchemaOptionTypes.Permissions))
            {
                index.AddElement("permissions", url + "#permissions");
            }
            if (IsChecked(SchemaOptionTypes.Objects))
            {
                index.AddElement("objects", url + "#objects");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }
            index.AddLastChild();

            s.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            s.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            s.Replace("<!--NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));

            s.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // With no owning principal, the OWNER placeholder stays as an HTML comment and shows
            // nothing.
            if (schema.OwningPrincipal !=null)
            {
                s.Replace("<!--OWNER-->",
                    HtmlHelper.MakeObjectHrefByScriptingObject(schema.OwningPrincipal, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));
            }

            s.Replace("<!--ID-->", schema.Id.ToString(CultureInfo.CurrentCulture));

            ReplaceExtTemplate(s, options, files);

            //objects
            var tables = string.Empty;
            var total = 0;
            // Every scripting object in the database is scanned. An object belongs here when it is
            // schema-scoped and its schema Id equals this schema's Id. Objects that are not
            // schema-scoped give null through the as-cast and the null-conditional chain, so the
            // comparison fails.
            foreach (ISqlObject o in m_database.DbScripting.Objects)
            {
                var ddo = o as ISql2005SchemaScopedObject;

                if (ddo?.Schema?.Id == schema.Id)
                {
                    // Equivalent to "not a system object, or system objects are included".
                    // Example: two user tables and one system view in this schema, with
                    // IncludeSystemObjects off, give total 2.
                    if (!o.IsSystemObject ||
                        (o.IsSystemObject && options.DbOptions.PerformanceIntensive.IncludeSystemObjects))
                    {
                        tables += HtmlHelper.MakeRow(HtmlHelper.MakeObjectHrefByScriptingObject(o, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner),
                                                SqlObjectUtil.GetObjectTypeString(SqlObjectUtil.GetObjectTypeByScriptingClass(o.ObjectClass)));
                        total++;
                    }
                }
            }
            s.Replace("<!--OBJECTS-->", tables);
            s.Replace("<!--TOTAL_ROWS-->", total.ToString(CultureInfo.CurrentCulture));
            HtmlHelper.SelectBlock(s, "OBJECTS", total == 0);

            //dependencies
            string dependTables = GetDependencies(files);
            s.Replace("<!--DEPENDENCIES-->", dependTables);

            //DDL
            s.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            //permissions
            var permissions = GetFullObjectPermissions(IsChecked(SchemaOptionTypes.Permissions), files, options);
            s.Replace("<!--PERMISSIONS-->", permissions);

            HtmlHelper.ReplaceExtParametersTemplate(s);

            // Section visibility follows the options read through IsChecked; the CUSTOM_TAGS block
            // is always disabled.
            HtmlHelper.DisableBlock(s, "PROPERTIES", !IsChecked(SchemaOptionTypes.Properties));
            HtmlHelper.DisableBlock(s, "PERMISSIONS", !IsChecked(SchemaOptionTypes.Permissions));
            HtmlHelper.DisableBlock(s, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            // Extended properties need both the global ExtProperties switch and this schema's own
            // option.
            HtmlHelper.DisableBlock(s, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(SchemaOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(s, "CUSTOM_TAGS", true);
            // Parsed as !Objects || (!ShowEmptySections && total == 0). The block is hidden when
            // its option is off, or when it is empty and empty sections are not shown.
            HtmlHelper.DisableBlock(s, "OBJECTS", !IsChecked(SchemaOptionTypes.Objects) ||
                !options.ShowEmptySections && total == 0);

            files.WriteResultFile(path, s.ToString(),
                                  new TopBottomContent(Server, m_database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }

        /// <summary>
        /// Looks the option up by its enum name, which matches the Name each option received in the
        /// constructor.
        /// </summary>
        private bool IsChecked(SchemaOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
