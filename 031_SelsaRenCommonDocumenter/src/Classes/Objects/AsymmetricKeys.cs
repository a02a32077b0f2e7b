/*
 * Produces HTML documentation for a database's asymmetric keys: one page per key, a list page, and
 * optional per-owner pages. When an AsymmetricKey is constructed, it registers its section options
 * in the shared DbObjectOptionCollection, once per DictKey. It later reads them back through
 * IsChecked to decide which index entries and template blocks appear. AsymmetricKeyCollection
 * walks its analyzable keys in name order and calls each key's Documenting between
 * HtmlFilesRelations Enter and Leave. It adds each key to the help TOC, then fills and writes the
 * list page. All pages are built by replacing HTML comment placeholders in templates from
 * Templates.Instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Linq;

using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.Options;
using System.Data.SqlClient;
using SelsaRen.Common.TableauAPI;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Documents one asymmetric key. Obj is read as Sql2005AsymmetricKey for the common fields and
    /// as Sql2008AsymmetricKey for the provider name.
    /// </summary>
    public class AsymmetricKey:SqlDatabaseObject
    {
        public AsymmetricKey(BaseDocDatabase database,
                             Scripting.SqlObject obj)
            : base(database, obj)
        {
            // The option list is built only when DictKey is not yet present. Later keys with the
            // same DictKey reuse the stored list, so they do not re-read the common options.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> options = new List<DbObjectOption>();
                DumpAsymmetricKeyOptions AsymmetricKeyOptions = m_database.CommonOptions.DbOptions.AsymmetricKeyOptions;

                // Walks every AsymmetricKeyOptionTypes value. Only ExtendedProperties, Permissions
                // and Properties produce an option; any other value becomes null in the default
                // branch and is dropped.
                foreach (AsymmetricKeyOptionTypes by in System.Enum.GetValues(typeof(AsymmetricKeyOptionTypes)))
                {
                    DbObjectOption Option = new DbObjectOption();
                    {
                        // Name holds the enum member name, which is exactly the string IsChecked
                        // looks up later. Renaming an enum member therefore changes the stored
                        // key.
                        Option.Name = by.ToString();
                        // Checked starts as true, but every case that keeps the option overwrites
                        // it from the database's AsymmetricKeyOptions.
                        Option.Checked = true;
                    }
                    switch (by)
                    {
                        case AsymmetricKeyOptionTypes.ExtendedProperties:
                            Option.Checked = AsymmetricKeyOptions.ExtendedProperties;
                            Option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.ExtendedProperties;
                            break;
                        case AsymmetricKeyOptionTypes.Permissions:
                            Option.Checked = AsymmetricKeyOptions.Permissions;
                            Option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.PerMissions;
                            break;
                        case AsymmetricKeyOptionTypes.Properties:
                            Option.Checked = AsymmetricKeyOptions.Properties;
                            Option.Display = SelsaRen.Common.Documenter.Properties.GuiStrings.Properties;
                            break;
                        default:
                            Option = null;
                            break;
                    }
                    if (Option != null)
                    {
                        options.Add(Option);
                    }
                }
                // Stored under DictKey, so every AsymmetricKey sharing that key sees the same
                // option states.
                DbObjectOptionCollection.Add(DictKey, options);
            }
        }

        /// <summary>
        /// Returns a new flag set on each read, built by SetCheck from thirteen constant booleans.
        /// The result does not depend on the individual key.
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                return PermissionObjectSet.SetCheck(true, true, false, false, false,
                                                                  false, false, true, true, true, false, false, false);
            }
        }

        /// <summary>
        /// Fills the AsymmetricKey.htm template for this key, adds its help-index entries and
        /// writes the page to Path. Option states are read through IsChecked, so the constructor
        /// must already have registered options for DictKey.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder buff;

            Sql2005AsymmetricKey Asymm = Obj as Sql2005AsymmetricKey;
            Sql2008AsymmetricKey Asym2008 = Obj as Sql2008AsymmetricKey;

            // Every placeholder is replaced on one StringBuilder. StringBuilder.Replace changes
            // all occurrences, so a placeholder repeated in the template is filled everywhere.
            buff = new StringBuilder(Templates.Instance["AsymmetricKey.htm"]);
            buff.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            buff.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            buff.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            buff.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
            string href = Url;
            string path = Path;

            // Extended properties are fetched only when the ExtendedProperties option is checked.
            // The result goes into the page's main extended-property area.
            string extpropText = GetExtPropSqlObject(options.DbOptions.ExtPropName,
                                                      IsChecked(AsymmetricKeyOptionTypes.ExtendedProperties));

            HtmlHelper.PrepareMainExtPropertyString(buff, extpropText, files, true);
            // The key gets a parent index entry whose children point to anchors on the same page.
            // AddStartChild and AddLastChild bracket the children and stay paired even when no
            // child is added.
            index.AddElement(Name + " asymmetric key", href);
            index.AddStartChild();
            if (IsChecked(AsymmetricKeyOptionTypes.Properties))
            {
                index.AddElement("properties", href + "#properties");
            }
            // The dependencies and DDL entries follow the global PerformanceIntensive switches,
            // not the per-key options.
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", href + "#dependencies");
            }
            if (IsChecked(AsymmetricKeyOptionTypes.Permissions))
            {
                index.AddElement("permissions", href + "#permissions");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", href + "#ddl");
            }
            index.AddLastChild();

            // Builds the properties table row by row. A key with no owning principal and no 2008
            // data yields only Name, Algorithm, Key length, ID and Key encryption type rows.
            StringBuilder buffRow = new StringBuilder();
            buffRow.Append(HtmlHelper.MakeRow("&nbsp;Name&nbsp;", Name));
            if (Asymm.OwningPrincipal != null)
            {
                buffRow.Append(HtmlHelper.MakeRow("&nbsp;Owner&nbsp;", HtmlHelper.MakeObjectHrefByScriptingObject(Asymm.OwningPrincipal,
                                                   m_database, options.DbOptions.OptionalItems.ShowDefaultOwner)));
            }
            buffRow.Append(HtmlHelper.MakeRow("&nbsp;Algorithm&nbsp;", Asymm.AlgorithmDesc));
            buffRow.Append(HtmlHelper.MakeRow("&nbsp;Key&nbsp;length&nbsp;", Asymm.KeyLength.ToString(CultureInfo.CurrentCulture)));
            buffRow.Append(HtmlHelper.MakeRow("&nbsp;ID&nbsp;", Asymm.Id.ToString(CultureInfo.CurrentCulture)));
            buffRow.Append(HtmlHelper.MakeRow("&nbsp;Key&nbsp;encryption&nbsp;type&nbsp;",
                                               SqlObjectUtil.KeyEncryptionTypeDescription(Asymm.PvtKeyEncryptionType)));
            // ProviderName exists only on the 2008 type, so this row is added only when Obj casts
            // to Sql2008AsymmetricKey.
            if (Asym2008 != null)
            {
                buffRow.Append(HtmlHelper.MakeRow("&nbsp;Provider&nbsp;name&nbsp;", Asym2008.ProviderName));
            }
            buff.Replace("<!--PROPERTIESDATA-->", buffRow.ToString());

            buffRow = new StringBuilder();

            string DepString = GetDependencies(files);
            buff.Replace("<!--DEPENDENCIES-->", DepString);

            buff.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql("NA")));

            // Permission text is produced with the Permissions option state passed in; the block
            // itself is also hidden further down when that option is off.
            string fullperminfo = GetFullObjectPermissions(IsChecked(AsymmetricKeyOptionTypes.Permissions), files, options);
            buff.Replace("<!--PERMISSIONS-->", fullperminfo);

            HtmlHelper.ReplaceExtParametersTemplate(buff);
            // Each section block is hidden when its option is unchecked. The extended-properties
            // block needs both the global ExtProperties switch and the per-key option, so turning
            // off either one hides it.
            HtmlHelper.DisableBlock(buff, "PROPERTIES", !IsChecked(AsymmetricKeyOptionTypes.Properties));
            HtmlHelper.DisableBlock(buff, "PERMISSIONS", !IsChecked(AsymmetricKeyOptionTypes.Permissions));
            HtmlHelper.DisableBlock(buff, "DDL", true);
            HtmlHelper.DisableBlock(buff, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties ||
                                                                  !IsChecked(AsymmetricKeyOptionTypes.ExtendedProperties));
            HtmlHelper.DisableBlock(buff, "CUSTOM_TAGS", true);

            // The page header and footer carry the server, database name, object type string and
            // key name.
            files.WriteResultFile(path, buff.ToString(), new TopBottomContent(Server, m_database.DatabaseInfo.DatabaseName,
                                             SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }
        /// <summary>
        /// Looks up this key's option state by enum name in the shared collection under DictKey.
        /// </summary>
        private bool IsChecked(AsymmetricKeyOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }

    /// <summary>
    /// Holds the asymmetric keys of one database and drives documentation of each. Keys are
    /// schema-based, so grouped pages are produced per owner but not per file group or partition
    /// scheme.
    /// </summary>
    public class AsymmetricKeyCollection : ScriptingBaseCollection<AsymmetricKey>
    {
        public AsymmetricKeyCollection(BaseDocDatabase db): base(db){
        }

        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.DocumentingAsymmetricKeys);
            }
        }

        /// <summary>
        /// Both grouping flags are false, which matches PageByFileGroup and PageByPartitionScheme
        /// returning an empty file name.
        /// </summary>
        public override bool GroupedByFg
        {
            get
            {
                return false;
            }
        }

        public override bool GroupedByPs
        {
            get
            {
                return false;
            }
        }

        public override bool IsSchemaBased
        {
            get
            {
                return true;
            }
        }

        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(SelsaRen.Common.Documenter.Properties.strings.ReloadingAsymmetricKeys);
            }
        }

        public override SelsaRen.Common.Documenter.Controls.Classes.SqlVersion StartCompatibility
        {
            get
            {
                return SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.SqlAzureV12;
            }
        }

        public override ObjectType Type
        {
            get
            {
                return ObjectType.AsymmetricKey;
            }
        }

        /// <summary>
        /// Writes one page per analyzable key, then the AsymmetricKeys.htm list page and the TOC
        /// root. If the user stops the process, UserBrokenProcessException is thrown before the
        /// list page is written.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            Logger.Info("Documenting AsymmetricKeyCollection started");
            string sitem = string.Empty;
            string row;
            int rows = 0;

            StringBuilder buffRow = new StringBuilder(Templates.Instance["AsymmetricKeys.htm"]);
            buffRow.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            buffRow.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // The progress total counts only analyzable keys, so it equals the number of
            // NextPartial calls in the loop.
            int filtered = this.Cast<AsymmetricKey>().Count(k => k.Analyzable);
            status.InitPartial(filtered);

            // Keys are processed in Name order, so list rows and TOC entries come out sorted.
            foreach (AsymmetricKey item in (from k in this.Cast<AsymmetricKey>()
                                            where k.Analyzable
                                            orderby k.Name
                                            select k))
            {
                status.NextPartial(false, SqlDatabaseObject.ObjectName(item.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                // for this object
                row = string.Format(CultureInfo.CurrentCulture, "<TR>\n");
                row += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(item, options.DbOptions.OptionalItems.ShowDefaultOwner,
                                                                       SqlDatabaseObject.ObjectName(item.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
                row += string.Format(CultureInfo.CurrentCulture, "</TR>\n");

                // The same row markup is appended to the list page and also handed to the TOC
                // entry below.
                sitem += row;

                // Each key's page is written between HtmlFilesRelations Enter and Leave.
                HtmlFilesRelations.Instance.Enter();
                item.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();

                // The owner name for the TOC entry is read from the 2005 key type.
                Sql2005AsymmetricKey k = (item.Obj as Sql2005AsymmetricKey);
                toc.AddObject(item.Name, item.Url, string.Empty, string.Empty,
                              k.OwningPrincipalName, ObjectType.AsymmetricKey, row);

                rows++;
            }
            buffRow.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // The TOC root is created only after every key has been added as an object.
            toc.MakeRoot("Asymmetric keys", "2005Asymmetric Keys", files.GetDbUrl("AsymmetricKeys.htm"), ObjectType.AsymmetricKey);

            buffRow.Replace("<!--ROW_LIST-->", sitem);
            // TOTAL_ROWS shows the number of keys written; for example, three analyzable keys give
            // 3.
            buffRow.Replace("<!--TOTAL_ROWS-->", rows.ToString(CultureInfo.CurrentCulture));
            // The ASYMMETRICKEYS block is selected according to whether any row was written. With
            // ShowEmptySections off, an empty list also disables the block.
            HtmlHelper.SelectBlock(buffRow, "ASYMMETRICKEYS", rows == 0);
            if (!options.ShowEmptySections)
            {
                HtmlHelper.DisableBlock(buffRow, "ASYMMETRICKEYS", rows == 0);
            }

            TopBottomContent tb = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName,
                                             SqlObjectUtil.GetObjectTypeString(ObjectType.AsymmetricKey), string.Empty, string.Empty);

            files.WriteResultFile(files.GetDbPath("AsymmetricKeys.htm"), buffRow.ToString(), tb);
            Logger.Info("Documenting AsymmetricKeyCollection finished successfully");
        }

        public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

        /// <summary>
        /// Builds a per-owner list page from the given TOC subtree and returns its file name so the
        /// caller can link to it.
        /// </summary>
        public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            StringBuilder buff = new StringBuilder(Templates.Instance["AsymmetricKeys.htm"]);
            buff.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            buff.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // The column header reads Schema or Owner depending on whether the database uses
            // schemas.
            buff.Replace("<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner");
            Utilities.MakeContentTable(buff, tree, "ASYMMETRICKEYS");

            buff.Replace("<!--HREF_DBOVERVIEW-->",
                         HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            string fname = Utilities.GetFileName("AsymmetricKeys.htm", owner, "owner");
            string path = files.GetDbPath(fname);

            // Unlike the main list page, this header carries no object type string.
            TopBottomContent tb = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName,
                                             string.Empty, string.Empty, string.Empty);

            files.WriteResultFile(path, buff.ToString(), tb);
            return fname;
        }

        public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
        {
            return string.Empty;
        }

    }
}
