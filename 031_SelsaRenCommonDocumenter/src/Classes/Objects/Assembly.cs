/*
 * Documents a database's CLR assemblies as HTML help pages. The Assembly constructor registers one
 * list of per-type options under DictKey the first time that key is seen, seeded from the
 * database's assembly options. IsChecked later reads these options back to choose which index
 * entries and page sections appear. Assembly.Documenting fills assembly.htm with owner, files,
 * modules, dependencies, DDL and permissions, then writes the page. AssemblyCollection.Documenting
 * walks the analyzable assemblies in name order, builds a list row for each, documents each one,
 * adds TOC entries and writes assemblies.htm. The by-owner, file-group and partition-scheme pages
 * return empty strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	public class Assembly: SqlDatabaseObject
	{
		public Assembly(BaseDocDatabase database , Scripting.SqlObject obj): 
			base(database, obj)
		{
			// The option list is built only when DictKey is first seen; later assemblies with the
			// same key reuse the stored list.
			if (!DbObjectOptionCollection.Contains(DictKey))
			{
		        var options = new List<DbObjectOption>();
		        DumpAssemblyOptions opt = m_database.CommonOptions.DbOptions.AssemblyOptions;

		        foreach (AssemblyOptionTypes assemblyoption in Enum.GetValues(typeof(AssemblyOptionTypes)))
				{
				    // Each enum value starts out checked, and the three known values take their
				    // flag and display text from the options. Any other value is set to null and
				    // left out of the list.
				    DbObjectOption dbopt = new DbObjectOption { Name = assemblyoption.ToString(), Checked = true };
				    switch (assemblyoption)
				    {
				        case AssemblyOptionTypes.ExtendedProperties:
				            dbopt.Checked = opt.ExtendedProperties;
				            dbopt.Display = GuiStrings.ExtendedProperties;
				            break;
				        case AssemblyOptionTypes.Permissions:
				            dbopt.Checked = opt.Permissions;
				            dbopt.Display = GuiStrings.PerMissions;
				            break;
				        case AssemblyOptionTypes.Properties:
				            dbopt.Checked = opt.Properties;
				            dbopt.Display = GuiStrings.Properties;
				            break;
                        default:
                                dbopt = null;
				            break;
				    }

                    if (dbopt != null)
                    {
                        options.Add(dbopt);
                    }

				}
                DbObjectOptionCollection.Add(DictKey, options);
			}
		}
		
        public override PermissionObjectSet PermissionSet
        {
            get
            {
                return PermissionObjectSet.SetCheck(true, true, false, false, false, false, true, true, true, true, false, false, false);
            }
        }
		
		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			// The assembly-specific fields used below (owner, CLR name, files, modules) come from
			// this cast.
			var asm = Obj as Sql2005Assembly;
			
			var template = new StringBuilder(Templates.Instance["assembly.htm"]);
			template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			
			string href = Url;
			string filePath = Path;
			string extPropString = GetExtPropSqlObject(options.DbOptions.ExtPropName, this.IsChecked(AssemblyOptionTypes.ExtendedProperties));
			HtmlHelper.PrepareMainExtPropertyString(template, extPropString, files, true);
			
			// Sub-entries point to page anchors only for enabled sections. For example, with
			// Properties checked and Ddl on, the entries are "#properties" and "#ddl".
			index.AddElement(Name + " assembly", href);
			index.AddStartChild();
			if (IsChecked(AssemblyOptionTypes.Properties))
			{
				index.AddElement("properties", href + "#properties");
			}
			if (options.DbOptions.PerformanceIntensive.Dependencies)
			{
				index.AddElement("dependencies", href + "#dependencies");
			}
			if (IsChecked(AssemblyOptionTypes.Permissions))
			{
				index.AddElement("permissions", href + "#permissions");
			}
			if (options.DbOptions.PerformanceIntensive.Ddl)
			{
				index.AddElement("ddl", href + "#ddl");
			}
			
			index.AddLastChild();

			template.Replace("<!--NAME-->", this.Name);
			template.Replace("<!--NAMEHEADER-->", this.GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
			
			// The owner is linked to the matching user page, using the display name formatted by
			// the default-owner option.
			string ownerStr = HtmlHelper.MakeObjectHrefByName(asm.Owner, ObjectType.User, this.m_database.Objects, this.m_database.ObjectCollections[ObjectType.User], SqlDatabaseObject.ObjectName(asm.Owner, options.DbOptions.OptionalItems.ShowDefaultOwner));
			template.Replace("<!--OWNER-->", ownerStr);
			template.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(asm.CreateDate));
			template.Replace("<!--CLR_NAME-->", asm.ClrName);
			template.Replace("<!--IS_VISIBLE-->", HtmlHelper.MakeBoolImageRowLeft(asm.IsVisible));
			template.Replace("<!--PERMISSION_SET-->", asm.PermissionSetString);
			template.Replace("<!--ID-->", asm.Id.ToString(CultureInfo.CurrentCulture));
			
			var filesString = new StringBuilder();
			foreach (SqlSubObject file2005Assembly in asm.Files)
			{
				filesString.Append(HtmlHelper.MakeRow(file2005Assembly.Name));
			}

			template.Replace("<!--FILES-->", filesString.ToString());

			var sb = new StringBuilder();
			try
			{
				// Each module links to its own page through a nested path. A "dbo" owner shows the
				// bare name; other owners show the qualified name. Any exception inside the loop
				// is swallowed, so the rows built before it are kept.
				foreach (ISql2005AssemblyModule module in asm.AssemblyModules)
				{
					string s = HtmlHelper.MakeHref(HtmlFilesRelations.Instance.GetNestedPath(m_database.GetObject(module.Name, module.Owner).Path), (module.Owner.Equals("dbo") ? module.Name: module.QualifiedName));
					sb.Append(HtmlHelper.MakeRow(s, module.AssemblyClass, module.AssemblyMethod, "caller"));
				}
			}
			catch (Exception)
			{
			}

			template.Replace("<!--MODULES-->", sb.ToString());
            // The MODULES block is disabled only when it is empty and empty sections are hidden;
            // SelectBlock also switches on emptiness.
            HtmlHelper.DisableBlock(template, "MODULES", !options.ShowEmptySections && sb.Length == 0);
			HtmlHelper.SelectBlock(template, "MODULES", sb.Length == 0);
			
			string content = this.GetDependencies(files);
			
			template.Replace("<!--DEPENDENCIES-->", content);

			ReplaceExtTemplate(template, options, files);
			
			// DDL

			string ddl = GetObjectDdl(options);
			// The DDL is colored first, and then each backslash followed by a newline is turned
			// into a backslash followed by an HTML line break.
			ddl = ColorSql.Instance.ColorCodeTsql(ddl);
			ddl = ddl.Replace("\\\n", "\\<br>");
			template.Replace("<!--DDL-->", HtmlHelper.MakeDdlBlock(ddl));

			// Permissions
			string permString = string.Empty;
            permString = GetFullObjectPermissions(this.IsChecked(AssemblyOptionTypes.Permissions), files, options);
            template.Replace("<!--PERMISSIONS-->", permString);
			
			HtmlHelper.ReplaceExtParametersTemplate(template);
			
			// Each section is hidden when its per-type option is off. Extended properties need
			// both the global ExtProperties flag and the per-type option, and custom tags are
			// always hidden.
			HtmlHelper.DisableBlock(template, "PROPERTIES", !this.IsChecked(AssemblyOptionTypes.Properties));
			
			HtmlHelper.DisableBlock(template, "PERMISSIONS", !this.IsChecked(AssemblyOptionTypes.Permissions));
            
			HtmlHelper.DisableBlock(template, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
			
			HtmlHelper.DisableBlock(template, "EXTENDED_PROPERTIES", ( !options.DbOptions.ExtProperties || !IsChecked(AssemblyOptionTypes.ExtendedProperties)));
			
			HtmlHelper.DisableBlock(template, "CUSTOM_TAGS", true);
			
			files.WriteResultFile(filePath, template.ToString(), new TopBottomContent(Server, Database, SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name));
		}
		
		/// <summary>
		/// Looks up the option by its enum name in the list stored under this object's DictKey.
		/// </summary>
		bool IsChecked(AssemblyOptionTypes option)
		{
			return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
		}
	}
	
	public class AssemblyCollection: ScriptingBaseCollection<Assembly>
	{
		public AssemblyCollection(BaseDocDatabase db):
			base(db)
		{
		}
		
		public override string DocumentingString
		{
			get
			{
				return DocCommon.UpdateStrings(Properties.strings.DocumentingAssemblies);
			}
		}
		
		/// <summary>
		/// Assemblies are not grouped by file group or partition scheme and are not schema-based,
		/// so the grouped page methods below return empty strings.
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
				return false;
			}
		}
		
		public override string ReloadingString
		{
			get
			{
				return DocCommon.UpdateStrings(Properties.strings.ReloadingAssemblies);
			}
		}
		
		public override Controls.Classes.SqlVersion StartCompatibility
		{
			get
			{
				return global::SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.SqlAzureV12;
			}
		}
		
		public override ObjectType Type
		{
			get
			{
				return ObjectType.Assembly;
			}
		}
        
		public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
		{
            Logging.Logger.Info("Documenting AssemblyCollection started");

		    string h, oh;
			string rowStr = string.Empty;
			var total = 0;
			
			var template = new StringBuilder(Templates.Instance["assemblies.htm"]);
			template.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            template.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			// The analyzable count only sets the progress range; total counts the rows actually
			// written in the loop.
			int analyzable = this.Cast<Assembly>().Count(assembly => assembly.Analyzable);
			status.InitPartial(analyzable);
			foreach (Assembly assembly in this.Cast<Assembly>().Where(assembly => assembly.Analyzable).OrderBy(s1 => s1.Name))
			{
				status.NextPartial(false, SqlDatabaseObject.ObjectName(assembly.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
				if (status.StopProcess)
					throw new UserBrokenProcessException();
				// The row HTML is built by hand; the same string is added to the list page and
				// passed to the TOC entry.
				oh = "<TR>\n";
				oh += HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(assembly, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName(assembly.Name, options.DbOptions.OptionalItems.ShowDefaultOwner)));
				oh += HtmlHelper.TableCell(HtmlHelper.MakeObjectHrefByName(assembly.Obj.Owner, ObjectType.User, this.Database.Objects, this.Database.ObjectCollections[ObjectType.User], SqlDatabaseObject.ObjectName(assembly.Obj.Owner , options.DbOptions.OptionalItems.ShowDefaultOwner)));
				
				// This overload takes no per-type flag, so the extended-property column does not
				// depend on the assembly's ExtendedProperties option.
				h = assembly.GetExtPropSqlObject(options.DbOptions.ExtPropName);
				oh += HtmlHelper.TableCell(h);
				
				oh += HtmlHelper.TableCell(DocAppOptions.Instance.FormatDate(assembly.Obj.CreateDate) + "&nbsp;");
				oh += "</TR>\n";
				rowStr += oh;
				// Enter and Leave bracket each assembly's own page generation in the shared
				// HtmlFilesRelations instance.
				HtmlFilesRelations.Instance.Enter();
				assembly.Documenting(options, files, index, glossary);
				HtmlFilesRelations.Instance.Leave();
				toc.AddObject(assembly.Name, assembly.Url, string.Empty, string.Empty, string.Empty, ObjectType.Assembly, oh);
				total++;
			}

			template.Replace("<!--HREF_FUNCTIONS-->", HtmlHelper.MakeOptionalHref("functions.htm", "Functions", options));
			template.Replace("<!--HREF_PROCEDURES-->", HtmlHelper.MakeOptionalHref("procedures.htm", "Procedures", options));
			template.Replace("<!--HREF_DATATYPES-->", HtmlHelper.MakeOptionalHref("datatypes.htm", "Datatypes", options));
			template.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
			// The TOC root is created after the loop, once all assembly entries have been added.
			toc.MakeRoot("Assemblies", "2005Assemblies", files.GetDbUrl("assemblies.htm"), ObjectType.Assembly);
			template.Replace("<!--ROW_LIST-->", rowStr);
			template.Replace("<!--TOTAL_ROWS-->", total.ToString(CultureInfo.CurrentCulture));
			// With no assemblies the ASSEMBLIES block is switched by SelectBlock and, unless empty
			// sections are shown, also disabled.
			HtmlHelper.SelectBlock(template, "ASSEMBLIES", total == 0);
			if (!options.ShowEmptySections)			
			{
				HtmlHelper.DisableBlock(template, "ASSEMBLIES", total == 0);
			}

			// The header and footer use the server and database names and the assembly type label,
			// with no object name.
			var side = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString(ObjectType.Assembly), string.Empty, string.Empty);
			files.WriteResultFile(files.GetDbPath("assemblies.htm"), template.ToString(), side);
			
			Logging.Logger.Info("Documenting AssemblyCollection finished successfully");
		}
		
		public override string PageByFileGroup(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			return string.Empty;
		}
		
		public override string PageByOwner(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			return string.Empty;
		}
		
		public override string PageByPartitionScheme(ChmTocNode tree, string owner, DocOptions options, DocFiles files)
		{
			return string.Empty;
		}
	}
}
