/*
 * Base class for generators that write one database object into a DocumentGenerator: a title with
 * group heading, its description, SQL script, permission tables and dependency sections.
 * GenerateDependencies fetches a Dependency2 graph node for the object and stores it in
 * m_mainDependency2. The two dependency-table methods, GetDependency2Level and the
 * Dependency2Comparer then read that field, so they only make sense after that call for the same
 * object. Permissions are turned into UserPermissions rows, sorted by Order and then by name, and
 * rendered as a table whose image columns are chosen by permission caption. Most sections are
 * skipped based on document options such as Dependencies, Ddl, ExplicitlyParse,
 * GraphicDependencies and ShowEmptySections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
	/// <summary>
	///Generator for a database object
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	internal abstract class ObjectGenerator : ObjectsGenerator
	{
		/// <summary>
		/// Graph node of the object whose dependencies are being documented. GenerateDependencies
		/// assigns it, and the dependency tables, sorting and level columns read it. It keeps its
		/// value between objects until the next assignment.
		/// </summary>
		Dependency2 m_mainDependency2;
		/// <summary>
		/// Caption of the last title written by this instance. GenerateTitle compares each new
		/// caption against it so that a run of objects of the same kind shares one group heading.
		/// </summary>
		string m_subHeading;

		internal ObjectGenerator(IDatabaseContext<IDatabaseDatasource> context)
			: base(context)
		{
		}

		#region Protected methods

		/// <summary>
		/// Generates column permissions
		/// </summary>
		/// <param name="generator">Generator</param>
		/// <param name="obj">Object</param>
		protected void GenerateColumnPermissions(DocumentGenerator generator, SqlObject obj)
		{
			// One column-permissions generator is reused for every user; only its UserName is
			// changed before each Generate call.
			ColumnPermissionsGenerator columnPermissionsGenerator = new ColumnPermissionsGenerator(Context, obj);

			// GetColumnPermissionsUserNames returns each distinct user name found in
			// obj.Permissions, in first-seen order, so each user gets exactly one pass.
			foreach (string userName in GetColumnPermissionsUserNames(obj))
			{
				columnPermissionsGenerator.UserName = userName;
				columnPermissionsGenerator.Generate(generator);
			}
		}

		/// <summary>
		/// Generates database object dependencies
		/// </summary>
		/// <param name="generator">Generator</param>
		/// <param name="obj">Object</param>
		protected void GenerateDependencies(DocumentGenerator generator, SqlObject obj)
		{
			// When the Dependencies option is off, the method returns before any progress text is
			// set and leaves m_mainDependency2 unchanged.
			if (!generator.Options.DbOptions.PerfomanceIntensive.Dependencies)
			{
				return;
			}

			generator.SetPartialProgressText(Resources.PROGRESS_GENERATE_DEP_INFO_DATABASE_OBJECT,
				obj.ObjectClassName.ToLowerInvariant(),
				GeneralHelper.GetFullObjectName(Context.Database, obj, generator.Options));

			// parsedObject stays null when the context or datasource cast below yields null,
			// because the null-conditional call is then skipped.
			// GenerateColumnLevelDependenciesFromParse returns early on null.
			ParsedObject parsedObject = null;

			// Online databases ask the server for the graph node; offline ones ask the offline
			// datasource. Both paths fill the same field and the same out value.
			if (Context.DatabaseType.IsOnline())
			{
				OnlineDatabaseContext onlineContext = Context as OnlineDatabaseContext;

				// If Context is not an OnlineDatabaseContext, the ?. makes m_mainDependency2 null,
				// and the tables below then show only their empty-list text, or nothing at all.
				m_mainDependency2 = onlineContext?.Server.GetDependency2Object(Database.InternalScripting,
						obj, out parsedObject);
			}
			else
			{
				OfflineDatabaseDataSource offlineDatabaseDataSource = Database as OfflineDatabaseDataSource;

				m_mainDependency2 = offlineDatabaseDataSource?.GetDependency2Object(Database.InternalScripting,
					obj, out parsedObject);
			}

			// Both table methods read m_mainDependency2 rather than taking it as a parameter, so
			// they must run after the assignment above. Dependents are written first, then the
			// objects this one depends on.
			GenerateObjectsThatDependOnCurrentFromParse(generator, obj);
			GenerateObjectsThatCurrentDependOnFromParse(generator, obj);

			// Column-level and graphical sections need the explicit parse.
			// GenerateGraphicDependencies checks this option again, together with
			// GraphicDependencies.
			if (generator.Options.DbOptions.PerfomanceIntensive.ExplicitlyParse)
			{
				GenerateColumnLevelDependenciesFromParse(generator, obj, parsedObject);
				GenerateGraphicDependencies(generator, obj);
			}
			// Pairs with the SetPartialProgressText call above; it is reached only when the
			// Dependencies option is on.
			generator.SetPartialProgressInc();
		}

		/// <summary>
		/// Generates object description
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="obj">Object description is generated for</param>
		protected static void GenerateDescription(DocumentGenerator generator, SqlObject obj)
		{
			// A null or empty description writes nothing, not even the "Description" header.
			var description = GeneralHelper.GetDescription(obj, generator.Options);
			if (String.IsNullOrEmpty(description))
			{
				return;
			}
			generator.SetStyle(StyleTypes.SecondaryHeader);
			generator.WriteLine("Description");
			generator.SetStyle(StyleTypes.Section);
			generator.WriteLine(description);
		}

		/// <summary>
		/// Generates object description for output word
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="obj">Object description is generated for</param>
		/// <param name="extProp">Object which extended property will be processed</param>
		protected static void GenerateDescription(DocumentGenerator generator, SqlObject obj, bool extProp)
		{
			var description = GeneralHelper.GetDescription(obj, generator.Options);
			if (String.IsNullOrEmpty(description))
			{
				return;
			}
			generator.SetStyle(StyleTypes.SecondaryHeader);
			generator.WriteLine("Description");
			generator.SetStyle(StyleTypes.Section);

			// Unlike the other overloads, the description goes through InsertHtmlExtProp instead
			// of WriteLine, and an empty WriteLine follows to end the section.
			generator.InsertHtmlExtProp(description);
			generator.WriteLine();
		}

		/// <summary>
		/// Generates index description
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="obj">Object description is generated for</param>
		protected static void GenerateDescription(DocumentGenerator generator, SqlSubObject obj)
		{
			// Same output as the SqlObject overload, for sub-objects such as indexes.
			var description = GeneralHelper.GetDescription(obj, generator.Options);
			if (String.IsNullOrEmpty(description))
			{
				return;
			}
			generator.SetStyle(StyleTypes.SecondaryHeader);
			generator.WriteLine("Description");
			generator.SetStyle(StyleTypes.Section);
			generator.WriteLine(description);
		}

		/// <summary>
		/// Generates extended property
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="obj">Object extended properties are generated for</param>
		protected void GenerateExtendedProperties(DocumentGenerator generator, SqlObject obj)
		{
			// Top-level objects pass null as the third argument, while the SqlSubObject overload
			// passes the sub-object itself.
			GenerateExtendedProperties(generator, obj.ExProperties, null);
		}

		/// <summary>
		/// Generates extended properties
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="obj">Object extended properties are generated for</param>
		protected void GenerateExtendedProperties(DocumentGenerator generator, SqlSubObject obj)
		{
			GenerateExtendedProperties(generator, obj.ExProperties, obj);
		}

		/// <summary>
		/// Generates object permissions
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="obj">Object permissions are generated for</param>
		protected void GenerateObjectPermissions(DocumentGenerator generator, SqlObject obj, PermissionDescription[] permissionDescriptions)
		{
		   // Rows are keyed by user or role, hence the "User/role" caption. A null columnsParent
		   // means no "Columns" link column is added.
		   GeneratePermissions(generator, SortUserPermissions(GetObjectPermissions(obj.Permissions)), 
				permissionDescriptions, "User/role", null);
		}

		/// <summary>
		/// Generates object permissions
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="owner">Object permissions are generated for</param>
		protected void GenerateOwnerPermissions(DocumentGenerator generator, SqlObject owner, PermissionDescription[] permissionDescriptions)
		{
			// Lists what the owner holds permissions on: rows are keyed by each permission's
			// Parent object rather than by user, hence the "Object" caption.
			GeneratePermissions(generator, SortUserPermissions(GetOwnerObjectPermissions(Database.GetOwnerPermissions(owner))), 
				permissionDescriptions, "Object", null);
		}

		/// <summary>
		/// Sub-object script: gated by the same Ddl option as the SqlObject overload, but it sets
		/// no formatter options and no progress.
		/// </summary>
		protected static void GenerateSqlScript(DocumentGenerator generator, SqlSubObject obj)
		{
			if (!generator.Options.DbOptions.PerfomanceIntensive.Ddl)
			{
				return;
			}

			string originalScript;
			obj.ScriptCreate(out originalScript);

			Generator.GenerateSqlScript(generator, originalScript);
		}

		/// <summary>
		/// Same rows as GenerateObjectPermissions, but obj is passed as columnsParent, so each row
		/// also gets a "Columns" link built by ColumnPermissionsLink.
		/// </summary>
		protected void GenerateTablePermissions(DocumentGenerator generator, SqlObject obj, PermissionDescription[] permissionDescriptions)
		{
			GeneratePermissions(generator, SortUserPermissions(GetObjectPermissions(obj.Permissions)), 
				permissionDescriptions, "User/role", obj);
		}

		/// <summary>
		/// Generates object title
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="obj">Object</param>
		/// <param name="objCaption">Object caption</param>
		/// <param name="objName">Object name</param>
		protected void GenerateTitle(DocumentGenerator generator, SqlObject obj, string objCaption, string objName)
		{
			generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECT,
				objCaption.ToLowerInvariant(), objName);

			generator.SetStyle(StyleTypes.Header);

			// A heading is emitted only when the caption changes. For example, titles for Table,
			// Table, View produce "Tables" once before the first table and "Views" before the
			// view.
			if (m_subHeading == null || objCaption != m_subHeading)
			{
				m_subHeading = objCaption;

				// The plural is formed by appending "s", so "Assembly" is first changed to give
				// "Assemblies". m_subHeading keeps the unchanged caption for later comparisons.
				if (objCaption == "Assembly")
				{
					objCaption = "Assemblie";
				}
				generator.InsertHtml($"<h3>{objCaption}s</h3>");
			}
			
			// Writes a title line such as "Table: dbo.Orders", formatted with the invariant
			// culture.
			generator.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0}: {1}", objCaption, objName));
			
		}

		#endregion

		#region Internal methods

		internal void GenerateSqlScript(DocumentGenerator generator, SqlObject obj)
		{
			if (!generator.Options.DbOptions.PerfomanceIntensive.Ddl)
			{
				return;
			}

			// The formatter options are changed on the object's own formatter and must be set
			// before ScriptCreate.
			obj.Formater.Options.ScriptType = ObjectScriptType.Show;
			obj.Formater.Options.AddOwnerCommentForParser = false;
			// Extended properties are left out of the script when the document's ExtProperties
			// option is off.
			obj.Formater.Options.IgnoreExtendedProperties = !generator.Options.DbOptions.ExtProperties;

			generator.SetPartialProgressText(Resources.PROGRESS_GENERATE_SQL_DATABASE_OBJECT,
				obj.ObjectClassName.ToLower(CultureInfo.InvariantCulture),
				GeneralHelper.GetFullObjectName(Context.Database, obj, generator.Options));

			string originalScript;
			// ScriptCreate returns the CREATE script through its out parameter, and the shared
			// Generator.GenerateSqlScript renders it.
			obj.ScriptCreate(out originalScript);

			Generator.GenerateSqlScript(generator, originalScript);

			generator.SetPartialProgressInc();
		}

		#endregion

		#region Private methods

		void GenerateColumnLevelDependenciesFromParse(DocumentGenerator generator, SqlObject obj, 
			ParsedObject parsedObject)
		{
			// Requires a parsed object. The object must also implement ITabledObject, or be a
			// trigger or procedure while ExplicitlyParse is on; anything else returns without
			// output.
			if (parsedObject == null || (!(obj is ITabledObject) && !(generator.Options.DbOptions.PerfomanceIntensive.ExplicitlyParse && 
				(obj is SqlTrigger || obj is SqlProcedure))))
			{
				return;
			}

			var dependencies = new List<ColumnDependencyData>();
			// Flattens the parse result into one row per dependency and column pair; a dependency
			// with no columns adds no rows.
			foreach (global::SelsaRen.Common.Dependency.Dependency d in parsedObject.Dependencies)
			{
				dependencies.AddRange(from ColumnDependency c in d.Columns select new ColumnDependencyData(d, c));
			}

			// An empty list is rendered with its OnEmptyList text only when ShowEmptySections is
			// on.
			if (dependencies.Count == 0 && !generator.Options.ShowEmptySections)
			{
				return;
			}

			var description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, ColumnDependencyData>
			{
				Header = "Column level dependencies",
				TableWidth = new WidthDescription(95, true),
				OnEmptyList = "No dependencies exist",
				ObjectNameForCounter = "column(s)"
			};
			// Each column generator receives a delegate that TableGenerator evaluates once per
			// ColumnDependencyData row.
			description.Columns.Add(new TableColumnLinkColumnDependencyGenerator(GetLinkToDependencyObject, "Object name"));
			description.Columns.Add(new TableColumnDataGenerator<ColumnDependencyData>(GetColumnName, "Column"));
			description.Columns.Add(new TableColumnDataGenerator<ColumnDependencyData>(GetParentColumnType, "Object type"));

			TableGenerator<IDatabaseContext<IDatabaseDatasource>, ColumnDependencyData>.GenerateTable(generator, Context,
				dependencies, description);
		}

		void GenerateGraphicDependencies(DocumentGenerator generator, SqlObject obj)
		{
			// Graphical dependencies are produced by the server, so offline contexts are skipped
			// entirely.
			if (Context.IsOffline())
			{
				return;
			}

			// Online contexts are expected to be OnlineDatabaseContext here, since context is
			// dereferenced below without a null check.
			var context = Context as OnlineDatabaseContext;

			// Both options are required, even though the caller already checked ExplicitlyParse.
			if (!generator.Options.DbOptions.PerfomanceIntensive.GraphicDependencies || 
				!generator.Options.DbOptions.PerfomanceIntensive.ExplicitlyParse)
			{
				return;
			}

			generator.SetPartialProgressText(Resources.PROGRESS_GENERATE_GRDEP_DATABASE_OBJECT,
				obj.ObjectClassName.ToLowerInvariant(),
				GeneralHelper.GetFullObjectName(context.Database, obj, generator.Options));

			// When the server declines for this object, the method returns before the header is
			// written, so no empty section appears.
			if (context.Server.SkipGraphicDependencies(context.Database.InternalScripting, obj)) return;

			generator.SetStyle(StyleTypes.SecondaryHeader);
			
			generator.WriteLine("Graphical dependencies");

			// The server returns a path to an image file, or null when none was made.
			string graphicPath = context.Server.GetGraphicDependencies(context.Database.InternalScripting, obj);

			if(graphicPath != null)
			{
				generator.InsertImageWithStretch(graphicPath);
				generator.WriteLine();
				// The image file is deleted right after it is inserted, so this method ends the
				// file's lifetime.
				File.Delete(graphicPath);
				return;
			}

			// A null path still leaves the header, followed by this error line.
			generator.WriteLine("Error graphic");
		}

		/// <summary>
		///Objects that current object depends on generator
		/// </summary>
		/// <param name="generator">Document generator</param>
		/// <param name="obj">Object currenty generated</param>
		void GenerateObjectsThatCurrentDependOnFromParse(DocumentGenerator generator, SqlObject obj)
		{
			// Parents holds the objects the current one depends on. With no graph node or no
			// parents, the section appears only under ShowEmptySections, and an empty array is
			// then passed so the table shows "No dependencies exist".
			if (m_mainDependency2 == null || m_mainDependency2.Parents.Count == 0)
			{
				if (!generator.Options.ShowEmptySections)
				{
					return;
				}
			}

			var description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, Dependency2>
			{
				Header = $"Objects that {GeneralHelper.GetQualifiedObjectName(obj, generator.Options)} depends on",
				TableWidth = new WidthDescription(95, true),
				OnEmptyList = "No dependencies exist",
				ObjectNameForCounter = "object(s)"
			};
			description.Columns.Add(new TableColumnLinkDependency2Generator(GetLinkToDependencyObject, "Object name"));
			description.Columns.Add(new TableColumnDataGenerator<Dependency2>(GetDependencyType,
				"Object type"));
			description.Columns.Add(new TableColumnDataGenerator<Dependency2>(GetDependency2Level,
				"Dep level"));

			// Rows are sorted by ConvertToEnumerable using the Dependency2Comparer relative to
			// m_mainDependency2.
			TableGenerator<IDatabaseContext<IDatabaseDatasource>, Dependency2>.GenerateTable(generator,
				Context, m_mainDependency2 == null ? new Dependency2[0] : ConvertToEnumerable(m_mainDependency2.Parents), description);
		}

		/// <summary>
		///Objects that depend on current object generator
		/// </summary>
		/// <param name="generator">Document generator</param>
		/// <param name="obj">Object currenty generated</param>
		void GenerateObjectsThatDependOnCurrentFromParse(DocumentGenerator generator, SqlObject obj)
		{
			// Children holds the objects that depend on the current one. The empty-case handling
			// is the same as in the Parents table.
			if (m_mainDependency2 == null || m_mainDependency2.Children.Count == 0)
			{
				if (!generator.Options.ShowEmptySections)
				{
					return;
				}
			}

			var description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, Dependency2>
			{
				Header = $"Objects that depend on {GeneralHelper.GetQualifiedObjectName(obj, generator.Options)}",
				TableWidth = new WidthDescription(95, true),
				OnEmptyList = "No dependencies exist",
				ObjectNameForCounter = "object(s)"
			};
			description.Columns.Add(new TableColumnLinkDependency2Generator(GetLinkToDependencyObject, "Object name"));
			description.Columns.Add(new TableColumnDataGenerator<Dependency2>(GetDependencyType,
				"Object type"));
			description.Columns.Add(new TableColumnDataGenerator<Dependency2>(GetDependency2Level,
				"Dep level"));

			TableGenerator<IDatabaseContext<IDatabaseDatasource>, Dependency2>.GenerateTable(generator,
				Context, m_mainDependency2 == null ? new Dependency2[0] : ConvertToEnumerable(m_mainDependency2.Children), description);
		}

		static string GetDependencyType(global::SelsaRen.Common.Dependency.Dependency dependency)
		{
			return GeneralHelper.GetDependencyTypeName(dependency);
		}

		static ObjectLink GetLinkToDependencyObject(global::SelsaRen.Common.Dependency.Dependency dependency, Internal.Options.DocOptions options, string currentDatabaseName, StringComparison databaseComparison)
		{
			// The qualified name includes the database only when the dependency's DatabaseName
			// differs from the current one under databaseComparison. For example, a dependency in
			// "Archive" seen from "Sales" gets its database prefix.
			string documentedObjectName = GeneralHelper.GetQualifiedObjectName(dependency, options, !string.Equals(currentDatabaseName, dependency.DatabaseName, databaseComparison));

			// The as cast yields null when ScripterSqlObject is not a SqlObject, and that null is
			// passed to ObjectLink as is.
			var obj = dependency.ScripterSqlObject as SqlObject;
			
			return new ObjectLink(obj, documentedObjectName);
		}

		/// <summary>
		/// Gets column name
		/// </summary>
		/// <param name="columnDependencyData">Column dependency the name is obtained of</param>
		/// <returns>Column name</returns>
		static string GetColumnName(ColumnDependencyData columnDependencyData)
		{
			return columnDependencyData.ColumnDependency.Name;
		}

		/// <summary>
		/// Gets type of the object the column belongs to
		/// </summary>
		/// <param name="columnDependencyData">Column dependency the type is obtained of</param>
		/// <returns>Dependency type name</returns>
		static string GetParentColumnType(ColumnDependencyData columnDependencyData)
		{
			// The type shown is that of the dependency owning the column, not of the column
			// itself.
			return GetDependencyType(columnDependencyData.Object);
		}

		#endregion

		/// <summary>
		/// Generates object permissions
		/// </summary>
		/// <param name="generator">Documnet generator</param>
		/// <param name="permissions">Permissions that will be generated</param>
		/// <param name="permissionDescriptions">Descriptions of the permissions</param>
		/// <param name="objCaption">Object caption, user or table</param>
		/// <param name="columnsParent">Object permissions are rendered for</param>
		void GeneratePermissions(DocumentGenerator generator, IEnumerable<UserPermissions> permissions,
			IEnumerable<PermissionDescription> permissionDescriptions, string objCaption, SqlObject columnsParent)
		{
			// ShowCount is off, so the permissions table has no row counter, unlike the dependency
			// tables.
			var description = new TableDescription<IDatabaseContext<IDatabaseDatasource>, UserPermissions>
			{
				Header = "Permissions",
				OnEmptyList = "No permissions defined",
				TableWidth = new WidthDescription(95, true),
				ShowCount = false
			};
			// The first column links to the row key, a user or role for object permissions or a
			// secured object for owner permissions, under the caption given by objCaption.
			description.Columns.Add(new TableColumnLinkGenerator<UserPermissions>(DelegateHelper.GetPermissionsObject, objCaption, new WidthDescription(75)));

			// One image column is added per description, in the order given, with a width chosen
			// by caption. A caption not listed in the switch adds no column, and the match is
			// exact, including the embedded "\r\n" in the two-line captions.
			foreach (PermissionDescription permDescription in permissionDescriptions)
			{
				// Each checker is bound to one permission, and its GetPermissionImageType is
				// called per row to pick that cell's image.
				PermissionsChecker permChecker = new PermissionsChecker(permDescription.Permission);
				switch (permDescription.Caption)
				{
					case "Delete":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(50)));
						break;
					case "DRI":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(40)));
						break;
					case "Alter":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(55)));
						break;
					case "Control":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(70)));
						break;
					case "Select":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(55)));
						break;
					case "Insert":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(55)));
						break;
					case "Update":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(55)));
						break;
					case "Execute":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(60)));
						break;
					case "Take\r\nOwnership":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(75)));
						break;
					case "View\r\nDefinition":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(70)));
						break;
					case "Send":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(45)));
						break;
					case "Receive":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(65)));
						break;
					case "Columns":
						description.Columns.Add(new TableColumnVarImageGenerator<UserPermissions>(permChecker.GetPermissionImageType, permDescription.Caption,
							StyleTypes.VerticalMiddle, new WidthDescription(65)));
						break;
				}
			}

			// Only GenerateTablePermissions passes a parent, so only table-style permissions get
			// the trailing "Columns" link column.
			if (columnsParent != null)
			{
				ColumnPermissionsLink link = new ColumnPermissionsLink(columnsParent);
				description.Columns.Add(new TableColumnTextLinkGenerator<UserPermissions>(link.GetPermissionsColumns, "Columns"));
			}

			TableGenerator<IDatabaseContext<IDatabaseDatasource>, UserPermissions>.GenerateTable(generator, Context, permissions, description);
		}

		/// <summary>
		/// Collection of permissions on columns for user
		/// </summary>
		/// <param name="obj">Current object</param>
		/// <returns>Collection of permissions present on columns</returns>
		static IEnumerable<string> GetColumnPermissionsUserNames(ISqlObject obj)
		{
			List<string> result = new List<string>();
			// Where is evaluated lazily during the foreach, so the predicate sees names added
			// earlier in the loop. For example, permissions for alice, bob and alice yield
			// ["alice", "bob"].
			foreach (SqlPermission perm in obj.Permissions.Cast<SqlPermission>().Where(perm => !result.Contains(perm.UserName)))
			{
				result.Add(perm.UserName);
			}
			return result;
		}

		/// <summary>
		/// Sort order is Order ascending, then case-insensitive name when both row keys are
		/// SqlObject. Rows keyed by plain strings compare as equal, and List.Sort is not stable, so
		/// their relative order is not fixed.
		/// </summary>
		static int CompareUserPermissions(UserPermissions permissions1, UserPermissions permissions2)
		{
			if (permissions1.Order > permissions2.Order)
				return 1;

			if (permissions1.Order < permissions2.Order)
				return -1;

			SqlObject firstObject = permissions1.DocumentedObject as SqlObject;
			SqlObject secondObject = permissions2.DocumentedObject as SqlObject;

			if (firstObject == null || secondObject == null)
				return 0;

			return CaseInsensitiveComparer.Default.Compare(firstObject.Name, secondObject.Name);
		}

		IEnumerable<UserPermissions> GetObjectPermissions(System.Collections.IEnumerable permissions)
		{
			ObjectPermissionCollection baseObjectPermissions = new ObjectPermissionCollection();
			foreach (SqlPermission perm in permissions)
			{
				var user = Database.GetUserOrRole(perm.UserId);
				// The row key is the resolved user or role object when GetUserOrRole finds one,
				// otherwise the raw user name string. That is why CompareUserPermissions and
				// GetPermissionsColumns handle both a SqlObject and a string.
				baseObjectPermissions.AddPermission((object)user?? perm.UserName, perm.PermissionTypeText, perm.PermissionStateText,
					IsColumnsPermission(perm));
			}

			return baseObjectPermissions;
		}

		static IEnumerable<UserPermissions> GetOwnerObjectPermissions(System.Collections.IEnumerable permissions)
		{
			ObjectPermissionCollection baseObjectPermissions = new ObjectPermissionCollection();
			// Rows are keyed by the secured object; a Parent that is not a SqlObject becomes a
			// null key.
			foreach (SqlPermission perm in permissions)
				baseObjectPermissions.AddPermission(perm.Parent as SqlObject, perm.PermissionTypeText,
					perm.PermissionStateText, IsColumnsPermission(perm));

			return baseObjectPermissions;
		}

		/// <summary>
		/// Gets list of objects to which the dependency are converted
		/// </summary>
		/// <param name="dependency2Array">Array of dependencies to be converted</param>
		/// <returns>Converted objects</returns>
		IEnumerable<Dependency2> ConvertToEnumerable(Dependency2Array dependency2Array)
		{
			// Only the keys of the array's pairs are kept; they are then sorted by level from the
			// main node, then by schema and name.
			List<Dependency2> retVal = dependency2Array.Select(pair => pair.Key).ToList();

			retVal.Sort(new Dependency2Comparer(m_mainDependency2));

			return retVal;
		}

		/// <summary>
		/// Gets dependency object level from main object
		/// </summary>
		/// <param name="dependency2">Level of dependency object</param>
		/// <returns>Dependency level</returns>
		string GetDependency2Level(Dependency2 dependency2)
		{
			// The level is measured from the main object's node and formatted with the invariant
			// culture.
			return dependency2.DependencyLevelTo(m_mainDependency2).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Checks if the permission is valid for columns only (not for table or other)
		/// </summary>
		/// <param name="perm">Permission to be tested</param>
		/// <returns>True if permission is for columns only, false otherwise</returns>
		static bool IsColumnsPermission(SqlPermission perm)
		{
			// With no bitmap, or with bit 0 set, the permission does not count as column-only.
			if (perm.ColumnsBitMap == null || perm.CheckBit(0))
				return false;

			var securedObj = perm.Parent as ISecuredObject;

			// The permission is column-only when the parent is an ISecuredObject and at least one
			// of its columns has its ColumnId bit set.
			return securedObj != null && securedObj.Columns.Cast<ITopObjectColumn>().Any(column => perm.CheckBit(column.ColumnId));
		}

		/// <summary>
		/// Sorts user permissions by DocumentedObject
		/// </summary>
		/// <param name="permissions">Permissions to be sorted</param>
		/// <returns>Sorted permissions</returns>
		static IEnumerable<UserPermissions> SortUserPermissions(IEnumerable<UserPermissions> permissions)
		{
			// Copies into a new list, so the caller's collection is never reordered.
			List<UserPermissions> objectPermissions = new List<UserPermissions>(permissions);
			objectPermissions.Sort(CompareUserPermissions);

			return objectPermissions;
		}

		/// <summary>
		/// Defines dependent object
		/// </summary>
		sealed class Dependency2Comparer : Comparer<Dependency2>
		{
			/// <summary>
			/// The node that levels are measured from; it is captured once per sort.
			/// </summary>
			readonly Dependency2 m_mainDependency;

			/// <summary>
			/// Initializes class with specified dependent object
			/// </summary>
			/// <param name="mainDependency"><see cref="Dependency2"/>Dependent object</param>
			internal Dependency2Comparer(Dependency2 mainDependency)
			{
				m_mainDependency = mainDependency;
			}

			/// <summary>
			///  Performs a comparison of two objects of the same type and returns a value indicating whether one object is less than, equal to, or greater than the other.
			/// </summary>
			/// <param name="x">The first object to compare.</param><param name="y">The second object to compare.</param>
			/// <returns>
			///  Value that indicates the relative order of the objects being compared.
			/// </returns>
			public override int Compare(Dependency2 x, Dependency2 y)
			{
				// A null dependency throws instead of being ordered.
				if (x == null)
					throw new ArgumentNullException("x");
				
				if (y == null)
					throw new ArgumentNullException("y");

				int retVal = m_mainDependency.DependencyLevelTo(x).CompareTo(m_mainDependency.DependencyLevelTo(y));
				if (retVal != 0)
					return retVal;

				// Ordering is by level first, then schema, with "dbo" treated as empty so it sorts
				// before every other schema under ordinal comparison, then by object name. For
				// example, at equal level, sales.A, dbo.B and dbo.A sort as dbo.A, dbo.B, sales.A.
				string firstSchemaName = x.SchemaName == "dbo" ? String.Empty : x.SchemaName;
				string secondSchemaName = y.SchemaName == "dbo" ? String.Empty : y.SchemaName;
				retVal = String.Compare(firstSchemaName, secondSchemaName, StringComparison.Ordinal);
				if (retVal == 0)
				{
					return String.Compare(x.ObjectName, y.ObjectName, StringComparison.Ordinal);
				}

				return retVal;
			}
		}

		/// <summary>
		/// Builds the per-row link target for the "Columns" cell of a table's permissions, bound to
		/// one parent object.
		/// </summary>
		internal class ColumnPermissionsLink
		{
			readonly SqlObject m_parent;

			public ColumnPermissionsLink(SqlObject parent)
			{
				m_parent = parent;
			}

			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			internal string GetPermissionsColumns(IDatabaseDatasource database, UserPermissions obj, out string text)
			{
				// The displayed text is always "Columns"; only the link target varies by row.
				text = "Columns";
				SqlObject user = obj.DocumentedObject as SqlObject;
				// The row key is either a user or role object, giving its Name, or a plain
				// user-name string.
				string userText = user != null ? user.Name : obj.DocumentedObject as string;
				// Produces a target such as "ColumnPermissions.K.alice" for parent key K and user
				// alice; rows without a usable name get null.
				if (!string.IsNullOrEmpty(userText))
					return string.Format(CultureInfo.InvariantCulture, "ColumnPermissions.{0}.{1}",
										 m_parent.Key, userText);
				return null;
			}
		}
	}
}
