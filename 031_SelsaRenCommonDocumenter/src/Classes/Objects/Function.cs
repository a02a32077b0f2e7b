/*
 * Builds the HTML documentation page for one SQL user-defined function. The constructor registers,
 * once per DictKey, a shared list of section options seeded from the function options. IsChecked
 * reads that list later, while Documenting runs. Documenting fills the "function.htm" template by
 * replacing comment placeholders and enabling or disabling blocks. It also adds index and glossary
 * entries and then writes the page, using the Parameters and RecordSets collections, which must be
 * filled beforehand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Shared;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	public class Function : SqlDatabaseObject
	{
		#region Fields

		/// <summary>
		/// Each parameter becomes one row of the parameters table, and named parameters also become
		/// glossary entries.
		/// </summary>
		private readonly List<Param> m_parameters = new List<Param>();
		/// <summary>
		/// Result-set columns, rendered only when both the ResultSet performance option and the
		/// Recordset section option are on.
		/// </summary>
		private readonly List<Param> m_recordSets = new List<Param>();
		#endregion Fields

		#region Constructors

		public Function(BaseDocDatabase database, Scripting.SqlObject obj): base(database, obj)
		{
			// The option list is stored once per DictKey, so later instances with the same key
			// skip this block and reuse the stored list without rereading FunctionOptions.
			if (!DbObjectOptionCollection.Contains(DictKey))
			{
				List<DbObjectOption> t = new List<DbObjectOption>();
				DumpFunctionOptions functionOptions = m_database.CommonOptions.DbOptions.FunctionOptions;

				// Every enum value starts as an option with Checked true, and each handled case
				// overwrites Checked and Display from the function options.
				foreach (FunctionOptionTypes foot in Enum.GetValues(typeof(FunctionOptionTypes)))
				{
					DbObjectOption option = new DbObjectOption()
					{
						Name = foot.ToString(),
						Checked = true
					};

					switch (foot)
					{
						case FunctionOptionTypes.OptionsSection:
							option.Checked = functionOptions.OptionsSection;
							option.Display = GuiStrings.OpTionsSection;
							break;
						case FunctionOptionTypes.ExtendedProperties:
							option.Checked = functionOptions.ExtendedProperties;
							option.Display = GuiStrings.ExtendedProperties;
							break;
						case FunctionOptionTypes.Properties:
							option.Checked = functionOptions.Properties;
							option.Display = GuiStrings.Properties;
							break;
						case FunctionOptionTypes.Parameters:
							option.Checked = functionOptions.Parameters;
							option.Display = GuiStrings.ParaMeters;
							break;
						case FunctionOptionTypes.Permissions:
							option.Checked = functionOptions.Permissions;
							option.Display = GuiStrings.PerMissions;
							break;
						case FunctionOptionTypes.Recordset:
							option.Checked = functionOptions.Recordset;
							option.Display = GuiStrings.RecorDset;
							break;
						// Enum values without a case here are left out of the stored list.
						default:
							option = null;
							break;
					}

					if(option != null)
					{
						t.Add(option);
					}
				}

				DbObjectOptionCollection.Add(DictKey, t);
			}
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Passed to SqlObjectUtil.UdfTypeString to fill the function-type row.
		/// </summary>
		public string FunctionType { get; set; } = "F";

		/// <summary>
		/// Starts at -1; Documenting shows a checked image only for exactly 1, so -1 and 0 both
		/// render unchecked.
		/// </summary>
		public int IsDeterministic { get; set; } = -1;

		/// <summary>
		/// Same convention as IsDeterministic: only 1 renders as checked.
		/// </summary>
		public int IsSchemaBound { get; set; } = -1;

		public ICollection<Param> Parameters
		{
			get
			{
				return m_parameters;
			}
		}

		public override PermissionObjectSet PermissionSet
		{
			get
			{
				return PermissionObjectSet.SetCheck(true, true, true, false, false, false, true, true, true, true, false, false, false);
			}
		}

		public ICollection<Param> RecordSets
		{
			get
			{
				return m_recordSets;
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Steps run in order: load the template, add index entries, replace placeholders, build
		/// the table rows, enable or disable blocks, then write the file with a footer.
		/// </summary>
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			StringBuilder doc = new StringBuilder(Templates.Instance["function.htm"]);
			// These 'as' casts yield null for other object kinds, and each null result switches
			// off the matching version-specific output below.
			SqlFunction sqlFun = SqlObject as SqlFunction;
			Sql2008Function sql2008fun = sqlFun as Sql2008Function;
			Sql2008CLRTableValuedFunction clr2008Fun = sqlFun as Sql2008CLRTableValuedFunction;

			string contentRelative = Url;
			string contentPath = Path;
			string extProp = GetExtPropSqlObject(options.DbOptions.ExtPropName, IsChecked(FunctionOptionTypes.ExtendedProperties));

			HtmlHelper.PrepareMainExtPropertyString(doc, extProp, files, true);
			
			// The function's entry gets one child per enabled section, each linking to a page
			// anchor, and the children are wrapped by AddStartChild and AddLastChild.
			index.AddElement(Name + " UDF", contentRelative);
			index.AddStartChild();
			if (IsChecked(FunctionOptionTypes.Properties))
			{
				index.AddElement("properties", contentRelative + "#properties");
			}
			if (IsChecked(FunctionOptionTypes.Parameters))
			{
				index.AddElement("parameters", contentRelative + "#parameters");
			}
			if (IsChecked(FunctionOptionTypes.Recordset))
			{
				index.AddElement("recordset", contentRelative + "#recordset");
			}
			if (options.DbOptions.PerformanceIntensive.Dependencies)
			{
				index.AddElement("dependencies", contentRelative + "#dependencies");
			}
			if (IsChecked(FunctionOptionTypes.Permissions))
			{
				index.AddElement("permissions", contentRelative + "#permissions");
			}
			if (IsChecked(FunctionOptionTypes.OptionsSection))
			{
				index.AddElement("options", contentRelative + "#options");
			}
			if (options.DbOptions.PerformanceIntensive.Ddl)
			{
				index.AddElement("ddl", contentRelative + "#ddl");
			}

			index.AddLastChild();

			doc.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			doc.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			doc.Replace("<!--NAME-->", ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
			doc.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));

			// The inserted row HTML carries fresh OWNER or OWNER1 placeholders, so it must replace
			// the template marker before the values are substituted.
			if( m_database.UseSchema )
			{
				Sql2005Function sql2005fun = this.SqlObject as Sql2005Function;
				string owner = "\r\n"
					+ "\t\t\t\t\t\t<TR>\r\n"
					+ "\t\t\t\t\t\t\t<TD>&nbsp;Schema&nbsp;</TD>\r\n"
					+ "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\r\n"
					+ "\t\t\t\t\t\t</TR>\r\n"
					+ "\t\t\t\t\t\t<TR>\r\n"
					+ "\t\t\t\t\t\t\t<TD>&nbsp;Owner&nbsp;</TD>\r\n"
					+ "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER1-->&nbsp;</TD>\r\n"
					+ "\t\t\t\t\t\t</TR>";
				doc.Replace("<!--OWNER-->", owner);
				// When the schema object is resolved, a link to the schema is built from Owner;
				// otherwise the plain SchemaName is shown.
				owner = ((sql2005fun.Schema == null) ? sql2005fun.SchemaName :
					HtmlHelper.MakeObjectHrefByName(sql2005fun.Owner, ObjectType.Schema, this.m_database.Objects, this.m_database.ObjectCollections[ObjectType.Schema], ObjectName(sql2005fun.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner)));
				doc.Replace("<!--OWNER-->", owner);
				// The owner falls back in order: the explicit owning principal, then the schema's
				// owner, then an empty string.
				string ownerPrincipal = "";
				if (sql2005fun.OwningPrincipal != null)
				{
					ownerPrincipal =sql2005fun.OwningPrincipal.Name;
				}
				else if (sql2005fun.Schema != null)
				{
					ownerPrincipal = sql2005fun.Schema.Owner;
				}
				string ownerP = HtmlHelper.MakeObjectHrefByName(
					ownerPrincipal,
					ObjectType.User,
					this.m_database.Objects,
					this.m_database.ObjectCollections[ObjectType.User],
					ObjectName(ownerPrincipal, options.DbOptions.OptionalItems.ShowDefaultOwner));
				doc.Replace("<!--OWNER1-->", ownerP);
			}
			else
			{
				// Without schemas there is one Owner row, filled by the same two-step placeholder
				// replacement as above.
				string owner = "\r\n"
					+ "\t\t\t\t\t\t<TR>\r\n"
					+ "\t\t\t\t\t\t\t<TD>&nbsp;Owner&nbsp;</TD>\r\n"
					+ "\t\t\t\t\t\t\t<TD>&nbsp;<!--OWNER-->&nbsp;</TD>\r\n"
					+ "\t\t\t\t\t\t</TR>";
				doc.Replace("<!--OWNER-->", owner);
				owner = HtmlHelper.MakeObjectHrefByName(
					this.SqlObject.Owner,
					ObjectType.User,
					this.m_database.Objects,
					this.m_database.ObjectCollections[ObjectType.User],
					ObjectName(this.SqlObject.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
				doc.Replace("<!--OWNER-->", owner);
			}
			doc.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(this.SqlObject.CreateDate));
			// When the object is not a SqlFunction, both settings show OFF.
			doc.Replace("<!--QUOTED_IDENTIFIER-->", ((sqlFun != null) && sqlFun.IsQuotedIdentifierOn) ? "ON" : "OFF");
			doc.Replace("<!--ANSI_NULLS-->", ((sqlFun != null) && sqlFun.IsAnsiNullsOn) ? "ON" : "OFF");
			doc.Replace("<!--ID-->", this.SqlObject.Id.ToString(CultureInfo.CurrentCulture));
			doc.Replace("<!--IS_SCHEMA_BOUND-->", HtmlHelper.MakeBoolImageRowLeft(this.IsSchemaBound == 1));
			doc.Replace("<!--IS_DETERMINISTIC-->", HtmlHelper.MakeBoolImageRowLeft(this.IsDeterministic == 1));
			doc.Replace("<!--FUNCTION_TYPE-->", SqlObjectUtil.UdfTypeString(this.FunctionType));

			// Order columns exist only for CLR table-valued functions; for other objects the whole
			// ORDER_COLUMNS block is disabled.
			if (clr2008Fun != null)
			{
				StringBuilder sb = new StringBuilder();
				if (clr2008Fun.OrderColumns != null)
				{
					int i = 0;
					foreach (SqlSubObject orderCol in clr2008Fun.OrderColumns)
					{
						// Every name but the last gets a trailing comma, so for columns a and b
						// the output is 'a', 'b'&nbsp; with embedded quotes doubled.
						if (i == clr2008Fun.OrderColumns.Count - 1)
						{
							sb.Append(string.Format(CultureInfo.CurrentCulture, "'{0}'{1}", orderCol.Name.Replace("'", "''"), "&nbsp;"));
						}
						else
						{
							sb.Append(string.Format(CultureInfo.CurrentCulture, "'{0}',{1}", orderCol.Name.Replace("'", "''"), "&nbsp;"));
						}
						i++;
					}
				}
				doc.Replace("<!--ORDER_COLUMNS-->", sb.ToString());
			}
			else
			{
				HtmlHelper.DisableBlock(doc, "SQL2008_ORDER_COLUMNS", true);
			}

			// The CLR block is selected by whether the object implements ISql2005AssemblyModule.
			ISql2005AssemblyModule sql2005Assembly = this.SqlObject as ISql2005AssemblyModule;
			HtmlHelper.SelectBlock(doc, "CLR", sql2005Assembly == null);
			if (sql2005Assembly == null)
			{
				// Encryption is reported as false when the object has no commented body.
				bool enc = false;
				ISqlCommentedObject o = this.SqlObject as ISqlCommentedObject;
				if ((o != null) && (o.Body != null))
				{
					enc = o.Body.IsEncrypted;
				}
				doc.Replace("<!--IS_ENCRYPTED-->", HtmlHelper.MakeBoolImageRowLeft(enc));
				doc.Replace("<!--IMP_TYPE-->", "Transact SQL");
			}
			else
			{
				// The assembly is linked when its object is resolved, otherwise only its name is
				// shown.
				string linkToAssembly = (sql2005Assembly.Assembly == null) ? sql2005Assembly.AssemblyName :
					HtmlHelper.MakeObjectHrefByScriptingObject(sql2005Assembly.Assembly, this.m_database, options.DbOptions.OptionalItems.ShowDefaultOwner);
				doc.Replace("<!--ASSEMBLY-->", linkToAssembly);
				doc.Replace("<!--ASSEMBLY_CLASS-->", sql2005Assembly.AssemblyClass);
				doc.Replace("<!--ASSEMBLY_METHOD-->", sql2005Assembly.AssemblyMethod);
				doc.Replace("<!--IMP_TYPE-->", "CLR");
				// The options section is hidden for CLR functions.
				HtmlHelper.DisableBlock(doc, "OPTIONS", true);
			}

			// s collects result-set rows and p collects parameter rows, and their lengths decide
			// later whether the sections count as empty.
			StringBuilder s = new StringBuilder();
			StringBuilder p = new StringBuilder();
			foreach (Param param in this.Parameters)
			{
				string extPropDesc = string.Empty;

				extPropDesc = GetExtPropSqlSubObject(options.DbOptions.ExtPropName, "parameter", param.Name);

				string dataType = m_database.DataTypeString(param.Id, param.Type);
				p.Append("<TR>\n");
				p.Append(HtmlHelper.TableCell(param.Name));
				p.Append(HtmlHelper.TableCell(extPropDesc));
				p.Append(HtmlHelper.TableCell(dataType));
				p.Append(HtmlHelper.TableCell(param.Length.ToString(CultureInfo.InvariantCulture)));
				// The ReadOnly cell is added only for SQL 2008 functions and CLR table-valued
				// functions.
				if ((sql2008fun != null) || (clr2008Fun != null))
				{
					p.Append(HtmlHelper.TableCell(HtmlHelper.MakeBoolImageString(param.IsReadOnly)));
				}
				p.Append("</TR>\n");

				// A parameter with an empty name still gets a table row but no glossary entry.
				if (param.Name.Length > 0)
				{
					// HtmlFilesRelations is left before the glossary call and re-entered right
					// after it, so this Leave/Enter pairing must stay balanced.
					HtmlFilesRelations.Instance.Leave();
					glossary.AddItem(param.Name, this.Name, this.Owner, Database, Server,
						"../" + contentRelative, param.Type, param.Length.ToString(CultureInfo.InvariantCulture),
						ObjectType.Function, GlossaryObjectType.Parameter, extPropDesc);
					HtmlFilesRelations.Instance.Enter();
				}
			}

			// Both switches must be on; otherwise the RECORDSET block is disabled and no rows are
			// built.
			if (options.DbOptions.PerformanceIntensive.ResultSet &&
				IsChecked(FunctionOptionTypes.Recordset))
			{
				foreach (Param recordSet in m_recordSets)
				{
					string dataType = m_database.DataTypeString(recordSet.Type);
					s.Append("<TR>\n");
					s.Append(HtmlHelper.TableCell(recordSet.Name));
					s.Append(HtmlHelper.TableCell(dataType));
					s.Append(HtmlHelper.TableCell(recordSet.Length.ToString(CultureInfo.InvariantCulture)));
					s.Append("</TR>\n");
				}
				// The RECORDSET block is selected by whether any rows were built.
				HtmlHelper.SelectBlock(doc, "RECORDSET", s.Length == 0);
				doc.Replace("<!--RECORDSET-->", s.ToString());
			}
			else
			{
				HtmlHelper.DisableBlock(doc, "RECORDSET", true);
			}

			// The SQL2008 block is shown only for Sql2008Function objects.
			if (sql2008fun == null)
			{
				HtmlHelper.DisableBlock(doc, "SQL2008", true);
			}

			HtmlHelper.SelectBlock(doc, "PARAMETERS", p.Length == 0);
			doc.Replace("<!--PARAMETERS-->", p.ToString());

			string dep = GetDependencies(files);
			doc.Replace("<!--DEPENDENCIES-->", dep);

			string permissionString = GetFullObjectPermissions(IsChecked(FunctionOptionTypes.Permissions), files, options);
			doc.Replace("<!--PERMISSIONS-->", permissionString);

			ReplaceExtTemplate(doc, options, files);

			// The DDL text is colour-coded as T-SQL and then wrapped in a DDL block.
			doc.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options))));

			HtmlHelper.ReplaceExtParametersTemplate(doc);
			// The last pass hides sections whose options are off. Parameters and recordset are
			// also hidden when empty and ShowEmptySections is false, so a function with no
			// parameters and ShowEmptySections false loses its PARAMETERS block.
			HtmlHelper.DisableBlock(doc, "PROPERTIES", !IsChecked(FunctionOptionTypes.Properties));
			HtmlHelper.DisableBlock(doc, "PARAMETERS", (!IsChecked(FunctionOptionTypes.Parameters)) || (!options.ShowEmptySections && p.Length == 0));
			HtmlHelper.DisableBlock(doc, "RECORDSET", (!IsChecked(FunctionOptionTypes.Recordset)) || (!options.ShowEmptySections && s.Length == 0));
			HtmlHelper.DisableBlock(doc, "PERMISSIONS", !IsChecked(FunctionOptionTypes.Permissions));
			HtmlHelper.DisableBlock(doc, "OPTIONS", !IsChecked(FunctionOptionTypes.OptionsSection));
			HtmlHelper.DisableBlock(doc, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
			HtmlHelper.DisableBlock(doc, "EXTENDED_PROPERTIES", (!options.DbOptions.ExtProperties) || (!IsChecked(FunctionOptionTypes.ExtendedProperties)));
			// Custom tags are always disabled on function pages.
			HtmlHelper.DisableBlock(doc, "CUSTOM_TAGS", true);

			// The footer identifies the server, database, object type, owner and name of the page
			// written to contentPath.
			TopBottomContent footer = new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), Owner, Name);
			files.WriteResultFile(contentPath, doc.ToString(), footer);
		}

		/// <summary>
		/// Looks up the enum value's name under this type's DictKey, matching the names the
		/// constructor stored.
		/// </summary>
		private bool IsChecked(FunctionOptionTypes option)
		{
			return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
		}
		#endregion Methods
	}
}
