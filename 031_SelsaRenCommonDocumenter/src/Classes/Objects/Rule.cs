/*
 * Builds HTML help pages for database rules and fills in which columns each rule is bound to.
 * During a reload, RuleCollection.ReloadMetadata queries the columns bound to each rule and stores
 * them in that Rule's Columns list. Rule.Documenting reads that list, so the reload must run first
 * for the columns table to have rows. RuleCollection.Documenting writes the rules list page, adds
 * table-of-contents entries and calls each Rule.Documenting to write its own page. Per-type option
 * flags are stored once per DictKey in DbObjectOptionCollection and read back through IsChecked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using System.Data;
using System.Globalization;
using System.Threading;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Class containing Rule
    /// </summary>
    public class Rule : SqlDatabaseObject
    {
        #region Fields
        /// <summary>
        /// List for BoundColumn
        /// </summary>
        private readonly List<BoundColumn> m_columns = new List<BoundColumn>();

        #endregion Fields

        #region Constructors
        
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="database"></param>
        /// <param name="obj"></param>
        public Rule(DbSnapshots.BaseDocDatabase database, Scripting.SqlObject obj) : base(database, obj)
        {
            // The option list is built only by the first Rule created for a given DictKey; every
            // later Rule reuses the stored list, so changes to RuleOptions after that are not
            // picked up here.
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                // One entry for each RuleOptionTypes value that the switch handles; the entry Name
                // is the enum name, which is the key IsChecked later looks up.
                var options = new List<DbObjectOption>();
                // The initial checked state of each option comes from the database-wide rule
                // options.
                DumpRuleOptions allOptions = m_database.CommonOptions.DbOptions.RuleOptions;
                foreach (RuleOptionTypes opt in Enum.GetValues(typeof(RuleOptionTypes)))
                {
                    // Checked starts as true but is overwritten in each handled case, so the
                    // starting value only lasts until the switch runs.
                    var dbOpt = new DbObjectOption
                        {Name = opt.ToString(), Checked = true};
                    // Each handled option gets its checked flag from the matching RuleOptions
                    // field and a display label from the GUI strings.
                    switch (opt)
                    {
                        case RuleOptionTypes.Columns:
                            dbOpt.Checked = allOptions.Columns;
                            dbOpt.Display = GuiStrings.ColuMns;
                            break;
                        case RuleOptionTypes.ExtendedProperties:
                            dbOpt.Checked = allOptions.ExtendedProperties;
                            dbOpt.Display = GuiStrings.ExtendedProperties;
                            break;
                        case RuleOptionTypes.Properties:
                            dbOpt.Checked = allOptions.Properties;
                            dbOpt.Display = GuiStrings.Properties;
                            break;
                        // Enum values with no case here get no entry at all, so IsChecked for them
                        // depends only on what DbObjectOptionCollection returns for a missing
                        // name.
                        default:
                            dbOpt = null;
                            break;
                    }
                    if (dbOpt != null)
                        options.Add(dbOpt);
                }
                // Stores the list under this rule's DictKey so that IsChecked calls from any Rule
                // with the same key read it.
                DbObjectOptionCollection.Add(DictKey, options);
            }
        }

        #endregion Constructors
        
        #region Properties

        /// <summary>
        /// Array for BoundColumn
        /// </summary>
        public ICollection<BoundColumn> Columns { get { return m_columns; } }

        /// <summary>
        /// Permissions array flag
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            // Returning null tells callers that rules have no permission set to document.
            get
            {
                // is not supported for this platform
                return null;
            }
        }
        
        #endregion Properties

        #region Methods

        /// <summary>
        /// Procedure for documenting object
        /// </summary>
        /// <param name="options">DocOptions object</param>
        /// <param name="files">Files directory</param>
        /// <param name="index">Index file</param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            // Writes this rule's HTML page: it fills the rule template's placeholders, adds index
            // entries that point to anchors on the page, and enables or disables template blocks
            // based on the per-type options.
            StringBuilder template;
            string filePath;
            string url;
            string extProperty;
            var prop = new StringBuilder();
            int i = 0;

            // The page starts from the shared rule.htm template; every Replace below edits this
            // copy only.
            template = new StringBuilder(Templates.Instance["rule.htm"]);
            url = Url;
            filePath = Path;
            
            // Extended Property
            extProperty = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(RuleOptionTypes.ExtendedProperties));
            // The extended property text is empty when the ExtendedProperties option is unchecked,
            // because the flag is passed into GetExtPropSqlObject.
            HtmlHelper.PrepareMainExtPropertyString(template, extProperty, files, true);
            //Index Add element [RuleName,url]
            index.AddElement(Name + " rule", url);
            //Index StartChild
            index.AddStartChild();
            // Child index entries are added only for the page sections that will be shown, so the
            // index never links to a disabled block.
            if (IsChecked(RuleOptionTypes.Properties))
                index.AddElement("properties", url + "#properties");
            if (options.DbOptions.PerformanceIntensive.Ddl)
                index.AddElement("ddl", url + "#ddl");
            if (options.DbOptions.PerformanceIntensive.Dependencies)
                index.AddElement("dependencies", url + "#dependencies");
            // Closes the child group opened by AddStartChild; the two calls must stay paired even
            // when none of the optional entries is added.
            index.AddLastChild();

            // Fills the image folder paths and the rule name for both the page body and the
            // header.
            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            template.Replace("<!--RULE_NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
            template.Replace("<!--RULE_NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // With schemas, the page gets separate Schema and Owner rows; without them, it gets a
            // single Owner row.
            if (m_database.UseSchema)
            {
                // This fragment itself contains OWNER and OWNER1 markers, so it is inserted first
                // and those markers are filled in by the replacements that follow.
                string schemaName =
                    @"
						<TR>
							<TD>&nbsp;Schema&nbsp;</TD>
							<TD>&nbsp;<!--OWNER-->&nbsp;</TD>
						</TR>
						<TR>
							<TD>&nbsp;Owner&nbsp;</TD>
							<TD>&nbsp;<!--OWNER1-->&nbsp;</TD>
						</TR>";
                // After this replace, the OWNER marker in the template exists only inside the
                // inserted rows, so the next replace on OWNER fills the schema cell.
                template.Replace("<!--OWNER-->", schemaName);

                // The schema branch needs the Sql2005Rule type to reach Schema, SchemaName and
                // OwningPrincipal.
                Sql2005Rule obj = (Sql2005Rule)SqlObject;

                // With no resolved schema object, the bare schema name is written as plain text
                // instead of a link.
                if (obj.Schema == null)
                {
                    template.Replace("<!--OWNER-->", obj.SchemaName);
                }
                else
                {
                    template.Replace("<!--OWNER-->", HtmlHelper.MakeObjectHrefByScriptingObject(obj.Schema, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));
                }

                // The owner is the owning principal if one is set, else the schema's owner, else
                // an empty name.
                string ownerPrincipal = string.Empty;
                if (obj.OwningPrincipal != null)
                {
                    ownerPrincipal = obj.OwningPrincipal.Name;
                }
                else if (obj.Schema != null)
                {
                    ownerPrincipal = obj.Schema.Owner;
                }
                // Builds a link to the matching user page, looked up by name among the database's
                // user objects.
                string userHref = HtmlHelper.MakeObjectHrefByName(
                    ownerPrincipal,
                    ObjectType.User,
                    m_database.Objects,
                    m_database.ObjectCollections[ObjectType.User],
                    SqlDatabaseObject.ObjectName(ownerPrincipal, options.DbOptions.OptionalItems.ShowDefaultOwner));
                template.Replace("<!--OWNER1-->", userHref);
            }
            else
            {
                // Without schemas, the single Owner row is inserted and then its OWNER marker is
                // filled with a link to the owning user.
                string ownerLink =
                    @"
						<TR>
							<TD>&nbsp;Owner&nbsp;</TD>
							<TD>&nbsp;<!--OWNER-->&nbsp;</TD>
						</TR>";
                template.Replace("<!--OWNER-->", ownerLink);
                string userHref = HtmlHelper.MakeObjectHrefByName(SqlObject.Owner,
                        ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User],
                        SqlDatabaseObject.ObjectName(SqlObject.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                template.Replace("<!--OWNER-->", userHref);
            }

            // Creation date is formatted by the application-wide date settings; the object id uses
            // the current culture.
            template.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(SqlObject.CreateDate));
            template.Replace("<!--ID-->", SqlObject.Id.ToString(CultureInfo.CurrentCulture));

            // These flags live on the database's shared scripting format provider, so they are set
            // only around the rule body call and set back to false right after it.
            m_database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = true;
            m_database.DbScripting.FormatProvider.Options.IgnoreComments = true;
            m_database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = true;

            // The rule body is turned into script text and colour-coded as one line for the rule
            // value cell.
            string value = Utilities.GetBodyAsScript(((SqlRule)SqlObject).Body.Body, false);
            template.Replace("<!--RULE_VALUE-->", ColorSql.Instance.ColorCodeTsqlWithoutNewLines(value));

            m_database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = false;
            m_database.DbScripting.FormatProvider.Options.IgnoreComments = false;
            m_database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = false;

            // Columns
            if (IsChecked(RuleOptionTypes.Columns))
            {
                // Each bound column becomes one table row: column name, parent object, column
                // description, data type and length.
                foreach (BoundColumn column in m_columns)
                {
                    prop.Append("<TR>\n");
                    prop.Append(HtmlHelper.TableCell(column.Name));

                    string res = "&nbsp;";
                    // The parent is looked up among documented objects by name and owner; when it
                    // is found, the row links to its page.
                    SqlDatabaseObject obj = m_database.GetObject(column.ParentName, column.ParentOwner);

                    if (obj != null)
                        res = HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner);
                    else
                        res = SqlObjectUtil.ObjectName(options.DbOptions.OptionalItems.ShowDefaultOwner, 
                            column.ParentOwner, column.ParentName);
                    
                    prop.Append(HtmlHelper.TableCell(res));
                 
                    prop.Append(HtmlHelper.TableCell(obj == null ? "&nbsp;" : obj.GetColumnDescription(column.Name)));
                    //use Length when Type is calculated (for example NVARCHAR).
                    prop.Append(HtmlHelper.TableCell(m_database.DataTypeString(column.Type)));                    
                    // Length is the value stored at reload time, which is already halved for nchar
                    // and nvarchar.
                    prop.Append(HtmlHelper.TableCell(column.Length.ToString(CultureInfo.InvariantCulture)));
                    prop.Append("</TR>\n");

                    // i counts the rows written, which becomes the TOTAL_COLUMNS figure.
                    ++i;
                }

                // prop stays empty only when there are no bound columns, so the block choice
                // follows whether any rows were written.
                HtmlHelper.SelectBlock(template, "COLUMNS", prop.Length == 0);
                template.Replace("<!--COLUMNS-->", prop.ToString());
                template.Replace("<!--TOTAL_COLUMNS-->", i.ToString(CultureInfo.CurrentCulture));
            }

            // Dependencies preserving HTML
            string htmlDependencies = GetDependencies(files);

            // GetDependencies returns ready HTML, which is inserted as it is.
            template.Replace("<!--DEPENDENCIES-->", htmlDependencies);
            // Extended templates
            ReplaceExtTemplate(template, options, files);

            // Definition
            template.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));
            // Template placeholders for extended parameters are resolved after every other
            // replacement, so any markers added above are also covered.
            HtmlHelper.ReplaceExtParametersTemplate(template);

            // Sections are disabled rather than removed from the template, and each section
            // follows its own option: Properties, the DDL performance setting, and for extended
            // properties both the global switch and the per-type option.
            HtmlHelper.DisableBlock(template, "PROPERTIES", !IsChecked(RuleOptionTypes.Properties));
            HtmlHelper.DisableBlock(template, "DDL", !m_database.CommonOptions.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(template, "EXTENDED_PROPERTIES", !m_database.CommonOptions.DbOptions.ExtProperties ||
                                                                     !IsChecked(RuleOptionTypes.ExtendedProperties));
            // The columns block is hidden when the Columns option is unchecked, or when it has no
            // rows and empty sections are not shown.
            var _cols = (!IsChecked(RuleOptionTypes.Columns) ||
                         (!m_database.CommonOptions.ShowEmptySections && prop.Length == 0));
            HtmlHelper.DisableBlock(template, "COLUMNS", _cols);
            // The custom tags block is always disabled on rule pages.
            HtmlHelper.DisableBlock(template, "CUSTOM_TAGS", true);

            // The page is written to this rule's own path, with header and footer text built from
            // server, database, type, owner and name.
            files.WriteResultFile(filePath, template.ToString(), new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), Owner, Name));
        }
        
        /// <summary>
        /// Checking whether the option for documenting exists
        /// </summary>
        /// <param name="option">checked option</param>
        /// <returns>Boolean exist or not</returns>
        private bool IsChecked(RuleOptionTypes option)
        {
            // Looks up the option by its enum name under this object's DictKey, matching the names
            // the constructor stored.
            return DbObjectOptionCollection.IsChecked(DictKey,
                                                                           option.ToString());
        }
        #endregion Methods
    }
    /// <summary>
    /// Collction of rules to be documented
    /// </summary>
    public class RuleCollection : ScriptingBaseCollection<Rule>
    {
        #region Constructors

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="db"></param>
        public RuleCollection(DbSnapshots.BaseDocDatabase db) : base(db)
        { }
        
        #endregion Constructors
        
        #region Properties

        /// <summary>
        /// Name of Object documenting
        /// </summary>
        public override string DocumentingString { get { return DocCommon.UpdateStrings(strings.DocumentingRules); } }

        /// <summary>
        /// Property is not applicable to this object type
        /// </summary>
        public override bool GroupedByFg { get { return false; } }

        /// <summary>
        /// Property is not applicable to this object type
        /// </summary>
        public override bool GroupedByPs { get { return false; } }

        /// <summary>
        /// Rules are schema based objects
        /// </summary>
        public override bool IsSchemaBased { get { return true; } }


        /// <summary>
        /// Name of Object realoading
        /// </summary>
        public override string ReloadingString { get { return DocCommon.UpdateStrings(strings.ReloadingRules); } }


        /// <summary>
        /// Minimum server version for this object
        /// </summary>
        public override SqlVersion StartCompatibility { get { return SqlVersion.SqlAzureV12; } }

        /// <summary>
        /// Type of object
        /// </summary>
        public override ObjectType Type { get { return ObjectType.Rule; } }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Procedure for documenting objects
        /// </summary>
        /// <param name="options">DocOptions object</param>
        /// <param name="files">Files directory</param>
        /// <param name="status">Document process status window</param>
        /// <param name="toc">Table of contents</param>
        /// <param name="index">Index file</param>
        /// <param name="glossary"></param>
        public override void Documenting(Options.DocOptions options, DocFiles files, StatusReporting status,
                                        ChmToc toc, ChmIndex index, Glossary glossary)
        {
            // Writes the rules list page and, on the way, each rule's own page, with a progress
            // step for every rule.
            Logger.Info("Documenting RuleCollection started.");
            string descr;
            StringBuilder template;
            string content = string.Empty;
            string row;
            // OWNERNAME is set once up front from UseSchema, so the column heading is filled even
            // when the collection is empty.
            template = new StringBuilder(Templates.Instance["rules.htm"]);

            template.Replace("<!--OWNERNAME-->", (Database.UseSchema ? "Schema" : "Owner"));


            // Only analyzable rules are counted and documented; total drives the progress bar, the
            // row count and the empty-section checks.
            int total = this.Cast<Rule>().Count(rule => rule.Analyzable);
            status.InitPartial(total);
            // Rows come out sorted by owner and then by name; for example, rules dbo.b, dbo.a and
            // x.a come out as dbo.a, dbo.b, x.a.
            foreach (Rule rule in this.Cast<Rule>()
                                    .Where(rule => rule.Analyzable)
                                    .OrderBy(s1 => s1.Owner)
                                    .ThenBy(s1 => s1.Name))
            {
                // The progress step comes before the cancel check, so cancelling throws
                // UserBrokenProcessException and stops the whole run without writing the list
                // page.
                status.NextPartial(false, SqlDatabaseObject.ObjectName(rule.Owner, rule.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                // check if user cancel process
                if (status.StopProcess)
                {
                    Logger.Info("Documenting rule's ended");
                    throw new UserBrokenProcessException();
                }

                // description column

                descr = rule.
                    GetExtPropSqlObject(options.DbOptions.ExtPropName);

                // The shared format provider flags are set only while the rule body is scripted
                // and set back to false before the next rule.
                Database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = true;
                Database.DbScripting.FormatProvider.Options.IgnoreComments = true;
                Database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = true;

                string value = Utilities.GetBodyAsScript(((SqlRule)rule.Obj).Body.Body, false);

                Database.DbScripting.FormatProvider.Options.IgnoreBoundDefaults = false;
                Database.DbScripting.FormatProvider.Options.IgnoreComments = false;
                Database.DbScripting.FormatProvider.Options.IgnoreExtendedProperties = false;

                // With schemas, the second column links to the rule's schema page; without them,
                // it links to the owning user.
                if (Database.UseSchema)
                {
                    template.Replace("<!--OWNERNAME-->", "Schema");
                    string schemaHref = HtmlHelper.MakeObjectHrefByName(
                        ((Sql2005Rule)rule.Obj).SchemaName,
                        ObjectType.Schema,
                        Database.Objects,
                        Database.ObjectCollections[ObjectType.Schema],
                        string.Empty);

                    string ruleHref = HtmlHelper.MakeObjectHref(rule, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner,
                        SqlDatabaseObject.ObjectName(rule.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    // A row holds the rule link, the schema link, the extended property
                    // description and the colour-coded rule body.
                    row = HtmlHelper.MakeRow(new[] { ruleHref, schemaHref, descr, ColorSql.Instance.ColorCodeTsqlWithoutNewLines(value) } );
                }
                else
                {
                    template.Replace("<!--OWNERNAME-->", "Owner");
                    string rultHref = HtmlHelper.MakeObjectHref(rule, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner,
                        SqlDatabaseObject.ObjectName(rule.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    // owner hyperlink
                    string ownerHref = HtmlHelper.MakeObjectHrefByName(rule.Obj.Owner,
                        ObjectType.User, Database.Objects, Database.ObjectCollections[ObjectType.User],
                        string.Empty);
                    row = HtmlHelper.MakeRow(new[] { rultHref, ownerHref, descr, ColorSql.Instance.ColorCodeTsqlWithoutNewLines(value) });
                }

                // Rows are joined in sorted order, and the same row HTML is passed to the table of
                // contents.
                content += row;
                // table of contents
                toc.AddObject(rule.Name, rule.Url, string.Empty, string.Empty, rule.Owner, ObjectType.Rule, row);
                // result file for object
                HtmlFilesRelations.Instance.Enter();
                // Enter and Leave bracket each rule's page so that file links are tracked for that
                // one page.
                rule.Documenting(options, files, index, glossary);
                HtmlFilesRelations.Instance.Leave();
            }
            // The list block is switched on total == 0, and it is also disabled when there are no
            // rules and empty sections are not shown.
            HtmlHelper.SelectBlock(template, "RULES", total == 0);
            if (!options.ShowEmptySections)
                HtmlHelper.DisableBlock(template, "RULES", total == 0);
            // replace headers
            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            // Header links point to the datatypes, defaults and database overview pages, each
            // added through MakeOptionalHref.
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            template.Replace("<!--ROW_LIST-->", content);
            template.Replace("<!--TOTAL_ROWS-->", total.ToString(CultureInfo.CurrentCulture));
            template.Replace("<!--HREF_DATATYPES-->", HtmlHelper.MakeOptionalHref("datatypes.htm", "Datatypes", options));
            template.Replace("<!--HREF_DEFAULTS-->", HtmlHelper.MakeOptionalHref("defaults.htm", "Defaults", options));
            template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
            // root table of contents item
            toc.MakeRoot("Rules", "2000Rules", files.GetDbUrl("rules.htm"), ObjectType.Rule);
            // results file
            TopBottomContent tb = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName,
                                                       SqlObjectUtil.GetObjectTypeString(ObjectType.Rule), string.Empty, string.Empty);
            // The list page always goes to rules.htm in the database folder, after the
            // table-of-contents root item for rules is made.
            files.WriteResultFile(files.GetDbPath("rules.htm"), template.ToString(), tb);

            Logger.Info("Documenting RuleCollection finished successfully.");
        }
        /// <summary>
        /// Make pages by FileGroup
        /// </summary>
        /// <param name="tree">Tree of nodes</param>
        /// <param name="owner">Owner filter</param>
        /// <param name="options">Options object</param>
        /// <param name="files">Docfiles object</param>
        /// <returns>Created file or empty string</returns>
        public override string PageByFileGroup(ChmTocNode tree, string owner, Options.DocOptions options, DocFiles files)
        {
            // Rules are not split by file group, so no page is made and an empty name is returned.
            return string.Empty;
        }

        /// <summary>
        /// Rule collection per owner
        /// </summary>
        /// <param name="tree">Tree of nodes</param>
        /// <param name="owner">Owner filter</param>
        /// <param name="options">Options object</param>
        /// <param name="files">Docfiles object</param>
        /// <returns>Created file or empty string</returns>
        public override string PageByOwner(ChmTocNode tree, string owner, Options.DocOptions options, DocFiles files)
        {
            // Builds a rules page for a single owner or schema from the prepared node tree instead
            // of from this collection's own items.
            StringBuilder template = new StringBuilder(Templates.Instance["rules.htm"]);
            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            template.Replace("<!--OWNERNAME-->", (Database.UseSchema ? "Schema" : "Owner"));
            // The RULES table rows come from the tree nodes, not from a loop over rules.
            Utilities.MakeContentTable(template, tree, "RULES");
            template.Replace("<!--HREF_DATATYPES-->", HtmlHelper.MakeOptionalHref("datatypes.htm", "Datatypes", options));
            template.Replace("<!--HREF_DEFAULTS-->", HtmlHelper.MakeOptionalHref("defaults.htm", "Defaults", options));
            template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

            // root file
            string fileName = Utilities.GetFileName("rules.htm", owner, "owner");
            // The file name is derived from rules.htm and the owner, and that name is returned so
            // the caller can link to the page.
            string path = files.GetDbPath(fileName);
            TopBottomContent tb = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName,
                                                       string.Empty, string.Empty, string.Empty);
            files.WriteResultFile(path, template.ToString(), tb);
            return fileName;
        }
        /// <summary>
        /// Make pages by partition scheme
        /// </summary>
        /// <param name="tree">Tree of nodes</param>
        /// <param name="owner">Owner filter</param>
        /// <param name="options">Options object</param>
        /// <param name="files">Docfiles object</param>
        /// <returns>Created file or empty string</returns>
        public override string PageByPartitionScheme(ChmTocNode tree, string owner, Options.DocOptions options,
            DocFiles files)
        {
            // Rules are not grouped by partition scheme, so no page is made.
            return string.Empty;
        }

        /// <summary>
        /// Procedure for RuleCollection reloading
        /// </summary>
        /// <param name="db">Connection to the SQL Server</param>
        /// <param name="objects">Object list</param>
        /// <param name="status">Document process status window</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            // Loads base metadata, then for each rule rebuilds its bound column list from the
            // system catalog tables.
            Logger.Info("Loading RuleCollection Metadata started.");
            base.ReloadMetadata(db, objects, status);
            // The progress range is the full Count, since every rule is reloaded, not only
            // analyzable ones.
            status.InitPartial(Count);
            foreach (Rule rule in this)
            {
                string objName = SqlDatabaseObject.ObjectName(rule.Owner, rule.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner);
                status.NextPartial(true, string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject, objName));
                // check if user cancel process
                if (status.StopProcess)
                {
                    Logger.Info("Loading rule's metadata ended");
                    throw new UserBrokenProcessException();
                }

                // The column list is cleared for every rule, so when the Columns option is off
                // each rule ends up with no columns.
                rule.Columns.Clear();
                if (Database.CommonOptions.DbOptions.RuleOptions.Columns)
                {
                    // The query selects the columns whose domain equals the rule's object id,
                    // which are the columns bound to that rule, together with their type names and
                    // lengths.
                    const string sqlColumns = @"select syscolumns.name cname,syscolumns.id id,syscolumns.length length,systypes.name tname from syscolumns inner join systypes on syscolumns.xusertype = systypes.xusertype where syscolumns.domain = {0}";
                    // All catalog queries go through one shared mutex; the inner lock on the same
                    // object below is re-entrant for this thread.
                    lock (DbMutex.Mutex)
                    {
                        using (
                            DataTable tableColumns = db.ExecuteQuery(string.Format(CultureInfo.InvariantCulture,
                                                                                   sqlColumns, rule.Obj.Id))
                            )
                        {
                            // Each result row becomes one BoundColumn, and it is added even if a
                            // step below fails and leaves some fields unset.
                            foreach (DataRow row in tableColumns.Rows)
                            {
                                BoundColumn column = new BoundColumn();
                                int parentId = Convert.ToInt32(row["id"], CultureInfo.InvariantCulture);
                                // The parent table is first looked up among the objects already
                                // scripted, keyed by the object id from the row.
                                Scripting.SqlObject parentObj = Database.DbScripting.GetTopObjectById(parentId);

                                // If the parent is not among the scripted objects, its name and
                                // owner are read directly from sysobjects joined to sysusers.
                                if (parentObj == null)
                                {
                                    try
                                    {
                                        DataTable parentObjInfo;
                                        lock (DbMutex.Mutex)
                                        {
                                            parentObjInfo = db.ExecuteQuery(string.Format(CultureInfo.InvariantCulture,
                                                "select o.name, u.name from sysobjects o inner join sysusers u "
                                                + " on o.uid = u.uid where o.id = {0}", parentId));
                                        }
                                        // If the query returns no rows, this throws; the catch
                                        // only logs it, and the column keeps an unset parent.
                                        column.ParentName = parentObjInfo.Rows[0][0].ToString();
                                        column.ParentOwner = parentObjInfo.Rows[0][1].ToString();
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Error("Loading RuleCollection metadata failed:");
                                        Logger.Exception(ex);
                                    }
                                }
                                else
                                {
                                    // A scripted parent supplies the name and owner without
                                    // another query.
                                    column.ParentName = parentObj.Name;
                                    column.ParentOwner = parentObj.Owner;
                                }
                                try
                                {
                                    // A column row with an empty name gets the name @Return.
                                    column.Name = row["cname"].ToString();
                                    if (String.IsNullOrEmpty(column.Name))
                                        column.Name = "@Return";
                                    // syscolumns.length counts bytes; nchar and nvarchar use two
                                    // bytes per character, so the length is halved, for example
                                    // 100 becomes 50.
                                    column.Length = Convert.ToUInt32(row["length"], CultureInfo.InvariantCulture);
                                    column.Type = row["tname"].ToString();
                                    if (String.Compare(column.Type, "nchar", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(column.Type, "nvarchar", StringComparison.OrdinalIgnoreCase) == 0)
                                        column.Length /= 2;
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Loading RuleCollection metadata failed:");
                                    Logger.Exception(ex);
                                }

                                // The column is added after both try blocks, so failed fields are
                                // logged but the entry still appears on the rule page.
                                rule.Columns.Add(column);                                
                            }
                        }
                    }
                }
            }
            // This is logged only when every rule was processed without cancellation.
            Logger.Info("Loading RuleCollection metadata finished successfully.");
        }

        #endregion Methods
    }
}
