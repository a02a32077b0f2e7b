/*
 * Describes a user-defined SQL data type and renders it into its own HTML page from the
 * datatype.htm template. The constructor registers, once per DictKey, a shared option list for
 * Columns, ExtendedProperties and Properties seeded from DbOptions.DataTypeOptions, and IsChecked
 * later reads those flags to decide which index entries, sections and blocks appear. Documenting
 * casts the scripting object to SqlDataType and its Sql2005Type, Sql2008Type and Sql2014Type
 * forms. It fills properties, schema and owner rows, bound columns sorted by ColumnComparer,
 * dependencies, extended properties and DDL, then disables unused blocks and writes the page.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	/// <summary>
	/// User-defined datatype.
	/// </summary>
	public class DataType : SqlDatabaseObject
	{
        #region datatype column comparer

        /// <summary>
        /// Defines bound column.
        /// </summary>
        private class ColumnComparer : IComparer<BoundColumn>
        {
            /// <summary>
            /// Orders columns by an "owner.parent.column" key with nulls treated as empty, compared
            /// in the current culture; e.g. "dbo.Orders.Qty" sorts before "dbo.Parts.Id", so
            /// columns are grouped by owner, then parent object.
            /// </summary>
            public int Compare(BoundColumn x, BoundColumn y)
            {
                var xKey = string.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2}",
                    x.ParentOwner ?? string.Empty, x.ParentName ?? string.Empty, x.Name ?? string.Empty);
                var yKey = string.Format(CultureInfo.CurrentCulture, "{0}.{1}.{2}",
                    y.ParentOwner ?? string.Empty, y.ParentName ?? string.Empty, y.Name ?? string.Empty);
                return string.Compare(xKey, yKey, StringComparison.CurrentCulture);
            }
        }

        #endregion

        #region fields

        /// <summary>
        /// Bound columns.
        /// </summary>
	    private readonly List<BoundColumn> m_columns = new List<BoundColumn>();

		#endregion

        #region construction
        /// <summary>
        /// Constructs a new instance of the (datatype object)/>.
        /// </summary>
        /// <param name="database">Datatype database.</param>
        /// <param name="obj">Datatype object.</param>
		public DataType(BaseDocDatabase database, Scripting.SqlObject obj)
            : base(database, obj)
		{
			// Only the first instance created for a DictKey builds the option list; later
			// instances reuse it, so DataTypeOptions values read here are fixed from that point
			// for this key.
			if (!DbObjectOptionCollection.Contains(DictKey))
			{
				var dict = new List<DbObjectOption>();
				var dont = m_database.CommonOptions.DbOptions.DataTypeOptions;

				// Every enum member is visited; each known member overwrites the initial Checked
				// value from its matching DataTypeOptions flag.
				foreach (var value in Enum.GetValues(typeof (DataTypeOptionTypes)))
				{
                    var item = new DbObjectOption { Name = value.ToString(), Checked = true };

					switch ((DataTypeOptionTypes)value)
					{
						case DataTypeOptionTypes.Columns:
                            item.Checked = dont.Columns;
		                    item.Display = Properties.GuiStrings.ColuMns;
							break;
						case DataTypeOptionTypes.ExtendedProperties:
                            item.Checked = dont.ExtendedProperties;
							item.Display = Properties.GuiStrings.ExtendedProperties;
							break;
						case DataTypeOptionTypes.Properties:
                            item.Checked = dont.Properties;
							item.Display = Properties.GuiStrings.Properties;
							break;
						// Members without a case become null and are left out, so the list holds
						// at most the three handled options.
						default:
							item = null;
							break;
					}

					if (item != null)
						dict.Add(item);
				}

				DbObjectOptionCollection.Add(DictKey, dict);
			}
		} // DataType
		#endregion

        #region properties

        #region public

        /// <summary>
        /// Datatype collation.
        /// </summary>
        public string Collation { get; set; } = string.Empty;

		/// <summary>
		/// Datatype columns.
		/// </summary>
		public ICollection<BoundColumn> Columns => m_columns;

		/// <summary>
		/// Datatype length.
		/// </summary>
		public int Length { get; set; }

        /// <summary>
        /// Gets the permission set.
        /// </summary>
        /// <value>The permission set.</value>
        public override PermissionObjectSet PermissionSet
        {
            // Data types expose no permission set here; this getter always returns null.
            get { return null; }
        }

        #endregion

        #endregion

        #region  public methods

        /// <summary>
        /// Documenting datatypes.
        /// </summary>
        /// <param name="options">General options.</param>
        /// <param name="files">Documented files.</param>
        /// <param name="index">Parent chm index item.</param>
        /// <param name="glossary">Glossary of terms.</param>
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			StringBuilder content;
			string href, path, extProperty;
			StringBuilder rowList = new StringBuilder();
			int rowCount = 0;
			string baseType = string.Empty;
			// Later steps dereference dataType without a check, so Obj must be a SqlDataType; the
			// other three casts may each be null and select optional rows.
			SqlDataType dataType = Obj as SqlDataType;
            Sql2008Type t2008 = dataType as Sql2008Type; //For TableType support
		    Sql2005Type t2005 = dataType as Sql2005Type; //For AssemblyTypes
			Sql2014Type t2014 = dataType as Sql2014Type;

            content = new StringBuilder(Templates.Instance["datatype.htm"]);
			href = Url;
			path = Path;
            // The extended property text is fetched with the ExtendedProperties option state, then
            // placed into the main extended-property area.
            extProperty = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(DataTypeOptionTypes.ExtendedProperties));

            // extended propery
            HtmlHelper.PrepareMainExtPropertyString(content, extProperty, files, true);

			#region index

			// Index entries form one node for the type with child anchors for properties, ddl and
			// dependencies, each added only when its option is on; AddStartChild and AddLastChild
			// bracket the children.
			index.AddElement(Name + " datatype", href);
			index.AddStartChild();

			if (IsChecked(DataTypeOptionTypes.Properties))
				index.AddElement("properties", href + "#properties");

			if (options.DbOptions.PerformanceIntensive.Ddl)
				index.AddElement("ddl", href + "#ddl");

			if (options.DbOptions.PerformanceIntensive.Dependencies)
				index.AddElement("dependencies", href + "#dependencies");

			index.AddLastChild();

			#endregion

			#region replace datatype properties

			content.Replace(@"<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			content.Replace(@"<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			content.Replace(@"<!--DATATYPE_NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
			content.Replace(@"<!--DATATYPE_NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

            // The branch dereferences t2005 throughout, so it needs t2005 to be non-null whenever
            // t2008 is.
            if(t2008 != null || t2005 != null)
            {
                //template already includes Schema for SQL Server 2008
                //for SQL Server 2005 we will replace it
                string ownerNameTemplate = "          " +
                                           "<TR>\n" +
                                           "          " +
                                           "<TD>&nbsp;<!--OWNERNAME-->&nbsp;</TD>\n" +
                                           "          " +
                                           "<TD>&nbsp;<!--OWNER-->&nbsp;</TD></TR>\n" +
                                           "          <TD>&nbsp;Owner&nbsp;</TD>\n" +
                                           "          " +
                                           "<TD>&nbsp;<!--OWNER1-->&nbsp;</TD></TR>\n";

                // The inserted snippet itself contains an OWNERNAME marker together with OWNER and
                // OWNER1 markers, filled by the following replaces.
                content.Replace(@"<!--OWNERNAME-->", ownerNameTemplate);

                // Must run after the snippet insert: this turns the snippet's own OWNERNAME marker
                // into the "Schema" label.
                content.Replace(@"<!--OWNERNAME-->", "Schema");

                //Places hyperlink to object to which this data type belongs
                var schemaLink = HtmlHelper.MakeObjectHrefByName(t2005.Owner, ObjectType.Schema,
                    m_database.Objects, m_database.ObjectCollections[ObjectType.Schema],
                    ObjectName(t2005.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));

                //for SQL Server 2008+ t2005.Schema is null
                //with DDL download this is being fixed so although SQL 2008+ we want link here
                if (t2005.Schema == null)
                    schemaLink = t2005.SchemaName;

                // When t2005.Schema is null, the link built above is replaced by the plain
                // SchemaName text.
                content.Replace("<!--OWNER-->", schemaLink);

                //for SQL Server 2008+ we will have Schema name instead of Owner
                string owner = string.Empty;

                // Owner comes from the owning principal first, then the schema's owner, and stays
                // empty if neither exists.
                if (t2005.OwningPrincipal != null)
                    owner = t2005.OwningPrincipal.Name;
                else if (t2005.Schema != null)
                    owner =  t2005.Schema.Owner;

                //SQL2008+
                string ownerHref = HtmlHelper.MakeObjectHrefByName(owner, ObjectType.User,
                    m_database.Objects, m_database.ObjectCollections[ObjectType.User],
                    ObjectName(owner, options.DbOptions.OptionalItems.ShowDefaultOwner));

                content.Replace("<!--OWNER1-->", ownerHref);

                //SQL 2008 specific
                StringBuilder assemblyProps = new StringBuilder();
                // The assembly-type row is always added in this branch; the table-type row only
                // for Sql2008Type and the memory-optimized row only for Sql2014Type.
                assemblyProps.Append(HtmlHelper.MakeBoolRow2Left("Is&nbsp;assembly&nbsp;type&nbsp;",
                    t2005.IsAssemblyType, true));
                if(t2008 != null)
                    assemblyProps.Append(HtmlHelper.MakeBoolRow2Left("Is&nbsp;table&nbsp;type&nbsp;",
                        t2008.IsTableType, true));
                if (t2014 != null)
                    assemblyProps.Append(HtmlHelper.MakeBoolRow2Left("Is&nbsp;memory&nbsp;optimized&nbsp;",
                        t2014.IsMemoryOptimized, true));

                // For assembly types, the base type shown is the assembly class, and an Assembly
                // row is added only when an assembly with AssemblyId is found.
                if(t2005.IsAssemblyType)
                {
                    baseType = t2005.AssemblyClass; //get base type

                    SqlObject assembl = Utilities.GetObject(t2005.AssemblyId, ObjectType.Assembly, m_database);
                    if (assembl != null)
                        assemblyProps.Append(HtmlHelper.MakeRow("Assembly&nbsp;", HtmlHelper.MakeObjectHref(assembl,
                            options.DbOptions.OptionalItems.ShowDefaultOwner), true));
                }

                // The table-type object ID row is added only for table types.
                if (t2008 != null && t2008.IsTableType)
                    assemblyProps.Append(
                        HtmlHelper.MakeRow("Table&nbsp;type&nbsp;object&nbsp;ID&nbsp;",
                            t2008 == null ? string.Empty : t2008.TypeTableObjectId.ToString(CultureInfo.CurrentCulture), true));

                content.Replace(@"<!--OVER_PROPERTIES-->", assemblyProps.ToString());
            }
            else
            {
                //Template already includes Schema name for SQL Server 2008+
                //also non table based data types after SQL 2005 don't have schema or owner
                //but we need to clear asterisk row
                content.Replace(@"<!--OWNERNAME-->", string.Empty);
            }

		    // Shows AssemblyClass when it was set above, otherwise the native type; e.g. an alias
		    // over varchar shows the native type.
		    content.Replace(@"<!--BASE_TYPE-->", baseType.Length == 0 ? dataType.NativeType : baseType);

            // Length, precision and scale are filled only for non-table types; for table types the
            // NON_TABLE_TYPE_PROPS block is disabled further down.
            if ((t2008 == null || !t2008.IsTableType)) //non table type props
            {
                uint length = Utilities.GetMaxLength(dataType.NativeType,
                    Length, m_database, true, false);
				// The length is unsigned, so only 0 produces "N/A".
				content.Replace(@"<!--LENGTH-->", length <= 0 ? "N/A" :
					length.ToString(CultureInfo.CurrentCulture));
				content.Replace(@"<!--PRECISION-->", dataType.Precision.ToString(CultureInfo.CurrentCulture));
				content.Replace(@"<!--SCALE-->", dataType.Scale.ToString(CultureInfo.CurrentCulture));
            }

			content.Replace(@"<!--NULLS-->", HtmlHelper.MakeBoolImageRowLeft(dataType.AllowNulls));

			// Bound rule and default are looked up by ID; when none is found the cell gets a
			// non-breaking space.
			SqlObject rule = Utilities.GetObject(dataType.BoundRuleId, ObjectType.Rule, m_database);
			content.Replace(@"<!--RULE-->", rule == null ? "&nbsp;" :
                HtmlHelper.MakeObjectHref(rule, options.DbOptions.OptionalItems.ShowDefaultOwner));
			SqlObject @default = Utilities.GetObject(dataType.BoundDefaultId, ObjectType.Default, m_database);
			content.Replace(@"<!--DEFAULT-->", @default == null ? "&nbsp;" :
                HtmlHelper.MakeObjectHref(@default, options.DbOptions.OptionalItems.ShowDefaultOwner));

			content.Replace(@"<!--COLLATION-->", Collation);
            content.Replace(@"<!--ID-->", dataType.Id.ToString(CultureInfo.CurrentCulture));

			#endregion
			
			#region datatype columns

            if (IsChecked(DataTypeOptionTypes.Columns))
            {
                // Sorting a copy leaves m_columns in its original order.
                List<BoundColumn> columns = new List<BoundColumn>(m_columns);

                columns.Sort(new ColumnComparer());

                foreach (BoundColumn column in columns)
                {
                    rowList.Append("<TR>\n");
                    rowList.Append(HtmlHelper.TableCell(column.Name));

                    var value = "&nbsp;";
                    // The parent object is looked up by name and owner; when it is found the cell
                    // gets a link and a column description, otherwise plain name text and an empty
                    // description.
                    SqlDatabaseObject obj = m_database.GetObject(column.ParentName, column.ParentOwner);
                    if (obj != null)
                    {
                        value = HtmlHelper.MakeObjectHref(obj, options.DbOptions.OptionalItems.ShowDefaultOwner);
                    }
                    else
                    {
                        value = SqlObjectUtil.ObjectName(options.DbOptions.OptionalItems.ShowDefaultOwner, column.ParentOwner, column.ParentName);
                    }

                    rowList.Append(HtmlHelper.TableCell(value));

                    // description
                    rowList.Append(HtmlHelper.TableCell(obj == null ? "&nbsp;" : obj.GetColumnDescription(column.Name)));

                    rowList.Append("</TR>\n");
                    rowCount++;
                }

                // The COLUMNS block variant is chosen by whether any row was produced.
                HtmlHelper.SelectBlock(content, @"COLUMNS", rowList.Length == 0);
                content.Replace(@"<!--COLUMNS-->", rowList.ToString());
                content.Replace(@"<!--TOTAL_COLUMNS-->", rowCount.ToString(CultureInfo.CurrentCulture));
            }
			#endregion

			#region dependencies

			string dependencySample = GetDependencies(files);

			content.Replace(@"<!--DEPENDENCIES-->", dependencySample);

			#endregion

			ReplaceExtTemplate(content, options, files);
			HtmlHelper.ReplaceExtParametersTemplate(content);
			// The DDL is colorized before being wrapped in the DDL block; the block is disabled
			// below when DDL is off.
			content.Replace(@"<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

            // handle blocks

		    HtmlHelper.DisableBlock(content, "NON_TABLE_TYPE_PROPS", (t2008 != null ? t2008.IsTableType : false));
            // Each block is switched off by its option; e.g. with Properties unchecked the
            // PROPERTIES block is disabled even though its markers were filled.
            HtmlHelper.DisableBlock(content, "PROPERTIES", !IsChecked(DataTypeOptionTypes.Properties));
            HtmlHelper.DisableBlock(content, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock(content, "EXTENDED_PROPERTIES",
                !options.DbOptions.ExtProperties || !IsChecked(DataTypeOptionTypes.ExtendedProperties));
			// Columns are hidden when the option is off, or when there are 0 rows and
			// ShowEmptySections is false.
			HtmlHelper.DisableBlock(content, "COLUMNS", !IsChecked(DataTypeOptionTypes.Columns)  || (rowCount == 0 && !options.ShowEmptySections));

			// Writes the page to Path, with the header and footer built from the server, database,
			// type string, owner and name.
			files.WriteResultFile(path, content.ToString(),
                new TopBottomContent(Server, m_database.DatabaseInfo.DatabaseName,
                    SqlObjectUtil.GetObjectTypeString(Type), Owner, Name));
		}

        /// <summary>
        /// Determines whether the specified option is checked.
        /// </summary>
        /// <param name="option">The option.</param>
        /// <returns><c>true</c> if the specified option is checked; otherwise, <c>false</c>.</returns>
        private bool IsChecked(DataTypeOptionTypes option)
		{
			// Reads the flag stored under DictKey by the constructor, keyed by the enum member's
			// name.
			return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
		}
		#endregion
	} // DataType
} // SelsaRen.Common.Documenter.Classes.Objects
