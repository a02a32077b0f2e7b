/*
 * Builds the HTML documentation page for one database table, and gathers optional per-table and
 * per-column statistics by querying SQL Server directly. The constructor registers a shared list
 * of table section options under the object's dictionary key only once, and IsChecked reads those
 * flags back, so every later show-or-hide decision uses the same settings. Documenting fills a
 * page template section by section and calls the private Dump helpers, which edit the same
 * template; DumpRelationships also writes one page per foreign key and a relationships_on page.
 * ColumnStatistic and TableStatistic run their own T-SQL under a shared lock and return null on
 * any failure, while Documenting reads the Indexes and ObjColumnStatistics lists, which must be
 * filled before it runs.
 */
using SelsaRen.Common.Db.Query;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.ERModeler.Wrapper;
using SelsaRen.Common.MsSQL.dbo;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.TableStatistic.HeatMap;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class Table : SqlDatabaseObject
    {
        /// <summary>
        /// Extra per-index details (description, length, and the indexed constraint's column list
        /// and fill factor), keyed by index name with case-insensitive matching, so an entry stored
        /// as "PK_Orders" is found for "pk_orders". Documenting looks up primary keys, unique
        /// constraints, regular, columnstore, XML and full-text indexes here with TryGetValue; a
        /// missing entry leaves the description and fill factor cells empty and shows a length of
        /// 0.
        /// </summary>
        public SortedList<string, Index> Indexes { get; } = new SortedList<string, Index>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Per-column text statistics keyed by column name with the default string comparer, so
        /// unlike Indexes the lookups are case-sensitive. Documenting reads it through the indexer
        /// when statistical data analysis is on, and that indexer throws for an absent key, so
        /// every column name must be present then; an entry whose value is null is allowed and is
        /// simply skipped and not counted.
        /// </summary>
        public SortedList<string, ColumnStat> ObjColumnStatistics { get; } = new SortedList<string, ColumnStat>();

        /// <summary>
        /// Section options are shared per DictKey: only the first Table built for a key creates the
        /// list, and later instances with the same key reuse that list as it stands, even if the
        /// database's table dump options have changed since. Each TableOptionTypes value takes its
        /// Checked state from the matching DumpTableOptions flag and its display text from
        /// GuiStrings, in the order Enum.GetValues returns, which is ascending underlying value.
        /// </summary>
        public Table(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
        {
            if (!DbObjectOptionCollection.Contains(DictKey))
            {
                List<DbObjectOption> options = new List<DbObjectOption>();
                // Any enum value without a case below falls to default, gets a null option and is
                // left out of the list, so adding a new TableOptionTypes member also needs a case
                // here for it to be registered.
                foreach (TableOptionTypes optionNameType in Enum.GetValues(typeof(TableOptionTypes)))
                {
                    DumpTableOptions dumpOptions = m_database.CommonOptions.DbOptions.TableOptions;
                    // Checked starts true, but every named case overwrites it with the stored dump
                    // option, so the initial value only matters for a case that forgets to set it.
                    DbObjectOption option = new DbObjectOption { Name = optionNameType.ToString(), Checked = true };
                    switch (optionNameType)
                    {
                        case TableOptionTypes.Checks:
                            option.Checked = dumpOptions.Checks;
                            option.Display = GuiStrings.ChecKs;
                            break;
                        case TableOptionTypes.Collations:
                            option.Checked = dumpOptions.Collations;
                            option.Display = GuiStrings.CoLlations;
                            break;
                        case TableOptionTypes.Columns:
                            option.Checked = dumpOptions.Columns;
                            option.Display = GuiStrings.ColuMns;
                            break;
                        case TableOptionTypes.CreationOptions:
                            option.Checked = dumpOptions.CreationOptions;
                            option.Display = GuiStrings.CreationOptiOns;
                            break;
                        case TableOptionTypes.ExplicitIndexes:
                            option.Checked = dumpOptions.ExplicitIndexes;
                            option.Display = GuiStrings.ExplicitIndexes;
                            break;
                        case TableOptionTypes.ExplicitRelationships:
                            option.Checked = dumpOptions.ExplicitRelationships;
                            option.Display = GuiStrings.ExplicitRelationships;
                            break;
                        case TableOptionTypes.ExplicitStatistics:
                            option.Checked = dumpOptions.ExplicitStatistics;
                            option.Display = GuiStrings.ExplicitStatistics;
                            break;
                        case TableOptionTypes.ExplicitTriggers:
                            option.Checked = dumpOptions.ExplicitTriggers;
                            option.Display = GuiStrings.ExplicitTriggers;
                            break;
                        case TableOptionTypes.ExtendedProperties:
                            option.Checked = dumpOptions.ExtendedProperties;
                            option.Display = GuiStrings.ExtendedProperties;
                            break;
                        case TableOptionTypes.Identity:
                            option.Checked = dumpOptions.Identity;
                            option.Display = GuiStrings.IdentityY;
                            break;
                        case TableOptionTypes.Indexes:
                            option.Checked = dumpOptions.Indexes;
                            option.Display = GuiStrings.IndexesX;
                            break;
                        case TableOptionTypes.OptionsSection:
                            option.Checked = dumpOptions.OptionsSection;
                            option.Display = GuiStrings.OpTionsSection;
                            break;
                        case TableOptionTypes.Permissions:
                            option.Checked = dumpOptions.Permissions;
                            option.Display = GuiStrings.PerMissions;
                            break;
                        case TableOptionTypes.Properties:
                            option.Checked = dumpOptions.Properties;
                            option.Display = GuiStrings.Properties;
                            break;
                        case TableOptionTypes.Relationships:
                            option.Checked = dumpOptions.Relationships;
                            option.Display = GuiStrings.RelaTionships;
                            break;
                        case TableOptionTypes.StatisticalDataAnalysis:
                            option.Checked = dumpOptions.StatisticalDataAnalysis;
                            option.Display = GuiStrings.StatisticalDataAnalysisA;
                            break;
                        case TableOptionTypes.Statistics:
                            option.Checked = dumpOptions.Statistics;
                            option.Display = GuiStrings.StatIstics;
                            break;
                        case TableOptionTypes.Triggers:
                            option.Checked = dumpOptions.Triggers;
                            option.Display = GuiStrings.TriggersG;
                            break;
                        default:
                            option = null;
                            break;
                    }

                    if (option != null)
                    {
                        options.Add(option);
                    }
                }
                // Adding under DictKey is exactly what the Contains test above checks, so a second
                // Table with the same key skips this whole block.
                DbObjectOptionCollection.Add(DictKey, options);
            }
        }

        /// <summary>
        /// Size figures arrive from outside as ready text and are printed only when the
        /// ExtraAttributes performance option is on; Rows below is printed on every page.
        /// </summary>
        public string DataSize { get; set; }
        public string IndexSize { get; set; }

        /// <summary>
        /// A new permission set is built on every read from fixed flags, so the result is the same
        /// for every table and does not depend on any option.
        /// </summary>
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                return PermissionObjectSet.SetCheck(true, true, true, true, true, true, false, true, true, true, true, false, false);
            }
        }
        public string Rows { get; set; }
        public TableStat Stat { get; set; }

        /// <summary>
        /// Measures text lengths in one character column by sending a single T-SQL batch that looks
        /// up the column's type and then builds and runs a dynamic SELECT over the table. It
        /// returns null when the query throws, when no row is read or when the reader comes back
        /// closed; otherwise the result carries the type text plus average, minimum, maximum and
        /// usage rating as strings, with NULL measures left unset. The result's Table value is the
        /// quote-doubled name, not the raw argument.
        /// </summary>
        public static ColumnStat ColumnStatistic(string owner, string table, string column, MsSQLConnection db)
        {
            ColumnStat columnInfo = null;
            // Single quotes are doubled before the name is embedded in SQL text, so O'Brien
            // becomes O''Brien; this doubled form is also what GetDivider inspects and what the
            // returned ColumnStat keeps as its Table.
            table = table.Replace("'", "''");
            StringBuilder str = new StringBuilder();
            // Picks the delimiter for the @tbl literal: a double quote when the name holds a quote
            // or a dot, otherwise a single quote, so Orders becomes 'Orders' and sales.q1 becomes
            // "sales.q1". Double-quoted text is a string literal here only because the batch
            // starts with quoted_identifier off.
            string divider = GetDivider(table);

            // QUOTED_IDENTIFIER OFF makes double-quoted values string literals, NOCOUNT ON keeps
            // row-count messages from the setup statements out of the reader, and ANSI_WARNINGS
            // OFF silences warnings from aggregates over NULL values; quoted_identifier is
            // switched back on as the last statement of the batch.
            str.Append("set quoted_identifier off\n");
            str.Append("SET NOCOUNT ON\n");
            str.Append("SET ANSI_WARNINGS OFF\n");
            str.Append("DECLARE @str varchar(8000)\n");
            str.Append("DECLARE @tbl varchar(50)\n");
            str.Append("DECLARE @tbl_full varchar(100)\n");
            str.Append("DECLARE @col varchar(65)\n");
            str.Append("DECLARE @type char(17)\n");
            str.Append($"SET @tbl = {divider}{table}{divider}\n");
            // @tbl_full is the bracketed owner and table, for example [dbo].[Orders], used as the
            // FROM target and as the col_length argument, while @tbl holds the bare name for the
            // sysobjects lookup; the owner and column get the same quote doubling as the table.
            str.Append($"SET @tbl_full = '[{owner?.Replace("'", "''")}].[{table}]'\n");
            str.Append($"SET @col = '{column?.Replace("'", "''")}'\n");
            // @type is set only when the column's system type is char, varchar, nchar or nvarchar,
            // as the type name plus its precision, for example varchar(50); Documenting later
            // rewrites a -1 in this text as max. For any other type @type stays NULL, the built
            // statement becomes NULL under the usual null concatenation and no row is read, so the
            // method returns null.
            str.Append("SELECT @type = dbo.systypes.name + '(' + CONVERT(varchar(4), dbo.syscolumns.prec)+ ')'\n");
            str.Append("FROM dbo.sysobjects INNER JOIN\n");
            str.Append("dbo.syscolumns ON dbo.sysobjects.id = dbo.syscolumns.id INNER JOIN\n");
            str.Append("dbo.systypes ON dbo.syscolumns.xtype = dbo.systypes.xtype\n");
            str.Append("WHERE (dbo.sysobjects.name = @tbl) AND (dbo.syscolumns.name = @col) AND\n");
            str.Append("(dbo.sysobjects.xtype = 'U') AND (dbo.systypes.name IN (N'char', N'varchar', N'nchar', N'nvarchar'))\n");
            // The dynamic SELECT returns five columns in a fixed order that the reader relies on
            // by position: DataType, Avg Length, Min Length, Max Length and Column Usage Rating.
            // Avg Length is sum(len) divided by count(*) in integer arithmetic, so lengths 3, 4
            // and 6 give 13/3 = 4; count(*) includes rows whose value is NULL while sum skips
            // them, and len ignores trailing spaces.
            str.Append("SET @str = 'select ' +\n");
            str.Append("'''' + @type + '''' + ' as [DataType], ((select sum(len( [' + @col + '] )) from ' + @tbl_full + ' ) / (select count(*) from ' +\n");
            str.Append("@tbl_full + ' )) as [Avg Length],\n");
            str.Append("(select min(len( [' + @col + '] )) from ' + @tbl_full + ' ) as [Min Length],\n");
            str.Append("(select max(len( [' + @col + '] )) from ' + @tbl_full + ' ) as [Max Length],\n");
            // The usage rating divides the longest value by col_length, the declared size of the
            // column, both converted to decimal(10,3) so the division is not integer: a
            // varchar(50) column whose longest value has 20 characters rates about 0.4.
            str.Append("(select CONVERT(decimal(10,3), max(len( [' + @col + '] ))) / CONVERT(decimal(10,3),(col_length( ' + '''' + @tbl_full + '''' + ',' + '''' + @col\n");
            str.Append("+ '''' + '))) from ' + @tbl_full + ' ) as [Column Usage Rating]'\n");
            str.Append("EXEC (@str)\n");
            str.Append("set quoted_identifier on\n");
            try
            {
                var cmd = db.Connection.CreateCommand();
                cmd.CommandText = str.ToString();
                Microsoft.Data.SqlClient.SqlDataReader reader;
                // Only starting the reader happens under the shared DbMutex lock, which serializes
                // command execution with other code using the same mutex; the row is read after
                // the lock is released.
                lock (DbMutex.Mutex)
                {
                    reader = cmd.ExecuteReader();
                }
                if (!reader.IsClosed)
                {
                    if (reader.Read())
                    {
                        columnInfo = new ColumnStat();
                        columnInfo.Owner = owner;
                        columnInfo.Table = table;
                        columnInfo.Name = column;
                        columnInfo.ColumnType = reader.GetString(0);
                        // The four measures can be NULL, for example when every value in the
                        // column is NULL, and are then left unset; otherwise they are stored
                        // through the value's ToString, so the decimal rating keeps the scale the
                        // server returns.
                        if (!reader.IsDBNull(1))
                            columnInfo.Average = reader.GetValue(1).ToString();
                        if (!reader.IsDBNull(2))
                            columnInfo.Min = reader.GetValue(2).ToString();
                        if (!reader.IsDBNull(3))
                            columnInfo.Max = reader.GetValue(3).ToString();
                        if (!reader.IsDBNull(4))
                            columnInfo.UsageRating = reader.GetValue(4).ToString();
                    }
                    reader.Close();
                }
            }
            catch (Exception)
            {
                // Any error, whether from the connection, the SQL or the reading, turns into a
                // null result, so callers cannot tell a failed query from a column that produced
                // no row.
                columnInfo = null;
            }
            return columnInfo;
        }

        /// <summary>
        /// Renders the table's page: picks a template, adds the table and its section anchors to
        /// the help index, then replaces each &lt;!--...--&gt; placeholder with generated HTML rows
        /// and shows or hides named blocks according to the table options, the performance options
        /// and whether each section has content. Relationships, data model, identity and
        /// permissions come from helpers that edit the same template, and DumpRelationships also
        /// writes its own pages. The page is written to Path last, so every Replace must happen
        /// before WriteResultFile.
        /// </summary>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            int columnCount;
            StringBuilder template;
            StringBuilder dependents = new StringBuilder();
            string constraintContent = string.Empty;
            string returnOnlyColumns = string.Empty;
            string data;
            string r;
            StringBuilder analysis = new StringBuilder(string.Empty);
            StringBuilder fulltextIndex;
            // Obj is cast once to the general table type and then to each version-specific
            // subtype; a subtype variable is null whenever the scripting object is not of that
            // type, and later sections test these variables to add version-only rows.
            SelsaRen.Common.Scripting.SqlTable table = Obj as SelsaRen.Common.Scripting.SqlTable;
            SelsaRen.Common.Scripting.Sql2005Table table2005 = table as SelsaRen.Common.Scripting.Sql2005Table;
            SelsaRen.Common.Scripting.Sql2008Table table2008 = table as SelsaRen.Common.Scripting.Sql2008Table;
            SelsaRen.Common.Scripting.Sql2012Table table2012 = table as SelsaRen.Common.Scripting.Sql2012Table;
            SelsaRen.Common.Scripting.Sql2014Table table2014 = table as SelsaRen.Common.Scripting.Sql2014Table;
            string extPropTableColumn;
            // The same ExtraAttributes flag later adds the computed, default, row GUID, sparse and
            // computed-text cells to each column row and the creation date and size rows to the
            // properties, so the template chosen here and those extra cells are switched together.
            if (options.DbOptions.PerformanceIntensive.ExtraAttributes)
            {
                template = new StringBuilder(Templates.Instance["table_extra_attributes.htm"]);
            }
            else
            {
                template = new StringBuilder(Templates.Instance["table.htm"]);
            }
            string refer = Url;
            string path = Path;
            // Index
            index.AddElement(table.Name + " table", refer);
            // Help index entries: the table node, then one child per section, each pointing at an
            // anchor in the page such as refer#columns. Most children follow the table's own
            // section options, while dependencies and ddl follow the database performance options;
            // the anchor names must match those in the template for the links to land.
            index.AddStartChild();
            if (IsChecked(TableOptionTypes.Properties))
            {
                index.AddElement("properties", refer + "#properties");
            }
            if (IsChecked(TableOptionTypes.Columns))
            {
                index.AddElement("columns", refer + "#columns");
            }
            if (IsChecked(TableOptionTypes.Indexes))
            {
                index.AddElement("indexes", refer + "#indexes");
            }
            if (IsChecked(TableOptionTypes.Statistics))
            {
                index.AddElement("statistics", refer + "#statistics");
            }
            if (IsChecked(TableOptionTypes.Checks))
            {
                index.AddElement("checks", refer + "#checks");
            }
            if (IsChecked(TableOptionTypes.Identity))
            {
                index.AddElement("identity", refer + "#identity");
            }
            if (IsChecked(TableOptionTypes.Relationships))
            {
                index.AddElement("relationships", refer + "#relationships");
            }
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement("dependencies", refer + "#dependencies");
            }
            if (IsChecked(TableOptionTypes.Permissions))
            {
                index.AddElement("permissions", refer + "#permissions");
            }
            if (IsChecked(TableOptionTypes.OptionsSection))
            {
                index.AddElement("options", refer + "#options");
            }
            if (IsChecked(TableOptionTypes.CreationOptions))
            {
                index.AddElement("creationoptions", refer + "#creationoptions");
            }
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement("ddl", refer + "#ddl");
            }
            if (IsChecked(TableOptionTypes.StatisticalDataAnalysis))
            {
                index.AddElement("column_statistics", refer + "#column_statistics");
            }
            index.AddLastChild();
            // ExtProp
            extPropTableColumn = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(TableOptionTypes.ExtendedProperties));

            // The table-level extended property text, limited by the ExtendedProperties table
            // option, is handed to the helper with the template before the other placeholders are
            // replaced.
            HtmlHelper.PrepareMainExtPropertyString(template, extPropTableColumn, files, true);

            string creationDate = DocAppOptions.Instance.FormatDate(table.CreateDate);
            // Pages documented at the SQL Server 2000 level label the owner column Owner; every
            // other level labels it Schema.
            if (m_database.DocumentingCompatibilityLevel == SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.Sql2000)
            {
                template.Replace("<!--SCHEMA-->", "Owner");
            }
            else
            {
                template.Replace("<!--SCHEMA-->", "Schema");
            }

            template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            template.Replace("<!--TABLE_NAME-->", table.Name);
            template.Replace("<!--TABLE_NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // DDL is generated and color-coded for every table; whether it is shown is decided
            // near the end by the DDL block toggle.
            template.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));
            // Properties Section
            StringBuilder tableProperties = new StringBuilder();
            // With schemas, the page shows a link to the schema and, for 2005-type tables, an
            // owner taken from the owning principal, falling back to the schema's owner and then
            // to an empty name, plus the replication flag. Without schemas only an owner row,
            // linked among users, is written.
            if (m_database.UseSchema)
            {
                string href = HtmlHelper.MakeObjectHrefByName(table.Owner, ObjectType.Schema, m_database.Objects, m_database.ObjectCollections[ObjectType.Schema], SqlDatabaseObject.ObjectName(table.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Schema&nbsp;", href }));
                if (table2005 != null)
                {
                    string tblOwner = string.Empty;
                    if (table2005.OwningPrincipal != null)
                    {
                        tblOwner = table2005.OwningPrincipal.Name;
                    }
                    else if (table2005.Schema != null)
                    {
                        tblOwner = table2005.Schema.Owner;
                    }

                    string hrefOwner = HtmlHelper.MakeObjectHrefByName(tblOwner, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], SqlDatabaseObject.ObjectName(tblOwner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                    tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Owner&nbsp;", hrefOwner }));
                    tableProperties.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;Table is&nbsp;replicated&nbsp;", table2005.IsReplicated, false));
                }
            }
            else
            {
                string hrefOwner = HtmlHelper.MakeObjectHrefByName(table.Owner, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], SqlDatabaseObject.ObjectName(SqlObject.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Owner&nbsp;", hrefOwner }));
            }

            if (options.DbOptions.PerformanceIntensive.ExtraAttributes)
            {
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Creation&nbsp;date&nbsp;", creationDate }));
            }
            // The object id is formatted with the current culture, so digit grouping follows the
            // machine running the documenter.
            tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;ID&nbsp;", table.Id.ToString(CultureInfo.CurrentCulture) }));
            // The file group name is resolved against the partition scheme collection with empty
            // display text; a table without a file group passes an empty name.
            r = HtmlHelper.MakeObjectHrefByName(table.FileGroup != null ? table.FileGroup.Name : string.Empty, ObjectType.PartitionScheme, m_database.Objects, m_database.ObjectCollections[ObjectType.PartitionScheme], string.Empty);
            tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Located&nbsp;on&nbsp;", r }));
            if (options.DbOptions.PerformanceIntensive.ExtraAttributes)
            {
                // Both sizes are the preset strings printed as they are; nothing here converts or
                // checks their units.
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Data&nbsp;size&nbsp;KB&nbsp;", DataSize }));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Index&nbsp;size&nbsp;KB&nbsp;", IndexSize }));
            }
            tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Rows&nbsp;", Rows }));
            // Each version-specific subtype adds its own group of rows; a table object that passes
            // several of these casts gets every matching group.
            if (table2008 != null)
            {
                tableProperties.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;ChangeTrackingEnabled&nbsp;", table2008.ChangeTrackingEnabled, false));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;FileStreamFileGroup&nbsp;", table2008.FileStreamFileGroup }));
                // The FileStream partition scheme comes from the first SQL Server 2008 index that
                // has a non-empty one; if none has one, the cell is empty.
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;FileStreamPartitionScheme&nbsp;", (table2008.Indexes.OfType<Sql2008Index>().Select(i => i.FileStreamPartitionScheme).FirstOrDefault(n => !string.IsNullOrEmpty(n)) ?? string.Empty) }));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;LockEscalation&nbsp;", table2008.LockEscalation }));
                tableProperties.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;TrackColumnsUpdatedEnabled&nbsp;", table2008.TrackColumnsUpdatedEnabled, false));
            }
            if (table2012 != null)
            {
                // Filetable rows are added for every 2012-type table, whether or not it is a
                // filetable, so the values are printed as they come from the scripting object.
                tableProperties.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;Table is filetable&nbsp;", table2012.IsFileTable, false));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Filetable directory&nbsp;", table2012.FiletableDirectory }));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Filetable collate&nbsp;", table2012.FiletableCollation }));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Filetable primary key&nbsp;", table2012.PrimaryKeyName }));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Filetable streamid unique&nbsp;", table2012.StreamIdUniqueConstraintName }));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Filetable fullpath unique&nbsp;", table2012.FullPathUniqueConstraintName }));
                tableProperties.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;Filetable is enabled&nbsp;", table2012.IsFiletableEnabled, false));
            }

            if (table2014 != null)
            {
                tableProperties.Append(HtmlHelper.MakeBoolRow2Left("&nbsp;Is memory optimized&nbsp;", table2014.IsMemoryOptimized, false));
                tableProperties.Append(HtmlHelper.MakeRow(new string[] { "&nbsp;Durability&nbsp;", table2014.Durability }));
            }

            template.Replace("<!--PROPERTIESDATA-->", tableProperties.ToString());
            // Creation Options Section
            StringBuilder tableCreationOptions = new StringBuilder();
            // Each creation setting is shown as ON or OFF from the scripted table's flags, with no
            // version check.
            tableCreationOptions.Append(HtmlHelper.MakeRow(new string[] { "QUOTED_IDENTIFIER", (table.IsQuotedIdentifierOn) ? "ON" : "OFF" }));
            tableCreationOptions.Append(HtmlHelper.MakeRow(new string[] { "ANSI_NULLS", (table.IsAnsiNullsOn) ? "ON" : "OFF" }));
            tableCreationOptions.Append(HtmlHelper.MakeRow(new string[] { "ANSI_PADDING", (table.IsAnsiPaddingOn) ? "ON" : "OFF" }));
            template.Replace("<!--OVERCREATIONOPTIONS-->", tableCreationOptions.ToString());
            // Options Section
            StringBuilder tableOptions = new StringBuilder();
            // Bulk-load locking, the text-in-row limit and out-of-row large values come from the
            // 2005 table object at compatibility 2005 or later, and on Azure only when the object
            // is a 2005 table; in every other case OFF and 0 are printed and the options table
            // stays empty. At 2005 and later levels the scripting object must therefore be a 2005
            // table, since no null test guards this branch.
            if (m_database.DocumentingCompatibilityLevel >= SqlVersion.Sql2005 ||
                (m_database.DocumentingCompatibilityLevel == SqlVersion.SqlAzure && table2005 != null))
            {
                template.Replace("<!--BULKLOAD-->", (table2005.LockOnBulkLoad) ? "ON" : "OFF");
                template.Replace("<!--TEXTINROW-->", table2005.TextInRowLimit.ToString(CultureInfo.CurrentCulture));
                tableOptions.Append(HtmlHelper.MakeRow(new string[] { "Large value types out of row", (table2005.LargeValueTypesOutOfRow) ? "ON" : "OFF" }));
            }
            else
            {
                template.Replace("<!--BULKLOAD-->", "OFF");
                template.Replace("<!--TEXTINROW-->", "0");
            }
            template.Replace("<!--OVEROPTIONS-->", tableOptions.ToString());
            // Columns Section
            columnCount = 0;
            // Counts the column statistics rows actually added; this count, not the number of
            // columns, decides whether the column statistics block is shown.
            int statisticalColumnCount = 0;
            foreach (SelsaRen.Common.Scripting.SqlColumn column in table.Columns)
            {
                SelsaRen.Common.Scripting.Sql2005Column column2005;
                string xmlInfo;
                string dataType;
                uint maxLength;
                // When statistical analysis is on, each column adds an analysis row from
                // ObjColumnStatistics if its entry is not null; a -1 in the type text becomes max,
                // so nvarchar(-1) is shown as nvarchar(max).
                if (options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis)
                {
                    ColumnStat columnInfo = ObjColumnStatistics[column.Name];
                    if (columnInfo != null)
                    {
                        analysis.Append("<TR>\n");
                        analysis.Append(HtmlHelper.TableCell(columnInfo.Name));
                        analysis.Append(HtmlHelper.TableCell(columnInfo.ColumnType.Replace("-1", "max")));
                        analysis.Append(HtmlHelper.TableCell(columnInfo.Average));
                        analysis.Append(HtmlHelper.TableCell(columnInfo.Min));
                        analysis.Append(HtmlHelper.TableCell(columnInfo.Max));
                        analysis.Append(HtmlHelper.TableCell(columnInfo.UsageRating));
                        analysis.Append("</TR>\n");
                        statisticalColumnCount++;
                    }
                }
                // Each column row starts with three marker cells: primary key image, identity
                // image and foreign key image, each with an empty pre element as filler when the
                // flag is off. The ExcludeEmptyColumn calls below are paired with the identity and
                // foreign-key header placeholders, so this cell order goes together with them.
                dependents.Append("<TR>\n");
                dependents.Append("        <TD>");
                dependents.Append(column.InPrimaryKey ? HtmlHelper.MakeImageString("FIELD_NEW_PRIMARY.gif", "Primary key") : "<pre></pre>");
                dependents.Append("        </TD>");
                dependents.Append("        <TD>");
                dependents.Append(column.IsIdentity ? HtmlHelper.MakeImageString("FILTER_Identity.gif", "Identity") : "<pre></pre>");
                dependents.Append("        </TD>");
                dependents.Append("        <TD>");
                bool inForeignKeys = false;
                // The foreign key image links to the first foreign key whose own columns contain
                // this column, compared by exact name; further keys on the same column are not
                // shown.
                foreach (SelsaRen.Common.Scripting.SqlForeignKey foreignKey in table.ForeignKeys)
                {
                    if (InColumns(column.Name, foreignKey.FKColumns))
                    {
                        dependents.Append(HtmlHelper.MakeObjectHref(foreignKey, HtmlHelper.MakeImageString("FILTER_FK.gif", "Foreign key"), m_database, files));
                        inForeignKeys = true;
                        break;
                    }
                }
                if (!inForeignKeys)
                {
                    dependents.Append("<pre></pre>");
                }
                dependents.Append("        </TD>");
                dependents.Append(HtmlHelper.TableCell(column.Name));
                // extPropTableColumn is reused: from here on it holds this column's extended
                // property text, which is also passed to the glossary entry at the end of the
                // loop.
                extPropTableColumn = GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "column", column.Name);
                column2005 = column as SelsaRen.Common.Scripting.Sql2005Column;
                xmlInfo = string.Empty;
                // For an xml column on a 2005-type column, the bound XML schema collection is
                // resolved by id and appended to the type in parentheses as a link; if no
                // collection object is found, the type stands alone.
                if (column2005 != null && column.NativeTypeName.ToLower(CultureInfo.CurrentCulture) == "xml")
                {
                    SqlObject obj = Utilities.GetObject(column2005.XmlCollectionId, ObjectType.XMLSchemaCollection, m_database);
                    if (obj != null)
                    {
                        xmlInfo = "(" + HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner) + ")";
                    }
                }
                dependents.Append(HtmlHelper.TableCell(extPropTableColumn));
                // The type shown is the user type name when the column's user type id differs from
                // its native one, otherwise the native name; DataTypeString receives the user type
                // id in both cases.
                dataType = m_database.DataTypeString(column.UserTypeId, (column.UserTypeId != column.NativeTypeId) ? column.UserTypeName : column.NativeTypeName);
                if (options.DbOptions.PerformanceIntensive.ExtraAttributes)
                {
                    // The computed cell shows True for a computed column and is empty otherwise,
                    // because bool.ToString gives True.
                    dependents.Append(HtmlHelper.TableCell(column.IsComputed ? column.IsComputed.ToString() : string.Empty));
                }
                dependents.Append(HtmlHelper.TableCell(dataType + xmlInfo));
                // Zero prints as blank: the three-part format "#;#; " gives the digits for
                // positive values and a single space for zero, which Trim then empties, so 50
                // shows as 50 and 0 as an empty cell.
                maxLength = Utilities.GetMaxLength(column.NativeTypeName, column.Length, m_database, true, false);
                dependents.Append(HtmlHelper.TableCell(maxLength.ToString("#;#; ", CultureInfo.InvariantCulture).Trim()));
                r = HtmlHelper.MakeBoolImageRow(column.IsNullable);
                dependents.Append(r);
                if (options.DbOptions.PerformanceIntensive.ExtraAttributes)
                {
                    // The default cell prefers a bound default object found by DefaultId, shown as
                    // a link; failing that it shows the default constraint's body text, and
                    // otherwise it stays empty.
                    string defaultRef = string.Empty;
                    SqlObject obj = Utilities.GetObject(column.DefaultId, ObjectType.Default, m_database);
                    if (obj != null)
                    {
                        defaultRef = HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner);
                    }
                    else if (column.DefaultConstraint != null)
                    {
                        defaultRef = column.DefaultConstraint.Body;
                    }
                    dependents.Append(HtmlHelper.TableCell(defaultRef));

                    r = HtmlHelper.MakeBoolImageRow(column.IsRowGuidCol);

                    dependents.Append(r);
                    SelsaRen.Common.Scripting.Sql2008Column column2008 = column as SelsaRen.Common.Scripting.Sql2008Column;
                    // The sparse cell is added only when both the table and the column are 2008
                    // types, so rows of other tables have one cell fewer under ExtraAttributes.
                    if (table2008 != null && column2008 != null)
                    {
                        dependents.Append(HtmlHelper.MakeBoolImageRow(column2008.IsSparse));
                    }
                    dependents.Append("<TD>");
                    if (column.IsComputed)
                    {
                        dependents.Append(column.ComputedText);
                    }
                    else
                    {
                        dependents.Append(string.Empty);
                    }
                    dependents.Append("</TD>");
                }
                dependents.Append("</TR>\n");
                columnCount++;

                // columns
                HtmlFilesRelations.Instance.Leave();
                // Together with the Leave call just above, this wraps the glossary call in Leave
                // and Enter, the reverse of the Enter/Leave pair around each foreign key page in
                // DumpRelationships. The glossary entry gets the page link with ../ in front, the
                // type text and the max length formatted without the blank-zero rule, so a length
                // of 0 is recorded as "0".
                string stringType = m_database.DataTypeString(column.UserTypeId, (column.UserTypeId != column.NativeTypeId) ? column.UserTypeName : column.NativeTypeName);
                glossary.AddItem(column.Name, table.Name, table.Owner, Database, Server, "../" + refer, stringType, maxLength.ToString(CultureInfo.InvariantCulture), ObjectType.Table, GlossaryObjectType.Column, extPropTableColumn);
                HtmlFilesRelations.Instance.Enter();
            }

            // add lines
            data = dependents.ToString();
            // Two passes try to strip an empty marker column from the rows: argument 3 is paired
            // with the foreign-key header placeholder and 2 with the identity one, and the second
            // pass works on the output of the first. When a pass reports nothing removed, its
            // header cell is inserted; because this is done in finally, the header is also
            // inserted when the helper throws, and the exception still continues upward.
            bool columnExcluded = false;
            try
            {
                Tuple<bool, string> columnIsEmpty = HtmlHelper.ExcludeEmptyColumn(data, true, 3);
                columnExcluded = columnIsEmpty.First;
                data = columnIsEmpty.Second;
            }
            finally
            {
                if (!columnExcluded)
                    template.Replace("<!--FKCOLUMN-->", "<TD width=18><!--graphic-->&nbsp;</TD>");
            }
            try
            {
                Tuple<bool, string> columnIsEmpty = HtmlHelper.ExcludeEmptyColumn(data, true, 2);
                columnExcluded = columnIsEmpty.First;
                data = columnIsEmpty.Second;
            }
            finally
            {
                if (!columnExcluded)
                    template.Replace("<!--IDENTITYCOLUMN-->", "<TD width=18><!--graphic-->&nbsp;</TD>");
            }

            template.Replace("<!--COLUMNS-->", data);
            template.Replace("<!--TOTAL_COLUMNS-->", columnCount.ToString(CultureInfo.CurrentCulture));
            // Computed Section
            StringBuilder computedContent = new StringBuilder();
            // Computed columns are listed again in their own section with their expression text;
            // SelectBlock receives true when none were found.
            int computedColumnCount = 0;
            foreach (SelsaRen.Common.Scripting.SqlColumn column in table.Columns)
            {
                if (column.IsComputed)
                {
                    StringBuilder tmpComputed = new StringBuilder();
                    tmpComputed.Append("<TR>\n");
                    tmpComputed.Append(HtmlHelper.TableCell(column.Name));
                    tmpComputed.Append(HtmlHelper.TableCell(column.ComputedText));
                    tmpComputed.Append("</TR>\n");
                    computedContent.Append(tmpComputed);
                    computedColumnCount++;
                }
            }
            HtmlHelper.SelectBlock(template, "COMPUTED", computedContent.Length == 0);
            template.Replace("<!--COMPUTED-->", computedContent.ToString());
            // Checks Section
            HtmlHelper.SelectBlock(template, "CHECKS", table.Checks.Count == 0);
            // Checks with a null body add no row, but the block's emptiness test above and the
            // final toggle use table.Checks.Count, not the number of rows written. Bodies are
            // HTML-encoded before going into the row.
            foreach (SelsaRen.Common.Scripting.SqlCheckConstraint check in table.Checks)
            {
                if (check.Body != null)
                {
                    constraintContent += HtmlHelper.MakeRow(new string[] { check.Name, DocCommon.HtmlEncode(check.Body) });
                }
            }
            template.Replace("<!--CHECK_CONSTRAINTS-->", constraintContent);

            // Dependencies block.
            string dependencies = string.Empty;
            // GetDependencies runs for every table; only the help index entry above depends on the
            // Dependencies performance option.
            dependencies = GetDependencies(files);
            template.Replace("<!--DEPENDENCIES-->", dependencies);
            // Indexes Section
            StringBuilder statisticsContent = new StringBuilder();
            StringBuilder indexesContent = new StringBuilder();
            int indexColumnCount = 0;
            // The primary key row is the only one with the primary flag set. It and every other
            // index row fill their column list, description, length and fill factor from the
            // Indexes lookup, with brackets removed so [Id],[Name] reads Id,Name; indexColumnCount
            // counts primary key, unique, regular and XML index rows but not columnstore ones.
            if (table.PrimaryKey != null)
            {
                HtmlHelper.MakeObjectPath(table.PrimaryKey, true, files);
                Index indexInput;
                Indexes.TryGetValue(table.PrimaryKey.Name, out indexInput);
                indexesContent.Append("<TR>\n");
                indexesContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(table.PrimaryKey, SqlDatabaseObject.ObjectName(table.PrimaryKey.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), m_database, files)));
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? RemoveBracketsFromKeyColumns(indexInput.IndexedConstraint.ColList) : string.Empty));
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.Description : string.Empty) + "\n");
                indexesContent.Append(HtmlHelper.MakeBoolImageRow(true) + "\n");
                indexesContent.Append(HtmlHelper.MakeBoolImageRow(table.PrimaryKey.IsUnique) + "\n");
                indexesContent.Append(HtmlHelper.TableCell((indexInput != null ? indexInput.Length : 0).ToString()) + "\n");
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.IndexedConstraint.FillFactor.ToString() : string.Empty) + "\n");
                indexesContent.Append("</TR>\n");
                indexColumnCount++;
            }
            foreach (SelsaRen.Common.Scripting.SqlUnique unique in table.Uniques)
            {
                Index indexInput;
                Indexes.TryGetValue(unique.Name, out indexInput);

                HtmlHelper.MakeObjectPath(unique, true, files);
                HtmlHelper.MakeObjectPath(unique, false, files);
                indexesContent.Append("<TR>\n");
                indexesContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(unique, SqlDatabaseObject.ObjectName(unique.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), m_database, files)));
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? RemoveBracketsFromKeyColumns(indexInput.IndexedConstraint.ColList) : string.Empty));
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.Description : string.Empty) + "\n");
                indexesContent.Append(HtmlHelper.MakeBoolImageRow(false) + "\n");
                indexesContent.Append(HtmlHelper.MakeBoolImageRow(unique.IsUnique) + "\n");
                indexesContent.Append(HtmlHelper.TableCell((indexInput != null ? indexInput.Length : 0).ToString()) + "\n");
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.IndexedConstraint.FillFactor.ToString() : string.Empty) + "\n");
                indexesContent.Append("</TR>\n");
                indexColumnCount++;
            }

            StringBuilder indexesColumnStoreContent = new StringBuilder();
            int indexesColumnStoreCount = 0;
            foreach (SelsaRen.Common.Scripting.SqlIndex sqlIndex in table.Indexes)
            {
                Index indexInput;
                Indexes.TryGetValue(sqlIndex.Name, out indexInput);

                // At 2012 or later, or on Azure with a 2012-type table, a columnstore index goes
                // to its own list with only link, description and length, and continue keeps it
                // out of the main index list and its count.
                if (m_database.DocumentingCompatibilityLevel >= SqlVersion.Sql2012 ||
                    (m_database.DocumentingCompatibilityLevel == SqlVersion.SqlAzure && table2012 != null))
                {
                    if (sqlIndex is Sql2012Index sql2012Index && sql2012Index.IsColumnstoreIndex)
                    {
                        indexesColumnStoreContent.Append("<TR>\n");
                        indexesColumnStoreContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(sql2012Index, SqlDatabaseObject.ObjectName(sql2012Index.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), m_database, files)));
                        indexesColumnStoreContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.Description : string.Empty) + "\n");
                        indexesColumnStoreContent.Append(HtmlHelper.TableCell((indexInput != null ? indexInput.Length : 0).ToString()) + "\n");
                        indexesColumnStoreContent.Append("</TR>\n");
                        indexesColumnStoreCount++;
                        continue;
                    }
                }

                indexesContent.Append("<TR>\n");
                indexesContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(sqlIndex, SqlDatabaseObject.ObjectName(sqlIndex.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), m_database, files)));
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? RemoveBracketsFromKeyColumns(indexInput.IndexedConstraint.ColList) : string.Empty));
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.Description : string.Empty) + "\n");
                indexesContent.Append(HtmlHelper.MakeBoolImageRow(false) + "\n");
                indexesContent.Append(HtmlHelper.MakeBoolImageRow(sqlIndex.IsUnique) + "\n");
                indexesContent.Append(HtmlHelper.TableCell((indexInput != null ? indexInput.Length : 0).ToString()) + "\n");
                indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.IndexedConstraint.FillFactor.ToString() : string.Empty) + "\n");
                indexesContent.Append("</TR>\n");
                indexColumnCount++;
            }

            // XML indexes follow the same version rule as the options section, so at 2005 and
            // later levels the table object must be a 2005 table for this loop to run.
            if (m_database.DocumentingCompatibilityLevel >= SqlVersion.Sql2005 ||
                (m_database.DocumentingCompatibilityLevel == SqlVersion.SqlAzure && table2005 != null))
            {
                foreach (SelsaRen.Common.Scripting.Sql2005XmlIndex xmlIndex in table2005.XmlIndexes)
                {
                    Index indexInput;
                    Indexes.TryGetValue(xmlIndex.Name, out indexInput);

                    HtmlHelper.MakeObjectPath(xmlIndex, true, files);
                    HtmlHelper.MakeObjectPath(xmlIndex, false, files);
                    indexesContent.Append("<TR>\n");
                    indexesContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(xmlIndex, SqlDatabaseObject.ObjectName(xmlIndex.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), m_database, files)));
                    indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? RemoveBracketsFromKeyColumns(indexInput.IndexedConstraint.ColList) : string.Empty));
                    indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.Description : string.Empty) + "\n");
                    indexesContent.Append(HtmlHelper.MakeBoolImageRow(false) + "\n");
                    indexesContent.Append(HtmlHelper.MakeBoolImageRow(xmlIndex.IsUnique) + "\n");
                    indexesContent.Append(HtmlHelper.TableCell((indexInput != null ? indexInput.Length : 0).ToString()) + "\n");
                    indexesContent.Append(HtmlHelper.TableCell(indexInput != null ? indexInput.IndexedConstraint.FillFactor.ToString() : string.Empty) + "\n");
                    indexesContent.Append("</TR>\n");
                    indexColumnCount++;
                }
            }

            // Statistics are listed by link only; the Indexes lookup is not used for them.
            foreach (SelsaRen.Common.Scripting.SqlStatistics statistic in table.Statistics)
            {
                string href = HtmlHelper.MakeObjectHref(statistic, SqlDatabaseObject.ObjectName(statistic.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), m_database, files);
                statisticsContent.Append(HtmlHelper.MakeRow(new string[] { href }));
            }

            // SelectBlock gets each list's emptiness before the rows are inserted; the final
            // DisableBlock calls below then apply the table options and ShowEmptySections to the
            // same block names.
            HtmlHelper.SelectBlock(template, "INDEXES", indexesContent.Length == 0);
            HtmlHelper.SelectBlock(template, "STATISTICS", statisticsContent.Length == 0);
            HtmlHelper.SelectBlock(template, "COLUMNSTOREINDEXES", indexesColumnStoreContent.Length == 0);

            template.Replace("<!--COLUMNSTOREINDEXES-->", indexesColumnStoreContent.ToString());
            template.Replace("<!--INDEXES-->", indexesContent.ToString());
            template.Replace("<!--TOTAL_INDEXES_STATISTICS-->", indexColumnCount.ToString(CultureInfo.CurrentCulture));
            template.Replace("<!--TOTAL_COLUMNSTOREINDEXES_STATISTICS-->", indexesColumnStoreCount.ToString(CultureInfo.CurrentCulture));
            template.Replace("<!--STATISTICS-->", statisticsContent.ToString());

            // At 2005 or later the full-text index, if there is one, gets a single row with its
            // link, its description and its length, 0 when it is not in Indexes. Without one the
            // block is hidden unless ShowEmptySections is set, in which case it is selected as
            // empty; earlier levels always hide the block.
            if (m_database.DocumentingCompatibilityLevel >= SqlVersion.Sql2005 ||
                (m_database.DocumentingCompatibilityLevel == SqlVersion.SqlAzure && table2005 != null))
            {
                if (table2005.FulltextIndex != null)
                {
                    Index fullIndex;
                    Indexes.TryGetValue(((SqlTable)table2005).FulltextIndex.Name, out fullIndex);
                    string fillFactor = fullIndex != null ? fullIndex.Description : string.Empty;
                    string length = fullIndex != null ? fullIndex.Length.ToString() : "0";
                    string href = HtmlHelper.MakeObjectHref(((SqlTable)table2005).FulltextIndex, SqlDatabaseObject.ObjectName(((SqlTable)table2005).FulltextIndex.Name, options.DbOptions.OptionalItems.ShowDefaultOwner), m_database, files);
                    fulltextIndex = new StringBuilder(HtmlHelper.MakeRow(new string[] { href, fillFactor, length }));
                    template.Replace("<!--FULLTEXTINDEX-->", fulltextIndex.ToString());
                    HtmlHelper.SelectBlock(template, "FULLTEXTINDEX", false);
                }
                else
                {
                    if (!options.ShowEmptySections)
                    {
                        HtmlHelper.DisableBlock(template, "FULLTEXTINDEX", true);
                    }
                    else
                    {
                        HtmlHelper.SelectBlock(template, "FULLTEXTINDEX", true);
                    }
                }
            }
            else
            {
                HtmlHelper.DisableBlock(template, "FULLTEXTINDEX", true);
            }
            // DumpRelationships fills the referenced-by, referencing-to and triggers placeholders
            // of this template and, as a side effect, writes one page per foreign key plus the
            // relationships_on page.
            DumpRelationships(template, files);

            // Data Models
            if (options.DbOptions.DataModels)
            {
                DumpDataModels(template, files);
            }
            // The identity block is filled after relationships; DumpTableIdentityColumns hides it
            // when there is no identity column and empty sections are not shown.
            DumpTableIdentityColumns(template);
            // Column Statistics Section
            HtmlHelper.DisableBlock(template, "COLUMN_STATISTICS", !options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis || statisticalColumnCount == 0);
            // The column statistics block is hidden when the analysis option is off or when no
            // column produced a row.
            template.Replace("<!--COLUMN_STATISTICS-->", analysis.ToString());
            template.Replace("<!--TOTAL_COLUMN_STATISTICS-->", statisticalColumnCount.ToString(CultureInfo.CurrentCulture));
            // Object Permissions
            returnOnlyColumns = string.Empty;
            // Permission rows come from the base class, limited by the Permissions table option;
            // the block itself is toggled below.
            returnOnlyColumns = GetFullObjectPermissions(IsChecked(TableOptionTypes.Permissions), files, options);
            template.Replace("<!--PERMISSIONS-->", returnOnlyColumns);
            // Extended Properties Section
            ReplaceExtTemplate(template, options, files);
            // The extended property table is filled from the base class first, then the helper
            // handles any remaining extended parameter placeholders.
            HtmlHelper.ReplaceExtParametersTemplate(template);
            // Table
            HtmlHelper.DisableBlock(template, "SQL2008", table2008 == null);
            // Final visibility: each block is hidden when its table option is unchecked, and
            // indexes, statistics and checks are also hidden when empty unless ShowEmptySections
            // is set; extended properties need both the database option and the table option.
            HtmlHelper.DisableBlock(template, "PROPERTIES", !IsChecked(TableOptionTypes.Properties));
            HtmlHelper.DisableBlock(template, "COLUMNS", !IsChecked(TableOptionTypes.Columns));
            HtmlHelper.DisableBlock(template, "INDEXES", !IsChecked(TableOptionTypes.Indexes) || (!options.ShowEmptySections && indexesContent.Length == 0));
            HtmlHelper.DisableBlock(template, "STATISTICS", !IsChecked(TableOptionTypes.Statistics) || (!options.ShowEmptySections && statisticsContent.Length == 0));
            HtmlHelper.DisableBlock(template, "CHECKS", !IsChecked(TableOptionTypes.Checks) || (!options.ShowEmptySections && table.Checks.Count == 0));
            HtmlHelper.DisableBlock(template, "IDENTITY", !IsChecked(TableOptionTypes.Identity));
            HtmlHelper.DisableBlock(template, "RELATIONSHIPS", !IsChecked(TableOptionTypes.Relationships));
            HtmlHelper.DisableBlock(template, "PERMISSIONS", !IsChecked(TableOptionTypes.Permissions));
            HtmlHelper.DisableBlock(template, "OPTIONS", !IsChecked(TableOptionTypes.OptionsSection));
            HtmlHelper.DisableBlock(template, "CREATIONOPTIONS", !IsChecked(TableOptionTypes.CreationOptions));
            HtmlHelper.DisableBlock(template, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(template, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(TableOptionTypes.ExtendedProperties));
            // Custom tags are always hidden on table pages.
            HtmlHelper.DisableBlock(template, "CUSTOM_TAGS", true);
            HtmlHelper.DisableBlock(template, "DATA_MODEL", !options.DbOptions.DataModels);
            // The page header and footer carry server, database, object type, owner and name; the
            // page is then written to the path captured at the start.
            TopBottomContent topBottomContent = new TopBottomContent(m_database.DatabaseInfo.ServerName,
                                                                             m_database.DatabaseInfo.DatabaseName,
                                                                             SqlObjectUtil.GetObjectTypeString(Type),
                                                                             Owner,
                                                                             Name);
            // Save the page
            files.WriteResultFile(path, template.ToString(), topBottomContent);
        }
        /// <summary>
        /// Compares two column lists as sets of names, ignoring order: equal counts and every name
        /// of the first found in the second, so (A, B) matches (B, A) while (A, B) does not match
        /// (A, C). Relationship lookups use it to find the key on a referenced table that covers
        /// exactly the referenced columns.
        /// </summary>
        public static bool EqualsColumnsCollection(ColumnsCollection columns1, ColumnsCollection columns2)
        {
            if (columns1.Count != columns2.Count)
                return false;
            foreach (IColumn column in columns1)
            {
                if (!columns2.Contains(column.Name))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first column whose name matches exactly, case-sensitive, or null when none
        /// does; DumpRelationships turns a null here into an exception.
        /// </summary>
        public static SqlColumn GetColumnByName(string columnName, ColumnsCollection columns)
        {
            foreach (SqlColumn column in columns)
            {
                if (column.Name == columnName)
                    return column;
            }
            return null;
        }

        /// <summary>
        /// Returns the first constraint in collection order whose column set equals the given one,
        /// or null when nothing matches or either argument is null; every element is cast to
        /// SqlIndexedConstraint as it is read.
        /// </summary>
        public static SqlIndexedConstraint GetIndexByColumnsCollection(ColumnsCollection columnsCollection, SubObjectsCollection indexes)
        {
            if (indexes == null || columnsCollection == null)
                return null;
            foreach (SqlIndexedConstraint index in indexes)
            {
                if (EqualsColumnsCollection(index.Columns, columnsCollection))
                    return index;
            }
            return null;
        }

        /// <summary>
        /// True when any column in the list has exactly this name, compared case-sensitively; an
        /// empty list gives false.
        /// </summary>
        public static bool InColumns(string column, ColumnsCollection columns)
        {
            foreach (IColumn cmp in columns)
            {
                if (cmp.Name == column)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the database has a non-null partition scheme collection containing an
        /// object with exactly this name; a null database, a missing key or a null collection all
        /// give false.
        /// </summary>
        public static bool IsPartitionScheme(string partScheme, BaseDocDatabase database)
        {
            if (database != null && database.ObjectCollections.ContainsKey(ObjectType.PartitionScheme))
            {
                if (database.ObjectCollections[ObjectType.PartitionScheme] != null)
                {
                    foreach (PartitionScheme obj in database.ObjectCollections[ObjectType.PartitionScheme])
                    {
                        if (obj.Name == partScheme)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads fragmentation figures for this table with DBCC SHOWCONTIG and returns them as
        /// strings, or null when the compatibility level is below SQL Server 2000 (Azure excepted),
        /// when no row is read or when anything throws. Owner and name keep their doubled quotes in
        /// the returned object.
        /// </summary>
        public TableStat TableStatistic(MsSQLConnection db)
        {
            string owner = Owner.Replace("'", "''");
            string name = Name.Replace("'", "''");
            SqlVersion compatibilityLevel = m_database.DocumentingCompatibilityLevel;
            TableStat tableInfo = null;
            if (compatibilityLevel < SqlVersion.Sql2000 && compatibilityLevel != SqlVersion.SqlAzure)
            {
                return null;
            }
            string divider = GetDivider(name);
            // TABLERESULTS returns the report as a result set instead of messages and NO_INFOMSGS
            // suppresses informational messages; the table is passed as a literal of the bracketed
            // name, such as '[dbo].[Orders]', with the delimiter chosen by GetDivider.
            string query = $"SET NOCOUNT ON\nDBCC showcontig ({divider}[{owner}].[{name}]{divider}) WITH TABLERESULTS, NO_INFOMSGS";
            Microsoft.Data.SqlClient.SqlDataReader reader = null;
            try
            {
                var cmd = db.Connection.CreateCommand();
                cmd.CommandText = query;
                lock (DbMutex.Mutex)
                {
                    reader = cmd.ExecuteReader();
                }
                if (!reader.IsClosed)
                {
                    if (reader.Read())
                    {
                        tableInfo = new TableStat();
                        tableInfo.Owner = owner;
                        tableInfo.Name = name;

                        // Values are read by position from the first result row, each position
                        // feeding the property of the same meaning, for example 5 pages and 6
                        // rows; positions 9, 14, 15, 18 and 19 are read as doubles and formatted
                        // below, all others go through ToString.
                        tableInfo.Level = reader.GetValue(4).ToString();
                        tableInfo.Pages = reader.GetValue(5).ToString();
                        tableInfo.Rows = reader.GetValue(6).ToString();
                        tableInfo.MinRectSize = reader.GetValue(7).ToString();
                        tableInfo.MaxRectSize = reader.GetValue(8).ToString();
                        // Whole values print plainly and others with one or two decimals: 100
                        // gives 100, 12.5 gives 12.5 and 98.7654 gives 98.77; the invariant
                        // culture keeps a dot as the separator regardless of machine settings.
                        double value = reader.GetDouble(9);
                        if (value == (int)value)
                        {
                            tableInfo.AverageRectSize = value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            tableInfo.AverageRectSize = value.ToString("0.0#", CultureInfo.InvariantCulture);
                        }
                        tableInfo.ForRecs = reader.GetValue(10).ToString();
                        tableInfo.Extents = reader.GetValue(11).ToString();
                        tableInfo.ExtentSwitches = reader.GetValue(12).ToString();
                        tableInfo.AverageFreeBytes = reader.GetValue(13).ToString();

                        value = reader.GetDouble(14);
                        if (value == (int)value)
                        {
                            tableInfo.AveragePageDensity = value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            tableInfo.AveragePageDensity = value.ToString("0.0#", CultureInfo.InvariantCulture);
                        }

                        value = reader.GetDouble(15);
                        if (value == (int)value)
                        {
                            tableInfo.ScanDensity = value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            tableInfo.ScanDensity = value.ToString("0.0#", CultureInfo.InvariantCulture);
                        }
                        tableInfo.BestCount = reader.GetValue(16).ToString();
                        tableInfo.ActualCount = reader.GetValue(17).ToString();
                        value = reader.GetDouble(18);
                        if (value == (int)value)
                        {
                            tableInfo.LogicFrag = value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            tableInfo.LogicFrag = value.ToString("0.0#", CultureInfo.InvariantCulture);
                        }

                        value = reader.GetDouble(19);
                        if (value == (int)value)
                        {
                            tableInfo.ExtentFrag = value.ToString(CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            tableInfo.ExtentFrag = value.ToString("0.0#", CultureInfo.InvariantCulture);
                        }
                    }
                    reader.Close();
                }
            }
            catch (Exception)
            {
                // A failure after the reader opened closes it here before the null result is
                // returned.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                tableInfo = null;
            }
            return tableInfo;
        }

        /// <summary>
        /// Produces the data model image and its page through ImageCreator from the dm.htm
        /// template, giving it the GetRefer form with false for the XML path and the form with true
        /// for links. The table page's &lt;!--DATA_MODEL_REF--&gt; then gets a path that climbs
        /// four folders before the _dm reference with .htm added.
        /// </summary>
        private void DumpDataModels(StringBuilder content, DocFiles files)
        {
            SelsaRen.Common.Scripting.SqlTable table = Obj as SelsaRen.Common.Scripting.SqlTable;
            string xmlPath = GetRefer(false, "_dm");
            string refer = GetRefer(true, "_dm");
            string returnPath = "../../../../" + GetRefer(true, "_dm") + ".htm";
            StringBuilder template = new StringBuilder(Templates.Instance["dm.htm"]);
            ImageCreator.CreateImage(table, files, xmlPath, refer, template, new TopBottomContent(m_database.DatabaseInfo.ServerName,
                m_database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(Type), Owner, Name));
            content.Replace("<!--DATA_MODEL_REF-->", returnPath);
        }

        /// <summary>
        /// Fills three relationship lists in the table page: tables referencing this one, tables
        /// this one references through its foreign keys, and triggers. While walking the foreign
        /// keys it also writes each key's own page from relationship.htm and collects rows for a
        /// separate relationships_on page, which is written last.
        /// </summary>
        private void DumpRelationships(StringBuilder template, DocFiles files)
        {
            StringBuilder relationshipList;
            StringBuilder relationshipOnList;
            string row = string.Empty;
            string path;
            DocOptions options = m_database.CommonOptions;
            SelsaRen.Common.Scripting.SqlTable table = Obj as SelsaRen.Common.Scripting.SqlTable;

            relationshipList = new StringBuilder();
            // ReferencedBy Table
            foreach (SelsaRen.Common.Scripting.SqlReference reference in table.References)
            {
                // For each referencing table the matching key on the referenced side is found in
                // this order: the primary key if its columns equal the referenced columns as a
                // set, else the first unique constraint with those columns, else the first index;
                // when none matches, the key cell stays empty.
                SelsaRen.Common.Scripting.SqlTable refTable = reference.RefTable as SelsaRen.Common.Scripting.SqlTable;
                SelsaRen.Common.Scripting.SqlIndexedConstraint refTableKey = null;
                if (refTable.PrimaryKey != null && EqualsColumnsCollection(refTable.PrimaryKey.Columns, reference.RefColumns))
                {
                    refTableKey = refTable.PrimaryKey;
                }
                else
                {
                    refTableKey = GetIndexByColumnsCollection(reference.RefColumns, refTable.Uniques);
                    if (refTableKey == null)
                        refTableKey = GetIndexByColumnsCollection(reference.RefColumns, refTable.Indexes);
                }
                // When no documented object is found for the referencing table by id and key, the
                // relationship name is printed as plain text instead of a link.
                SqlObject pathConstraint = Utilities.GetObjectByKeyId(m_database, reference.FKTable.Id, reference.FKTable.Key);

                relationshipList.Append(
                    HtmlHelper.MakeRow(
                        new string[]
						    {
							    HtmlHelper.MakeObjectHrefByScriptingObject(reference.FKTable, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner),
                                pathConstraint == null ? reference.Name : HtmlHelper.MakeObjectHref(reference, string.Empty, m_database, files),
                                refTableKey == null ? string.Empty : HtmlHelper.MakeObjectHref(refTableKey, string.Empty, m_database, files)
                            }));
            }
            template.Replace("<!--REFERENCED_BY-->", relationshipList.ToString());
            template.Replace("<!--TOTAL_REFERENCING_TABLES-->", table.References.Count.ToString(CultureInfo.CurrentCulture));
            // When ShowEmptySections is off an empty list hides RELATIONSHIPS_1 outright;
            // SelectBlock then runs in either case with the emptiness flag.
            if (!options.ShowEmptySections)
            {
                if (relationshipList.Length == 0)
                {
                    HtmlHelper.DisableBlock(template, "RELATIONSHIPS_1", true);
                }
            }
            HtmlHelper.SelectBlock(template, "RELATIONSHIPS_1", relationshipList.Length == 0);
            relationshipList = new StringBuilder();
            // ReferencingTo table and columns
            foreach (SelsaRen.Common.Scripting.SqlForeignKey foreignKey in table.ForeignKeys)
            {
                // Foreign keys use the same key search on the referenced table; a referencing-to
                // row is added only when a key is found, while the relationships_on row and the
                // key's own page are produced for every foreign key.
                SelsaRen.Common.Scripting.SqlTable refTable = foreignKey.RefTable as SelsaRen.Common.Scripting.SqlTable;
                SelsaRen.Common.Scripting.SqlIndexedConstraint refTableKey = null;
                if (refTable.PrimaryKey != null && EqualsColumnsCollection(refTable.PrimaryKey.Columns, foreignKey.RefColumns))
                {
                    refTableKey = refTable.PrimaryKey;
                }
                else
                {
                    refTableKey = GetIndexByColumnsCollection(foreignKey.RefColumns, refTable.Uniques);
                    if (refTableKey == null)
                    {
                        refTableKey = GetIndexByColumnsCollection(foreignKey.RefColumns, refTable.Indexes);
                    }
                }

                if (refTableKey != null)
                {
                    // The referenced table is looked up among the documented objects; if it is not
                    // there, the key's name is shown instead of a link.
                    SqlObject pathConstraint = Utilities.GetObjectByKeyId(m_database, foreignKey.RefTable.Id, foreignKey.RefTable.Key);

                    relationshipList.Append(
                        HtmlHelper.MakeRow(
                            new string[]
								{
									HtmlHelper.MakeObjectHrefByScriptingObject(foreignKey.RefTable, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner),
                                    refTableKey == null ? string.Empty : pathConstraint == null ? refTableKey.Name : HtmlHelper.MakeObjectHref(refTableKey, string.Empty, m_database, files),
                                    HtmlHelper.MakeObjectHref(foreignKey, string.Empty, m_database, files)
								}));
                }
                // RelationshipsOn
                row += HtmlHelper.MakeRow(new string[]{
                        HtmlHelper.MakeImageString("FILTER_FK.gif"),
                        HtmlHelper.MakeObjectHrefByScriptingObject(foreignKey.RefTable, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner),
                        HtmlHelper.MakeObjectHref(foreignKey, string.Empty, m_database, files)});
                // Each foreign key page is built between Enter and Leave on HtmlFilesRelations, so
                // the pair must stay balanced across the page generation.
                HtmlFilesRelations.Instance.Enter();
                // inner file
                StringBuilder template1 = new StringBuilder(Templates.Instance["relationship.htm"]);
                StringBuilder propertiesContent = new StringBuilder();
                // Not For Replication is always listed; the delete and update actions appear only
                // when the key's cascade flags are set.
                propertiesContent.Append(HtmlHelper.MakeBoolRow2("Not For Replication", foreignKey.NotForReplication, true));
                if (foreignKey.DeleteCascade)
                {
                    propertiesContent.Append(HtmlHelper.MakeRow("On Delete", foreignKey.DeleteActionText, true));
                }
                if (foreignKey.UpdateCascade)
                {
                    propertiesContent.Append(HtmlHelper.MakeRow("On Update", foreignKey.UpdateActionText, true));
                }
                template1.Replace("<!--PROPERTIESDATA-->", propertiesContent.ToString());
                string extPropConstraint = GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "Constraint", foreignKey.Name);

                HtmlHelper.PrepareMainExtPropertyString(template1, extPropConstraint, files, true);
                HtmlHelper.ReplaceExtTemplate(template1, HtmlHelper.MakeExtPropTableRows(GetExtendedPropertiesSqlSubObject("Constraint", foreignKey.Name)), options, files);
                template1.Replace("<!--NAME-->", foreignKey.Name);
                template1.Replace("<!--PARENT_NAME-->", table.Name);
                template1.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));

                template1.Replace("<!--REFERENCED_TABLE--->", foreignKey.RefTable.Name);

                // columns
                string columns = string.Empty;
                // FK columns and referenced columns are walked in step: the enumerator over
                // RefColumns advances once per FK column, so the first FK column pairs with the
                // first referenced column and so on, which requires both lists to have the same
                // order and length. An FK column missing from the table's columns throws
                // InvalidOperationException, which stops the whole table page.
                IEnumerator foreignKeyColumns = foreignKey.RefColumns.GetEnumerator();
                foreignKeyColumns.Reset();
                foreach (SqlReferenceColumn refcol in foreignKey.FKColumns)
                {
                    foreignKeyColumns.MoveNext();
                    SqlReferenceColumn col = foreignKeyColumns.Current as SqlReferenceColumn;

                    SqlColumn column = GetColumnByName(refcol.Name, table.Columns);
                    if (column == null)
                        throw new InvalidOperationException("Object '" + table.Name + "' has not columns:" + refcol.Name);
                    // Here the type string is requested with the native type id, while the column
                    // list on the main page passes the user type id; the name chosen follows the
                    // same user-versus-native rule.
                    string dataType = m_database.DataTypeString(column.NativeTypeId, (column.UserTypeId != column.NativeTypeId) ? column.UserTypeName : column.NativeTypeName);
                    columns += HtmlHelper.MakeRow(new string[] { refcol.Name, col.Name, dataType });
                }
                template1.Replace("<!--COLUMNS-->", columns);
                string constraintDdl = string.Empty;
                constraintDdl = SqlDatabaseObject.GetObjectDdl(foreignKey);
                template1.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(constraintDdl)));
                template1.Replace("<!--PARENT_REFERENCE-->", HtmlHelper.MakeObjectHrefByScriptingObject(table, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));
                template1.Replace("<!--REFERENCED_REFERENCE-->", HtmlHelper.MakeObjectHrefByScriptingObject(foreignKey.RefTable, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner));
                HtmlHelper.DisableBlock(template1, "COLUMNS", false);
                HtmlHelper.DisableBlock(template1, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
                HtmlHelper.DisableBlock(template1, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties);
                HtmlHelper.DisableBlock(template1, "CUSTOM_TAGS", true);
                // The foreign key page path comes from MakeObjectPath with false, while the
                // properties header uses the Key object type with an empty owner.
                path = HtmlHelper.MakeObjectPath(foreignKey, false, files);
                TopBottomContent topBottomContent = new TopBottomContent(m_database.DatabaseInfo.ServerName,
                                                                         m_database.DatabaseInfo.DatabaseName,
                                                                         SqlObjectUtil.GetObjectTypeString(ObjectType.Key),
                                                                         string.Empty,
                                                                         foreignKey.Name);
                files.WriteResultFile(path, template1.ToString(), topBottomContent);
                HtmlFilesRelations.Instance.Leave();
            }
            template.Replace("<!--REFERENCING_TO-->", relationshipList.ToString());
            template.Replace("<!--TOTAL_REFERENCED_TABLES-->", table.ForeignKeys.Count.ToString(CultureInfo.CurrentCulture));
            // The referencing-to block follows the same pattern as RELATIONSHIPS_1: hidden when
            // empty and empty sections are not shown, then selected by emptiness.
            if (!options.ShowEmptySections)
            {
                if (relationshipList.Length == 0)
                {
                    HtmlHelper.DisableBlock(template, "RELATIONSHIPS_2", true);
                }
            }
            HtmlHelper.SelectBlock(template, "RELATIONSHIPS_2", relationshipList.Length == 0);
            relationshipOnList = new StringBuilder(Templates.Instance["relationships_on.htm"]);
            // relationshipsOn file
            path = files.GetDbPath(@"Tables\relationships_on_" + table.Id + ".htm");
            // The relationships_on page lists one row per foreign key under
            // Tables\relationships_on_<table id>.htm, so its total, taken from ForeignKeys.Count,
            // matches its row count even when the referencing-to list above has fewer rows.
            relationshipOnList.Replace("<!--ROW_LIST-->", row);
            relationshipOnList.Replace("<!--TOTAL_ROWS-->", table.ForeignKeys.Count.ToString(CultureInfo.CurrentCulture));
            relationshipOnList.Replace("<!--PARENT_NAME-->", table.Name);
            relationshipOnList.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            StringBuilder triggersContent = new StringBuilder();
            // ReferencingTriggers
            foreach (object trigger in table.Triggers)
            {
                // Only entries that are SqlTrigger objects produce rows, while the total uses the
                // full Triggers count. Each row links the trigger, its schema (or user when
                // schemas are not used), an empty cell, the INSTEAD OF flag, the trigger event
                // images and the parent table.
                SelsaRen.Common.Scripting.SqlTrigger sqlTrigger = trigger as SelsaRen.Common.Scripting.SqlTrigger;
                if (sqlTrigger != null)
                {
                    string href;
                    string schema = SqlDatabaseObject.ObjectName(sqlTrigger.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner);
                    string schemaOwner = sqlTrigger.Owner;
                    if (m_database.UseSchema)
                    {
                        schemaOwner = HtmlHelper.MakeObjectHrefByName(sqlTrigger.Owner, ObjectType.Schema, m_database.Objects, m_database.ObjectCollections[ObjectType.Schema], schema);
                    }
                    else
                    {
                        schemaOwner = HtmlHelper.MakeObjectHrefByName(sqlTrigger.Owner, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], schema);
                    }
                    href = HtmlHelper.MakeObjectHrefByScriptingObject(sqlTrigger, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner, string.Empty);
                    triggersContent.Append("<TR>\n");
                    triggersContent.Append(HtmlHelper.TableCell(href));
                    triggersContent.Append(HtmlHelper.TableCell(schemaOwner));
                    triggersContent.Append(HtmlHelper.TableCell("&nbsp;\n"));
                    triggersContent.Append(HtmlHelper.MakeBoolImageRow(sqlTrigger.IsInsteadOfTrigger) + "\n");
                    triggersContent.Append(HtmlHelper.GetTriggerImageString(sqlTrigger) + "\n");
                    triggersContent.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByScriptingObject(table, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner, string.Empty)));
                    triggersContent.Append("</TR>\n");
                }
            }
            template.Replace("<!--REFERENCING_TRIGGERS-->", triggersContent.ToString());
            template.Replace("<!--TOTAL_REFERENCED_TRIGGERS-->", table.Triggers.Count.ToString(CultureInfo.CurrentCulture));
            if (!options.ShowEmptySections)
            {
                if (triggersContent.Length == 0)
                {
                    HtmlHelper.DisableBlock(template, "RELATIONSHIPS_3", true);
                }
            }
            // RELATIONSHIPS_3 is hidden when empty and empty sections are not shown, or when the
            // Triggers option is unchecked, and is then selected by emptiness.
            if (!IsChecked(TableOptionTypes.Triggers))
            {
                HtmlHelper.DisableBlock(template, "RELATIONSHIPS_3", true);
            }
            HtmlHelper.SelectBlock(template, "RELATIONSHIPS_3", triggersContent.Length == 0);
            TopBottomContent topBottomContentNew = new TopBottomContent(m_database.DatabaseInfo.ServerName,
                                                                            m_database.DatabaseInfo.DatabaseName,
                                                                            SqlObjectUtil.GetObjectTypeString(ObjectType.Key),
                                                                            string.Empty,
                                                                            string.Empty);
            // The relationships_on page is written after the main template's relationship
            // placeholders are set; its header has neither owner nor name.
            files.WriteResultFile(path, relationshipOnList.ToString(), topBottomContentNew);
        }

        /// <summary>
        /// Fills the identity placeholders from the first identity column only, with seed and
        /// increment in invariant format; SQL Server allows one identity column per table, so the
        /// break skips nothing. With no identity column the block is hidden unless
        /// ShowEmptySections is set, and SelectBlock gets the missing flag.
        /// </summary>
        private void DumpTableIdentityColumns(StringBuilder template)
        {
            SelsaRen.Common.Scripting.SqlTable table = Obj as SelsaRen.Common.Scripting.SqlTable;
            bool isSet = false;
            foreach (SelsaRen.Common.Scripting.SqlColumn column in table.Columns)
            {
                if (column.IsIdentity)
                {
                    template.Replace("<!--NAME-->", column.Name);
                    template.Replace("<!--SEED-->", column.IdentSeed.ToString(CultureInfo.InvariantCulture));
                    template.Replace("<!--INCREMENT-->", column.IdentIncr.ToString(CultureInfo.InvariantCulture));
                    template.Replace("<!--NOT_FOR_REPLICATION-->", HtmlHelper.MakeBoolImageRow(column.IsIdentityNotForReplication));
                    isSet = true;
                    break;
                }
            }
            if (!m_database.CommonOptions.ShowEmptySections && !isSet)
            {
                HtmlHelper.DisableBlock(template, "IDENTITY", true);
            }
            HtmlHelper.SelectBlock(template, "IDENTITY", !isSet);
        }

        /// <summary>
        /// Both statistic queries wrap the table name in the returned delimiter, so the choice
        /// affects how the server reads the literal; a name without quotes or dots always gets the
        /// plain single quote.
        /// </summary>
        private static string GetDivider(string name)
        {
            string divider = string.Empty;
            if (name.IndexOf("'", StringComparison.Ordinal) != -1 || name.IndexOf(".", StringComparison.Ordinal) != -1)
            {
                divider = "\"";
            }
            else
            {
                divider = "'";
            }
            return divider;
        }
        /// <summary>
        /// Reads the shared option list registered by the constructor for this object's DictKey,
        /// matching by the enum member's name.
        /// </summary>
        private bool IsChecked(TableOptionTypes option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }
        /// <summary>
        /// Strips every square bracket from an index column list, so "[Order Id] DESC, [Code]"
        /// becomes "Order Id DESC, Code"; callers pass it only when the Indexes lookup found an
        /// entry.
        /// </summary>
        private string RemoveBracketsFromKeyColumns(string keyColumns)
        {
            return keyColumns.Replace("[", string.Empty).Replace("]", string.Empty);
        }
    }
}
