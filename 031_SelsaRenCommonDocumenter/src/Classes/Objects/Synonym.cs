/*
 * Builds the HTML documentation page for one database synonym and adds its entries to the compiled
 * help index. Like SymmetricKey, the constructor registers the synonym's section options under
 * DictKey once, seeded from the database's synonym dump options. Documenting consults those
 * options through IsChecked to choose index anchors and hide template sections. It fills
 * synonym.htm with a schema link, a resolved owner link, the creation date, the base object name
 * and the ID, plus dependencies, extended template content, colorized DDL and permissions. It then
 * writes the page to Path, with the object's Owner in the header context.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Logging;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
    using SynOptions = SynonymOptionTypes;
    using Sql2005Synonym = SelsaRen.Common.Scripting.Sql2005Synonym;

    /// <summary>
    /// A synonym whose details are read from its scripting object as the 2005 synonym type.
    /// </summary>
    public class Synonym : SqlDatabaseObject
    {
        public Synonym(DbSnapshots.BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
            : base(database, obj)
        {
            // The option list is built only when DictKey has no entry yet; otherwise the stored
            // list is kept and the dump options are not read again.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> options = new List<DbObjectOption>();
                var dumpOptions = m_database.CommonOptions.DbOptions.SynonymOptions;
                // Only ExtendedProperties, Permissions and Properties are kept. Any other enum
                // value is nulled in the default branch and skipped, and the kept names match the
                // strings IsChecked uses.
                foreach (SynOptions option in Enum.GetValues(typeof(SynOptions)))
                {
                    DbObjectOption opt = new DbObjectOption { Name = option.ToString(), Checked = true };
                    switch (option)
                    {
                        case SynOptions.ExtendedProperties:
                            opt.Checked = dumpOptions.ExtendedProperties;
                            opt.Display = GuiStrings.ExtendedProperties;
                            break;
                        case SynOptions.Permissions:
                            opt.Checked = dumpOptions.Permissions;
                            opt.Display = GuiStrings.PerMissions;
                            break;
                        case SynOptions.Properties:
                            opt.Checked = dumpOptions.Properties;
                            opt.Display = GuiStrings.Properties;
                            break;
                        default:
                            opt = null;
                            break;
                    }
                    if (opt != null)
                    {
                        options.Add(opt);
                    }
                }
                DbObjectOptionCollection.Add(DictKey, options);
            }
        }

        /// <summary>
        /// Returns type permission set
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                // A fixed set of thirteen flags for synonyms, different from the symmetric key
                // combination.
                var set = PermissionObjectSet.SetCheck(
                    false, true, true, true, true, true,
                    true, false, true, true, false, false, false);
                return set;
            }
        }

        /// <summary>
        /// Documenting current object
        /// </summary>
        /// <param name="options">documenting options</param>
        /// <param name="files">files utility</param>
        /// <param name="index">chm index</param>
        /// <param name="glossary">backlinks</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder sb;
            string href, url, result, extName, dependencies;

            // The as cast leaves sql05syn null when Obj is another type, and the schema, owner and
            // property reads below use it directly.
            Sql2005Synonym sql05syn = Obj as Sql2005Synonym;

            sb = new StringBuilder(Templates.Instance["synonym.htm"]);

            //Prepare synonym
            url = Url;
            // Path uses '\\' and is where the file is written; Url uses '/' and is used for the
            // index entries. Both end in ".htm".
            href = Path;

            // <Extended properties>
            extName = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(SynOptions.ExtendedProperties));
            // The extended-properties text is inserted here. Its block is hidden later unless both
            // the global ExtProperties switch and this synonym's option are on.
            HtmlHelper.PrepareMainExtPropertyString(sb, extName, files, true);
            // </Extended properties>

            index.AddElement(Name + " synonym", url);
            // Child entries between AddStartChild and AddLastChild nest under the synonym's entry.
            // Their conditions match the later DisableBlock calls, except dependencies, which
            // follows its performance flag.
            index.AddStartChild();
            if (IsChecked(SynOptions.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", url + "#dependencies");
            }
            if (IsChecked(SynOptions.Permissions))
            {
                index.AddElement("permissions", url + "#permissions");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }
            index.AddLastChild();

            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // NAME gets the plain Name here, while the header still goes through
            // GetObjectNameForHeader with the default-owner option.
            sb.Replace("<!--NAME-->", Name);
            sb.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // The schema placeholder becomes a link built from the schema's scripting object.
            sb.Replace("<!--SCHEMA-->", HtmlHelper.MakeObjectHrefByScriptingObject(
                (SelsaRen.Common.Scripting.ISqlObject)sql05syn.Schema, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));

            // The owner is the owning principal's name when one is set, otherwise the schema's
            // owner, otherwise an empty string. For example, with no principal and a schema owned
            // by dbo, owner becomes "dbo".
            string owner = string.Empty;
            if (sql05syn.OwningPrincipal != null)
            {
                owner = ((SelsaRen.Common.Scripting.ISqlObject)sql05syn.OwningPrincipal).Name;
            }
            else if (sql05syn.Schema != null)
            {
                owner = ((SelsaRen.Common.Scripting.ISqlObject)sql05syn.Schema).Owner;
            }

            // The owner link is resolved by name among the database's User objects.
            string hrefOwner = HtmlHelper.MakeObjectHrefByName(owner, ObjectType.User, m_database.Objects,
                                                               m_database.ObjectCollections[ObjectType.User],
                                                               string.Empty);
            sb.Replace("<!--OWNER-->", hrefOwner);
            sb.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(sql05syn.CreateDate));
            // The base object name is inserted as plain text, not as a link.
            sb.Replace("<!--BASEOBJECT-->", sql05syn.BaseObjectName);
            sb.Replace("<!--ID-->", sql05syn.Id.ToString(CultureInfo.CurrentCulture));

            dependencies = GetDependencies(files);
            sb.Replace("<!--DEPENDENCIES-->", dependencies);

            // Additional template content is filled from the options and files before the DDL and
            // permissions are inserted.
            ReplaceExtTemplate(sb, options, files);

            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            // list of permissions
            result = GetFullObjectPermissions(IsChecked(SynOptions.Permissions), files, options);

            // Final
            sb.Replace("<!--PERMISSIONS-->", result);

            // Extended-parameter placeholders are resolved after all content is in place and
            // before blocks are disabled.
            HtmlHelper.ReplaceExtParametersTemplate(sb);

            HtmlHelper.DisableBlock(sb, "PROPERTIES", !IsChecked(SynOptions.Properties));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !IsChecked(SynOptions.Permissions));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES",
                                          !options.DbOptions.ExtProperties ||
                                            !IsChecked(SynOptions.ExtendedProperties));

            // The custom tags section is always hidden on synonym pages.
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);

            // The header context uses the object's Owner property, not the owner resolved above
            // for the OWNER placeholder.
            files.WriteResultFile(href, sb.ToString(), new TopBottomContent(m_database.DatabaseInfo.ServerName,
                                                                            m_database.DatabaseInfo.DatabaseName,
                                                                            SqlObjectUtil.GetObjectTypeString(Type),
                                                                            Owner,
                                                                            Name));
        }

        /// <summary>
        /// Checks whether option checkbox is checked
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        private bool IsChecked(SynOptions option)
        {
            // The option is looked up under DictKey by its enum text, the same Name the
            // constructor stored.
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
