/*
 * Builds the HTML page for one full-text stoplist, including a table of its stop words, and
 * registers its section toggles. The constructor stores the option list in a shared registry once
 * per DictKey, taking values from the database's stoplist settings. IsChecked reads those values
 * back while Documenting decides which index entries and blocks to keep. Documenting fills
 * FullTextStoplist.htm by replacing placeholders, reading the owner, id and stop words from Obj as
 * a Sql2008FullTextStopList, and writes the page to this object's Path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.Options;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class FullTextStopList : SqlDatabaseObject
    {
        #region public methods

        public FullTextStopList(SelsaRen.Common.Documenter.Classes.DbSnapshots.BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
            : base(database, obj)
        {
            // Only the first stoplist seen for a DictKey builds and stores the toggle list; later
            // instances with that key skip this block.
            if (!SelsaRen.Common.Documenter.Classes.Options.DbObjectOptionCollection.Contains(DictKey))
            {
                List<SelsaRen.Common.Documenter.Classes.Options.DbObjectOption> listOfOptions = new List<SelsaRen.Common.Documenter.Classes.Options.DbObjectOption>();
                SelsaRen.Common.Documenter.Classes.Options.DumpFullTextStoplistOptions options = this.m_database.CommonOptions.DbOptions.FullTextStoplistOptions;
                // Only the ExtendedProperties, Permissions and Properties values of the enum
                // produce entries; any other value reaches the default branch, becomes null and is
                // skipped.
                foreach (SelsaRen.Common.Documenter.Classes.Options.FullTextStoplistOptionTypes fullTextStoplistOptionType in (SelsaRen.Common.Documenter.Classes.Options.FullTextStoplistOptionTypes[])Enum.GetValues(typeof(SelsaRen.Common.Documenter.Classes.Options.FullTextStoplistOptionTypes)))
                {
                    // Each kept entry's Checked value is overwritten from the stoplist settings,
                    // and Display holds its label text.
                    SelsaRen.Common.Documenter.Classes.Options.DbObjectOption option = new SelsaRen.Common.Documenter.Classes.Options.DbObjectOption() { Name = fullTextStoplistOptionType.ToString(), Checked = true };

                    switch (fullTextStoplistOptionType)
                    {
                        case SelsaRen.Common.Documenter.Classes.Options.FullTextStoplistOptionTypes.ExtendedProperties:
                            option.Checked = options.ExtendedProperties;
                            option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.ExtendedProperties;
                            break;
                        case SelsaRen.Common.Documenter.Classes.Options.FullTextStoplistOptionTypes.Permissions:
                            option.Checked = options.Permissions;
                            option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.PerMissions;
                            break;
                        case SelsaRen.Common.Documenter.Classes.Options.FullTextStoplistOptionTypes.Properties:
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
                // block for later stoplists with the same key.
                SelsaRen.Common.Documenter.Classes.Options.DbObjectOptionCollection.Add(this.DictKey, listOfOptions);
            }
        }

        public override PermissionObjectSet PermissionSet
        {
            get
            {
                // The same fixed flag set is returned for every stoplist, identical to the one
                // full-text catalogs return.
                return PermissionObjectSet.SetCheck(true, true, false, false, false, false, false, true, true, true, false, false, false);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: extended properties, help index entries, placeholder
        /// replacement, block hiding, and the final write. Block hiding comes last, so every
        /// section is generated before it may be hidden.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            string sDependencies = string.Empty;
            string sPermissions = string.Empty;
            StringBuilder sb = new StringBuilder(Templates.Instance["FullTextStoplist.htm"]);
            string sUrl = this.Url;
            string sPath = this.Path;
            // Extended properties are fetched only when that toggle is on, and they are merged
            // into the template before the other replacements.
            string sExtProp = GetExtPropSqlObject(options.DbOptions.ExtPropName, this.IsChecked(FullTextStoplistOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(sb, sExtProp, files, true);

            #region HtmlHelp-Index
            index.AddElement(Name + " fulltext stoplist", sUrl);
            // Child entries sit between AddStartChild and AddLastChild, which run even when none
            // of the four children is added.
            index.AddStartChild();
            if (this.IsChecked(FullTextStoplistOptionTypes.Properties))
            {
                index.AddElement("properties", sUrl + "#properties");
            }
            // The dependency and DDL entries depend on the global performance options, not on this
            // object's toggles.
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", sUrl + "#dependencies");
            }
            if (this.IsChecked(FullTextStoplistOptionTypes.Permissions))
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
            // Unlike the catalog page there is no second branch, so every property below is read
            // from this cast result.
            SelsaRen.Common.Scripting.Sql2008FullTextStopList objSL = this.Obj as SelsaRen.Common.Scripting.Sql2008FullTextStopList;

            // The owner is shown as a link when the principal object is known and as plain text
            // when only its name is. When neither is present, the OWNER placeholder is left as it
            // is.
            if (objSL.OwningPrincipal != null)
            {
                string sOwnerHrefValue = HtmlHelper.MakeObjectHrefByScriptingObject(objSL.OwningPrincipal, this.m_database, this.m_database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner);
                sb.Replace("<!--OWNER-->", sOwnerHrefValue);
            }
            else if (!string.IsNullOrEmpty(objSL.OwningPrincipalName))
            {
                sb.Replace("<!--OWNER-->", objSL.OwningPrincipalName);
            }

            // The id is formatted with the invariant culture, so its digits do not change with the
            // machine's regional settings.
            sb.Replace("<!--ID-->", objSL.Id.ToString(CultureInfo.InvariantCulture));

            StringBuilder sbStopWords = new StringBuilder();
            // Each stop word becomes one table row holding the word and its language id, in the
            // order the collection yields them; with no stop words the placeholder is replaced by
            // an empty string.
            foreach (Sql2008StopWord sp in objSL.StopWords)
            {
                sbStopWords.Append("<TR>\n");
                sbStopWords.Append(HtmlHelper.TableCell(sp.StopWord));
                sbStopWords.Append(HtmlHelper.TableCell(sp.LanguageId.ToString(CultureInfo.CurrentCulture)));
                sbStopWords.Append("</TR>\n");
            }
            sb.Replace("<!--STOPWORDS-->", sbStopWords.ToString());
            #endregion

            //Dependencies
            sDependencies = this.GetDependencies(files);
            // Dependencies and DDL are always generated; the DDL block is only hidden later, when
            // its option is off.
            sb.Replace("<!--DEPENDENCIES-->", sDependencies);

            //Data Definition (DDL)
            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(this.GetObjectDdl(options))));

            //Permissions
            sPermissions = this.GetFullObjectPermissions(this.IsChecked(FullTextStoplistOptionTypes.Permissions), files, options);
            // The permissions text is built with the toggle passed in, and the block is hidden
            // separately below when that same toggle is off.
            sb.Replace("<!--PERMISSIONS-->", sPermissions);

            HtmlHelper.ReplaceExtParametersTemplate(sb);
            HtmlHelper.DisableBlock(sb, "PROPERTIES", !this.IsChecked(FullTextStoplistOptionTypes.Properties));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !this.IsChecked(FullTextStoplistOptionTypes.Permissions));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            // EXTENDED_PROPERTIES stays visible only when both the global switch and this object's
            // toggle are on; CUSTOM_TAGS is hidden in every case.
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !this.IsChecked(FullTextStoplistOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);

            // The header and footer name the server, the database, the object type and this
            // stoplist.
            files.WriteResultFile(sPath, sb.ToString(), new TopBottomContent(this.Server, this.Database, SqlObjectUtil.GetObjectTypeString(this.Type), string.Empty, this.Name));
        }

        #endregion

        #region private methods
        /// <summary>
        /// Reads a toggle by its enum name from the list stored under this object's DictKey.
        /// </summary>
        private bool IsChecked(FullTextStoplistOptionTypes option)
        {
            return SelsaRen.Common.Documenter.Classes.Options.DbObjectOptionCollection.IsChecked(this.DictKey, option.ToString());
        }
        #endregion
    }
}
