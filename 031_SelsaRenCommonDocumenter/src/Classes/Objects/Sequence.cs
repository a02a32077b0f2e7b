/*
 * Builds the HTML page for one sequence. The constructor registers three per-type options
 * (ExtendedProperties, Permissions and Properties) in the shared DbObjectOptionCollection under
 * DictKey, taking their values from the database's sequence options. IsChecked reads those options
 * back by enum name. Documenting fills the Sequence.htm template with index entries, header, a
 * properties table, dependencies, extended properties, coloured DDL and permissions. The
 * properties table holds the owner, creation date, data type and numeric settings. Documenting
 * then disables the blocks whose options are off and writes the page to Path.
 */
using System.Collections.Generic;
using System.Text;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Properties;
using System;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Reads the sequence's settings through Obj, which Documenting casts to Sql2012Sequence.
    /// </summary>
    public class Sequence : SqlDatabaseObject
    {
        #region .ctors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="database">Current db</param>
        /// <param name="obj">SqlObject</param>
        public Sequence(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            // The first instance with a given DictKey builds and stores the option list, and later
            // instances with the same key skip this block and share the stored values.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> items = new List<DbObjectOption>();

                DumpSequenceOptions opt = m_database.CommonOptions.DbOptions.SequenceOptions;

                // Each enum value becomes an option named by its ToString result, which is the
                // exact key IsChecked passes back to the collection.
                foreach (SequenceOptionTypes ftype in Enum.GetValues(typeof(SequenceOptionTypes)))
                {
                    DbObjectOption dbOption = new DbObjectOption {Name = ftype.ToString(), Checked = true};

                    switch (ftype)
                    {
                        case SequenceOptionTypes.ExtendedProperties:
                            dbOption.Checked = opt.ExtendedProperties;
                            dbOption.Display = GuiStrings.ExtendedProperties;
                            break;
                        case SequenceOptionTypes.Permissions:
                            dbOption.Checked = opt.Permissions;
                            dbOption.Display = GuiStrings.PerMissions;
                            break;
                        case SequenceOptionTypes.Properties:
                            dbOption.Checked = opt.Properties;
                            dbOption.Display = GuiStrings.Properties;
                            break;
                        // Enum members with no case are discarded, so only the three listed
                        // options ever reach the list.
                        default:
                            dbOption = null;
                            break;
                    }

                    if (dbOption != null)
                        items.Add(dbOption);
                }

                DbObjectOptionCollection.Add(DictKey, items);
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Is part of database based on options from server
        /// </summary>
        public override bool IsSystem => false;

        /// <summary>
        /// Gets the set of available permissions on the sequence
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                // The first ten of the thirteen flags are true and the last three false; SetCheck
                // defines what each position means.
                return PermissionObjectSet.SetCheck(true, true, true, true,
                    true, true, true, true, true,
                    true, false, false, false);
            }
        }

        #endregion

        /// <summary>
        /// Make html for schema
        /// </summary>
        /// <param name="options">DocOptions</param>
        /// <param name="files">Docfiles</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            StringBuilder sb = new StringBuilder(Templates.Instance["Sequence.htm"]);

            // tempStr is reused: it first holds the dependency HTML, then the DDL text.
            string tempStr;

            string url = Url;
            string path = Path;
            // The per-type ExtendedProperties switch goes into the lookup, and the result fills
            // the main extended property area of the page.
            var extProperties = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(SequenceOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(sb, extProperties, files, true);
            // The object entry is added first, then AddStartChild opens its children and
            // AddLastChild closes them. The Properties, Permissions and DDL children follow the
            // same conditions as the DisableBlock calls below, so no index entry points at a
            // removed section.
            index.AddElement(Name + " sequence", url);
            index.AddStartChild();
            if (IsChecked(SequenceOptionTypes.Properties)) index.AddElement("properties", url + "#properties");
            if (options.DbOptions.PerformanceIntensive.Dependencies) index.AddElement("dependencies", url + "#dependencies");
            if (IsChecked(SequenceOptionTypes.Permissions)) index.AddElement("permissions", url + "#permissions");
            if (options.DbOptions.PerformanceIntensive.Ddl) index.AddElement("ddl", url + "#ddl");
            index.AddLastChild();

            sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            sb.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // The owner is shown as a link to the matching User object, with the shown name shaped
            // by ShowDefaultOwner.
            string ownerName = HtmlHelper.MakeObjectHrefByName(Obj.Owner, ObjectType.User, m_database.Objects,
                m_database.ObjectCollections[ObjectType.User],
                    SqlDatabaseObject.ObjectName(Obj.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));

            // Rows are appended in display order, and each label is padded with &nbsp; on both
            // sides.
            StringBuilder sbProp = new StringBuilder();
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Owner&nbsp;", ownerName));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Creation date&nbsp;", DocAppOptions.Instance.FormatDate(Obj.CreateDate)));

            // Obj must be a Sql2012Sequence, otherwise this cast throws InvalidCastException
            // before any sequence row is added.
            Sql2012Sequence sql2012Sequence = ((Sql2012Sequence)Obj);
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Type&nbsp;", sql2012Sequence.NativeTypeName));
            // Start, increment, minimum and maximum values are passed as they are. Cache size,
            // scale, precision and order go through ToString, and ID alone is formatted with the
            // current culture.
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Start value&nbsp;", sql2012Sequence.StartValue));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Increment&nbsp;", sql2012Sequence.Increment));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Minimum value&nbsp;", sql2012Sequence.MinimumValue));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Maximum value&nbsp;", sql2012Sequence.MaximumValue));
            // Cycling, Cached and Exhausted are boolean rows built by MakeBoolRow2Left, each with
            // false as the third argument.
            sbProp.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;Cycling&nbsp;", sql2012Sequence.IsCycling, false));
            sbProp.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;Cached&nbsp;", sql2012Sequence.IsCached, false));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Cache size&nbsp;", sql2012Sequence.CacheSize.ToString()));
            sbProp.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;Exhausted&nbsp;", sql2012Sequence.IsExhausted, false));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Scale&nbsp;", sql2012Sequence.Scale.ToString()));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Precision&nbsp;", sql2012Sequence.Precision.ToString()));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;Order&nbsp;", sql2012Sequence.Order.ToString()));
            sbProp.Append(HtmlHelper.MakeRow("&nbsp;ID&nbsp;", Obj.Id.ToString(CultureInfo.CurrentCulture)));

            // The whole properties table replaces a single placeholder. It is removed later as one
            // block when the Properties option is off.
            sb.Replace("<!--PROPERTIESDATA-->", sbProp.ToString());

            // Handle the dependencies table
            tempStr = GetDependencies(files);
            sb.Replace("<!--DEPENDENCIES-->", tempStr);

            ReplaceExtTemplate(sb, options, files);

            // Handle the DDL
            tempStr = GetObjectDdl(options);
            // After colour-coding, a backslash at the end of a line keeps its place and the
            // newline after it becomes an HTML <br>.
            tempStr = ColorSql.Instance.ColorCodeTsql(tempStr);
            tempStr = tempStr.Replace(@"\" + "\n", @"\" + "<br>");
            sb.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(tempStr));

            var ext = string.Empty;
            // The per-type Permissions switch goes into the builder, and the PERMISSIONS block is
            // also disabled below when it is off.
            ext = GetFullObjectPermissions(IsChecked(SequenceOptionTypes.Permissions), files, options);

            sb.Replace("<!--PERMISSIONS-->", ext);
            HtmlHelper.ReplaceExtParametersTemplate(sb);

            // Disabling runs only after all placeholders are filled. EXTENDED_PROPERTIES is
            // removed when either the global ExtProperties option or the per-type switch is off,
            // so both must be on for it to show. CUSTOM_TAGS is always removed.
            HtmlHelper.DisableBlock(sb, "PROPERTIES", !IsChecked(SequenceOptionTypes.Properties));
            HtmlHelper.DisableBlock(sb, "PERMISSIONS", !IsChecked(SequenceOptionTypes.Permissions));
            HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", (!options.DbOptions.ExtProperties || !IsChecked(SequenceOptionTypes.ExtendedProperties)));
            HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);
            // The page goes to the Path read at the start, with a banner naming the server,
            // database, object type and sequence name.
            files.WriteResultFile(path, sb.ToString(), new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }

        /// <summary>
        /// Determines whether option is checked
        /// </summary>
        /// <param name="option"></param>
        /// <returns>true - option is checked; otherwise false</returns>
        private bool IsChecked(SequenceOptionTypes option)
        {
            // Looks the option up by its enum name under this sequence's DictKey, matching the
            // Name the constructor stored.
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
        
    }
}
