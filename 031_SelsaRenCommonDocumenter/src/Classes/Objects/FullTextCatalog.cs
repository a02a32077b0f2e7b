/*
 * Builds the HTML documentation page for one full-text catalog and registers which page sections
 * can be switched on or off for this kind of object. The constructor fills a shared option
 * registry once per DictKey, taking values from the database's full-text catalog settings.
 * IsChecked later reads that registry so Documenting can decide which help index entries and
 * template blocks to keep. Documenting fills the FullTextCatalog.htm template by replacing
 * placeholder comments. When Obj is a Sql2005FulltextCatalog it also fills the owner, default,
 * accent and filegroup fields, and it writes the finished page to this object's Path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.Options;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class FullTextCatalog : SqlDatabaseObject
    {
        #region public methods
        public FullTextCatalog(SelsaRen.Common.Documenter.Classes.DbSnapshots.BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
            : base(database, obj)
        {
            // The registry is shared between instances, so only the first object with a given
            // DictKey builds the option list; later constructors with the same key skip this block
            // and use the stored list.
            if (!SelsaRen.Common.Documenter.Classes.Options.DbObjectOptionCollection.Contains(DictKey))
            {
                List<SelsaRen.Common.Documenter.Classes.Options.DbObjectOption> listOfOptions = new List<SelsaRen.Common.Documenter.Classes.Options.DbObjectOption>();
                // The source values come from the database's common options, so every catalog of
                // the same database starts from the same settings.
                SelsaRen.Common.Documenter.Classes.Options.DumpFullTextCatalogOptions options = this.m_database.CommonOptions.DbOptions.FullTextCatalogOptions;
                // Every value of the enum is visited, but only the three handled cases produce an
                // entry; any other value reaches the default branch, becomes null and gets no
                // toggle.
                foreach (SelsaRen.Common.Documenter.Classes.Options.FullTextCatalogOptionTypes fullTextCatalogOptionType in (SelsaRen.Common.Documenter.Classes.Options.FullTextCatalogOptionTypes[])Enum.GetValues(typeof(SelsaRen.Common.Documenter.Classes.Options.FullTextCatalogOptionTypes)))
                {
                    // Checked starts as true, but each kept case overwrites it with the matching
                    // setting, so the initial value only matters for entries that are dropped
                    // anyway.
                    SelsaRen.Common.Documenter.Classes.Options.DbObjectOption option = new SelsaRen.Common.Documenter.Classes.Options.DbObjectOption() { Name = fullTextCatalogOptionType.ToString(), Checked = true };

                    switch (fullTextCatalogOptionType)
                    {
                        case SelsaRen.Common.Documenter.Classes.Options.FullTextCatalogOptionTypes.Permissions:
                            option.Checked = options.Permissions;
                            option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.PerMissions;
                            break;
                        case SelsaRen.Common.Documenter.Classes.Options.FullTextCatalogOptionTypes.ExtendedProperties:
                            option.Checked = options.ExtendedProperties;
                            option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.ExtendedProperties;
                            break;
                        case SelsaRen.Common.Documenter.Classes.Options.FullTextCatalogOptionTypes.Properties:
                            option.Checked = options.Properties;
                            option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.Properties;
                            break;
                        default:
                            option = null;
                            break;
                    }
                    if (option != null)
                    {
                        listOfOptions.Add(option);
                    }
                }
                // Storing the list under DictKey is what makes the Contains check above skip this
                // block for later objects with the same key.
                SelsaRen.Common.Documenter.Classes.Options.DbObjectOptionCollection.Add(this.DictKey, listOfOptions);
            }
        }

        public override PermissionObjectSet PermissionSet
        {
            get
            {
                // A fixed set of thirteen positional flags is returned whatever the state of the
                // catalog; the stoplist class returns the same values.
                return PermissionObjectSet.SetCheck(true, true, false, false, false, false, false, true, true, true, false, false, false);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: extended properties, help index entries, placeholder
        /// replacements, block hiding, and then the write. Dependencies and DDL are generated and
        /// inserted whatever the options are; only the later DisableBlock calls hide sections.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            string sDependencies = string.Empty;
            string sPermissions = string.Empty;
            // Both casts use as, so each one is null when Obj is not of that type; the 2005 result
            // decides below whether real values or N/A fill the owner, default, accent and
            // filegroup fields.
            SelsaRen.Common.Scripting.SqlFulltextCatalog sqlFullText = this.Obj as SelsaRen.Common.Scripting.SqlFulltextCatalog;
            SelsaRen.Common.Scripting.Sql2005FulltextCatalog sql2005FulltextCatalog = this.Obj as SelsaRen.Common.Scripting.Sql2005FulltextCatalog;
            StringBuilder sb = new StringBuilder(Templates.Instance["FullTextCatalog.htm"]);
            string sUrl = this.Url;
            string sPath = this.Path;
            // Extended properties are requested only when that toggle is checked for this key, and
            // they are merged into the template before any other placeholder is replaced.
            string sExtProp = GetExtPropSqlObject(options.DbOptions.ExtPropName, this.IsChecked(FullTextCatalogOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(sb, sExtProp, files, true);

            #region HtmlHelp-Index
            // A parent index entry is followed by child entries that point at anchors on the same
            // page; AddStartChild and AddLastChild are called even when none of the four children
            // is added.
            index.AddElement(Name + " fulltext catalog", sUrl);
            index.AddStartChild();
            if (this.IsChecked(FullTextCatalogOptionTypes.Properties))
            {
                index.AddElement("properties", sUrl + "#properties");
            }
            // Dependency and DDL entries follow the global performance options rather than this
            // object's toggles.
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", sUrl + "#dependencies");
            }
            if (this.IsChecked(FullTextCatalogOptionTypes.Permissions))
            {
                index.AddElement("permissions", sUrl + "#permissions");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", sUrl + "#ddl");
            }
            index.AddLastChild();

            #endregion
            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

            sb.Replace("<!--NAME-->", this.Name);
            sb.Replace("<!--NAMEHEADER-->", this.GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            #region Properties		
            string sFileGroup = string.Empty;
            if (sql2005FulltextCatalog != null)
            {
                if (sql2005FulltextCatalog.OwningPrincipal != null)
                {
                    // The owner becomes a link built from the owning principal; when that
                    // principal is null, this branch leaves the OWNER placeholder as it is.
                    string sOwnerHrefValue = HtmlHelper.MakeObjectHrefByScriptingObject(sql2005FulltextCatalog.OwningPrincipal, this.m_database, this.m_database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner);
                    sb.Replace("<!--OWNER-->", sOwnerHrefValue);
                }
                sb.Replace("<!--IS_DEFAULT-->", HtmlHelper.MakeBoolImageRowLeft(sql2005FulltextCatalog.IsDefault));
                sb.Replace("<!--IS_ACCENT_SENSITIVITY-->", HtmlHelper.MakeBoolImageRowLeft(sql2005FulltextCatalog.IsAccentSensitivityOn));
                sb.Replace("<!--PATH-->", ((SelsaRen.Common.Scripting.SqlFulltextCatalog)sql2005FulltextCatalog).FulltextCatalogPath);
                // An empty or whitespace-only filegroup name is shown as PRIMARY, so a name of two
                // spaces trims to empty and yields PRIMARY. Trim is called directly, so
                // FileGroupName has to be non-null here.
                if (!string.IsNullOrEmpty(sql2005FulltextCatalog.FileGroupName.Trim()))
                {
                    sFileGroup = sql2005FulltextCatalog.FileGroupName;
                }
                else
                {
                    sFileGroup = "PRIMARY";
                }
            }
            else
            {
                // Catalogs that are not the 2005 type show N/A for the fields only that type
                // carries, but the path is still read from the base catalog object.
                sb.Replace("<!--OWNER-->", "N/A");
                sb.Replace("<!--IS_DEFAULT-->", "<TD>&nbsp;N/A</TD>");
                sb.Replace("<!--IS_ACCENT_SENSITIVITY-->", "<TD>&nbsp;N/A</TD>");
                sb.Replace("<!--PATH-->", sqlFullText.FulltextCatalogPath);
                sFileGroup = "N/A";
            }

            sb.Replace("<!--FILEGROUP-->", sFileGroup);
            sb.Replace("<!--ID-->", sqlFullText.Id.ToString(CultureInfo.CurrentCulture));
            #endregion

            //Dependencies
            sDependencies = this.GetDependencies(files);
            sb.Replace("<!--DEPENDENCIES-->", sDependencies);

            //Data Definition (DDL)
            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(this.GetObjectDdl(options))));

            //Permissions
            sPermissions = this.GetFullObjectPermissions(this.IsChecked(FullTextCatalogOptionTypes.Permissions), files, options);
            sb.Replace("<!--PERMISSIONS-->", sPermissions);

            HtmlHelper.ReplaceExtParametersTemplate(sb);
            // Sections are hidden only after all placeholders are filled. EXTENDED_PROPERTIES is
            // hidden when either the global extended-property switch or this object's toggle is
            // off, and CUSTOM_TAGS is always hidden.
            HtmlHelper.DisableBlock(sb, "PROPERTIES", !this.IsChecked(FullTextCatalogOptionTypes.Properties));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !this.IsChecked(FullTextCatalogOptionTypes.Permissions));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !this.IsChecked(FullTextCatalogOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);

            // The header and footer name the server, the database, the object type and this
            // catalog.
            files.WriteResultFile(sPath, sb.ToString(), new TopBottomContent(this.Server, this.Database, SqlObjectUtil.GetObjectTypeString(this.Type), string.Empty, this.Name));
        }

        #endregion

        #region private methods
        /// <summary>
        /// Looks up the toggle by the enum value's name under this object's DictKey, so it reflects
        /// the list the first constructor for that key stored.
        /// </summary>
        private bool IsChecked(FullTextCatalogOptionTypes option)
        {
            return SelsaRen.Common.Documenter.Classes.Options.DbObjectOptionCollection.IsChecked(this.DictKey, option.ToString());
        }
        #endregion
    }
}
