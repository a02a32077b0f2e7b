/*
 * Builds the HTML page for one full-text search property list. The constructor registers three
 * per-type options (ExtendedProperties, Permissions and Properties) in the shared
 * DbObjectOptionCollection under DictKey, taking their values from the database's search property
 * options. IsChecked reads those options back by enum name. Documenting fills the
 * SearchPropertyList.htm template with index entries, header, owner link, creation date, one row
 * per search property, dependencies, extended properties, coloured DDL and permissions. It then
 * disables the blocks whose options are off and writes the page to Path.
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
using System.Linq;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Search property list db object
    /// </summary>
    public class SearchPropertyList : SqlDatabaseObject
    {
        #region consts
        /// <summary>
        /// Empty property list text
        /// </summary>
	    private const string EMPTY_PROPERTY_LIST = "There are no properties in property list";
        #endregion

        #region .ctors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="database">Current db</param>
        /// <param name="obj">SqlObject</param>
        public SearchPropertyList(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            // The option list is built only when no entry exists for DictKey yet, so the first
            // instance with that key fills it and later instances reuse the stored Checked values
            // that IsChecked reads.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> items = new List<DbObjectOption>();

                DumpSearchPropertyOptions opt = m_database.CommonOptions.DbOptions.SearchPropertyOptions;

                // Every value of SearchPropertyOptionTypes is visited, and Name is set to the enum
                // name. IsChecked later looks options up by that same string.
                foreach (SearchPropertyOptionTypes spType in Enum.GetValues(typeof(SearchPropertyOptionTypes)))
                {
                    DbObjectOption dbOption = new DbObjectOption {Name = spType.ToString(), Checked = true};

                    // Each kept case replaces the default Checked = true with the matching flag
                    // from the database options and sets its display text.
                    switch (spType)
                    {
                        case SearchPropertyOptionTypes.ExtendedProperties:
                            dbOption.Checked = opt.ExtendedProperties;
                            dbOption.Display = GuiStrings.ExtendedProperties;
                            break;
                        case SearchPropertyOptionTypes.Permissions:
                            dbOption.Checked = opt.Permissions;
                            dbOption.Display = GuiStrings.PerMissions;
                            break;
                        case SearchPropertyOptionTypes.Properties:
                            dbOption.Checked = opt.Properties;
                            dbOption.Display = GuiStrings.Properties;
                            break;
                        // Enum values without a case here are dropped, so a new
                        // SearchPropertyOptionTypes member adds no option until a case is written
                        // for it.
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
        /// Gets the set of available permissions on the search property list object
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                // Thirteen flags are passed: the first ten are true and the last three false, and
                // their meaning by position is fixed by SetCheck.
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
            StringBuilder html = new StringBuilder(Templates.Instance["SearchPropertyList.htm"]);

            string url = Url;
            string path = Path;

            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            var extProperties = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(SearchPropertyOptionTypes.ExtendedProperties));
            HtmlHelper.PrepareMainExtPropertyString(html, extProperties, files, true);
            // Index entries nest: the object entry comes first, AddStartChild opens its children
            // and AddLastChild closes them. The Properties, Permissions and DDL children use the
            // same conditions as the DisableBlock calls at the end, so the index never links a
            // removed section.
            index.AddElement(Name + " SearchPropertyList", url);
            index.AddStartChild();
            if (IsChecked(SearchPropertyOptionTypes.Properties)) index.AddElement("properties", url + "#properties");
            if (options.DbOptions.PerformanceIntensive.Dependencies) index.AddElement("dependencies", url + "#dependencies");
            if (IsChecked(SearchPropertyOptionTypes.Permissions)) index.AddElement("permissions", url + "#permissions");
            if (options.DbOptions.PerformanceIntensive.Ddl) index.AddElement("ddl", url + "#ddl");
            index.AddLastChild();

            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            html.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
            // The owner becomes a link to the matching page among the database's User objects,
            // with the shown name shaped by ShowDefaultOwner.
            string ownerName = HtmlHelper.MakeObjectHrefByName(Obj.Owner, ObjectType.User, m_database.Objects,
                m_database.ObjectCollections[ObjectType.User],
                    SqlDatabaseObject.ObjectName(Obj.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
            html.Replace("<!--OWNER-->", ownerName);
            html.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(Obj.CreateDate));

            // Handle the property list table
            var props = "";
            // Obj must be a Sql2012SearchPropertyList or the cast throws InvalidCastException.
            // Each search property adds one row of four cells: name, GUID, integer id and
            // description.
            foreach (Sql2012SearchProperty item in ((Sql2012SearchPropertyList)this.Obj).SearchProperties)
            {
                props += "<TR>\n";
                props += HtmlHelper.TableCell(item.Name);
                props += HtmlHelper.TableCell(item.PropertyGuid.ToString());
                props += HtmlHelper.TableCell(item.IntId.ToString());
                props += HtmlHelper.TableCell(item.Description);
                props += "</TR>\n";
            }

            html.Replace("<!--PROPERTY_LIST-->", props);
            // With no search properties props stays empty, and that emptiness decides which
            // PROPERTY_LIST block SelectBlock keeps.
            HtmlHelper.SelectBlock(html, "PROPERTY_LIST", String.IsNullOrEmpty(props));


            // Handle the dependencies table
            var dependencies = GetDependencies(files);
            html.Replace("<!--DEPENDENCIES-->", dependencies);

            ReplaceExtTemplate(html, options, files);

            // Handle the DDL
            var objddl = GetObjectDdl(options);
            // The DDL is colour-coded first. After that, a backslash that ends a line keeps its
            // place and the newline after it becomes an HTML <br>.
            objddl = ColorSql.Instance.ColorCodeTsql(objddl);
            objddl = objddl.Replace(@"\" + "\n", @"\" + "<br>");
            html.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(objddl));


            var ext = string.Empty;
            // The per-type switch goes into the permission builder, and the PERMISSIONS block is
            // also removed below when that switch is off.
            ext = GetFullObjectPermissions(IsChecked(SearchPropertyOptionTypes.Permissions), files, options);

            html.Replace("<!--PERMISSIONS-->", ext);
            HtmlHelper.ReplaceExtParametersTemplate(html);

            // Blocks are disabled only after every placeholder is filled. EXTENDED_PROPERTIES goes
            // when either the global ExtProperties option or the per-type switch is off, so global
            // on with per-type off still removes it. CUSTOM_TAGS is always removed.
            HtmlHelper.DisableBlock(html, "PROPERTIES", !IsChecked(SearchPropertyOptionTypes.Properties));
            HtmlHelper.DisableBlock(html, "PERMISSIONS", !IsChecked(SearchPropertyOptionTypes.Permissions));
            HtmlHelper.DisableBlock(html, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(html, "EXTENDED_PROPERTIES", (!options.DbOptions.ExtProperties || !IsChecked(SearchPropertyOptionTypes.ExtendedProperties)));
            HtmlHelper.DisableBlock(html, "CUSTOM_TAGS", true);
            // The page is written to the Path read at the start, under a banner naming the server,
            // database, object type and this object's name.
            files.WriteResultFile(path, html.ToString(), new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
        }

        /// <summary>
        /// Determines whether option is checked
        /// </summary>
        /// <param name="option"></param>
        /// <returns>true - option is checked; otherwise false</returns>
        private bool IsChecked(SearchPropertyOptionTypes option)
        {
            // Looks the option up under this object's DictKey by its enum name, the same string
            // the constructor stored as Name.
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
    }
}
