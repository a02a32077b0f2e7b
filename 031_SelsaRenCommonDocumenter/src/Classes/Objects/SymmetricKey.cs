/*
 * Builds the HTML documentation page for one database symmetric key and adds its entries to the
 * compiled help index. The constructor registers the key's section options under DictKey, once,
 * seeded from the database's symmetric key dump options. Documenting reads those options back
 * through IsChecked to pick index anchors and hide template sections. It fills the
 * SymmetricKey.htm template with property rows, dependencies, colorized DDL and permissions, then
 * writes the page to Path. SymmetricKeyCollection.Documenting calls it once per analyzable key and
 * afterwards reads the owning principal name from the same scripting object.
 */
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
    using SymOptions = SymmetricKeyOptionTypes;
    using Sql2005SymmetricKey = SelsaRen.Common.Scripting.Sql2005SymmetricKey;
    using Sql2008SymmetricKey = SelsaRen.Common.Scripting.Sql2008SymmetricKey;

    /// <summary>
    /// Class represents symmetric key
    /// </summary>
    public class SymmetricKey : SqlDatabaseObject
    {
        public SymmetricKey(BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
            : base(database, obj)
        {
            // Registration only happens when DictKey is not yet in the shared option collection. A
            // key seen again keeps the list already stored and does not re-read the dump options.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> options = new List<DbObjectOption>();
                var dumpOptions = m_database.CommonOptions.DbOptions.SymmetricKeyOptions;
                // Every value of SymmetricKeyOptionTypes is visited, but only ExtendedProperties,
                // Permissions and Properties are kept. Any other value reaches the default branch,
                // becomes null and is skipped, so the stored list holds at most these three. Their
                // Name is the enum text, which is the string IsChecked later looks up.
                foreach (SymOptions option in Enum.GetValues(typeof(SymOptions)))
                {
                    DbObjectOption opt = new DbObjectOption { Name = option.ToString(), Checked = true };
                    switch (option)
                    {
                        case SymOptions.ExtendedProperties:
                            opt.Checked = dumpOptions.ExtendedProperties;
                            opt.Display = GuiStrings.ExtendedProperties;
                            break;
                        case SymOptions.Permissions:
                            opt.Checked = dumpOptions.Permissions;
                            opt.Display = GuiStrings.PerMissions;
                            break;
                        case SymOptions.Properties:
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
                // A fixed combination of thirteen flags is passed to PermissionObjectSet.SetCheck,
                // the same on every call; Synonym passes its own, different combination.
                var set = PermissionObjectSet.SetCheck(true, true, false, false, false, false,
                                            false, true, true, true, false, false, false);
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

            // Both casts use as, so each variable is null when Obj is not that type. The rows
            // below read sql05key directly and read sql08key only behind a null check, so the
            // Provider name row appears only for the 2008 key type.
            Sql2005SymmetricKey sql05key = Obj as Sql2005SymmetricKey;
            Sql2008SymmetricKey sql08key = Obj as Sql2008SymmetricKey;

            //Prepare key
            sb = new StringBuilder(Templates.Instance["SymmetricKey.htm"]);
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            sb.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // Url and Path both come from GetRefer with the ".htm" suffix. Url joins the parts
            // with '/' for index links, and Path joins them with '\\' for writing the file. The
            // server and database folders are left out when their encoded names are empty.
            url = Url;
            href = Path;

            // <Extended properties>
            extName = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(SymOptions.ExtendedProperties));
            // The extended-properties text is fetched with this key's option flag and placed in
            // the template here. The section itself is hidden near the end if either the global
            // ExtProperties switch or this option is off.
            HtmlHelper.PrepareMainExtPropertyString(sb, extName, files, true);

            // </Extended properties>

            index.AddElement(Name + " symmetric key", url);
            // Entries added between AddStartChild and AddLastChild nest under the key's own entry,
            // and each points to an anchor on the same page. Properties, permissions and ddl
            // follow the same conditions that keep those sections visible below; dependencies
            // follows only the PerformanceIntensive.Dependencies flag.
            index.AddStartChild();
            if (IsChecked(SymOptions.Properties))
            {
                index.AddElement("properties", url + "#properties");
            }
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", url + "#dependencies");
            }
            if (IsChecked(SymOptions.Permissions))
            {
                index.AddElement("permissions", url + "#permissions");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", url + "#ddl");
            }
            index.AddLastChild();

            StringBuilder propElem = new StringBuilder();

            // Property rows collect in a separate builder and go into PROPERTIESDATA in a single
            // replace, with Name always as the first row.
            propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Name&nbsp;", Name }));

            // The Owner row is added only when an owning principal exists, and it links to that
            // principal through its scripting object.
            if (sql05key.OwningPrincipal != null)
            {
                propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Owner&nbsp;",
                                                       HtmlHelper.MakeObjectHrefByScriptingObject((SelsaRen.Common.Scripting.ISqlObject)sql05key.OwningPrincipal, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner) }));
            }

            propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Algorithm&nbsp;", sql05key.AlgorithmDesc }));
            propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;ID&nbsp;", sql05key.Id.ToString(CultureInfo.CurrentCulture) }));
            propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Key&nbsp;GUID&nbsp;", sql05key.KeyGuid.ToString() }));
            propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Key&nbsp;length&nbsp;", sql05key.KeyLength.ToString(CultureInfo.CurrentCulture) }));
            // ID and key length are formatted with the current culture, while the modify date goes
            // through the application-wide date format.
            propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Modify&nbsp;date&nbsp;", DocAppOptions.Instance.FormatDate(sql05key.ModifyDate) }));

            if (sql08key != null)
            {
                propElem.Append(HtmlHelper.MakeRow(new[] { "&nbsp;Provider&nbsp;name&nbsp;", sql08key.ProviderName }));
            }

            sb.Replace("<!--PROPERTIESDATA-->", propElem.ToString());

            propElem = new StringBuilder();
            dependencies = GetDependencies(files);
            sb.Replace("<!--DEPENDENCIES-->", dependencies);

            // The object DDL is colorized as T-SQL before it is wrapped into the DDL block.
            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            // list of permissions
            result = GetFullObjectPermissions(IsChecked(SymOptions.Permissions), files, options);

            // Final
            sb.Replace("<!--PERMISSIONS-->", result);

            // Extended-parameter placeholders are resolved after all section content has been
            // inserted and before any block is disabled.
            HtmlHelper.ReplaceExtParametersTemplate(sb);

            // Each DisableBlock call hides the named template section when its flag is true.
            HtmlHelper.DisableBlock(sb, "PROPERTIES", !IsChecked(SymOptions.Properties));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !IsChecked(SymOptions.Permissions));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES",
                                          !options.DbOptions.ExtProperties ||
                                            !IsChecked(SymOptions.ExtendedProperties));

            // The custom tags section is always hidden on symmetric key pages.
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);

            // The header and footer context is server, database, type label, an empty fourth field
            // and the key name; Synonym passes its Owner in that fourth field.
            TopBottomContent tbParts = new TopBottomContent(m_database.DatabaseInfo.ServerName,
                                                            m_database.DatabaseInfo.DatabaseName,
                                                            SqlObjectUtil.GetObjectTypeString(this.Type),
                                                            string.Empty,
                                                            Name);
            // The page is written to the backslash-delimited Path, the same location the
            // '/'-delimited Url added to the index points to.
            files.WriteResultFile(href, sb.ToString(), tbParts);
        }

        /// <summary>
        /// Checks whether option checkbox is checked
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        private bool IsChecked(SymOptions option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
