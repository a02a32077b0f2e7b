/*
 * Builds HTML documentation pages for database roles and routes from objects supplied by the
 * scripting layer. The Role and Route constructors register one option list per DictKey in
 * DbObjectOptionCollection, and their IsChecked helpers later read it to decide which page
 * sections and index entries appear. RoleCollection.ReloadList fills the collection and the
 * selection, then ReloadMetadata resets and recomputes each role's flags, description and member
 * list, querying a live database under DbMutex.Mutex. RoleCollection.Documenting writes the
 * roles.htm summary and calls Role.Documenting for each analyzable role between HtmlFilesRelations
 * Enter and Leave. Route.Documenting fills Route.htm from the route's scripting properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;
using System.Collections.Specialized;
using System.Globalization;
using System.Data;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	#region Role

	public class Role : SqlDatabaseObject
	{
		public Role(BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
			: base(database, obj)
		{
			// The option list is built only by the first Role constructed for this DictKey; later
			// instances reuse it, so its Checked values come from the DumpRoleOptions in effect at
			// that first construction.
			if (!DbObjectOptionCollection.Contains(DictKey))
			{
				List<DbObjectOption> list = new List<DbObjectOption>();

				DumpRoleOptions options = m_database.CommonOptions.DbOptions.RoleOptions;

				DbObjectOption option;

				// Each enum value starts as a checked option; values with no case below become
				// null and are left out of the list.
				foreach (RoleOptionTypes optiontype in Enum.GetValues(typeof(RoleOptionTypes)))
				{
					option = new DbObjectOption { Name = optiontype.ToString(), Checked = true };

					switch (optiontype)
					{
						case RoleOptionTypes.DbPermissions:
							option.Checked = options.DbPermissions;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.DBPermissiOns;
							break;
						case RoleOptionTypes.ExtendedProperties:
							option.Checked = options.ExtendedProperties;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.ExtendedProperties;
							break;
						case RoleOptionTypes.Permissions:
							option.Checked = options.Permissions;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.PerMissions;
							break;
						case RoleOptionTypes.Properties:
							option.Checked = options.Properties;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.Properties;
							break;
						case RoleOptionTypes.Users:
							option.Checked = options.Users;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.UsErs;
							break;
						default:
							option = null;
							break;
					}
					if (option != null) list.Add(option);
				}

				DbObjectOptionCollection.Add(DictKey, list);
			}
		}

		/// <summary>
		/// Roles are never reported as system objects, so the built-in public role and fixed roles
		/// are treated like user-defined ones here.
		/// </summary>
		public override bool IsSystem
		{
			get { return false; }
		}

		private bool IsChecked(RoleOptionTypes option)
		{
			return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
		}

		public StringCollection Users { get; } = new StringCollection();

		public string Description { get; set; }

		public bool IsApp { get; set; }

		public bool IsFixed { get; set; }

		public bool IsPublic { get; set; }

		/// <summary>
		/// Roles have no object-level permission set; their permissions are gathered separately in
		/// Documenting through GetUserRolePermissions.
		/// </summary>
		public override PermissionObjectSet PermissionSet
		{
			get
			{
				return null;
			}
		}

		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			StringBuilder sb;
			string strddl;

			var strExtProps = "";

			// Works on a copy of the role.htm template whose placeholders are replaced step by
			// step; the finished text is written to Path at the end.
			sb = new StringBuilder(global::SelsaRen.Common.Documenter.Classes.Templates.Instance["role.htm"]);

			var href = Url;
			var path = Path;

			index.AddElement(Name + " role", href);
			// The child entries between AddStartChild and AddLastChild point at anchors inside
			// this role's page, and each is added only when its matching section is enabled.
			index.AddStartChild();
			if (IsChecked(RoleOptionTypes.Users))
			{
				index.AddElement("users", href + "#user");
			}
			if (IsChecked(RoleOptionTypes.Properties))
			{
				index.AddElement("properties", href + "#properties");
			}
			if (IsChecked(RoleOptionTypes.Permissions))
			{
				index.AddElement("permissions", href + "#permissions");
			}
			if (options.DbOptions.PerformanceIntensive.Ddl)
			{
				index.AddElement("ddl", href + "#ddl");
			}
			index.AddLastChild();

			#region Users

			StringBuilder str = new StringBuilder();
			// Builds one table row per member of the role, in the order of the Users collection.
			foreach (string userName in Users)
			{
				// A member is looked up as a role first, and is linked as a user only when no role
				// of that name exists, so nested roles link to role pages.
				if (Utilities.GetObject(userName, ObjectType.Role, m_database.Objects, m_database.ObjectCollections[ObjectType.Role]) == null)
				{
					var row = HtmlHelper.MakeObjectHrefByName(
						userName,
						ObjectType.User,
						m_database.Objects,
						m_database.ObjectCollections[ObjectType.User],
						string.Empty);

					str.Append(HtmlHelper.MakeRow(row));
				}
				else
				{
					var row = HtmlHelper.MakeObjectHrefByName(
						userName,
						ObjectType.Role,
						m_database.Objects,
						m_database.ObjectCollections[ObjectType.Role],
						string.Empty);

					str.Append(HtmlHelper.MakeRow(row));
				}
			}

			#endregion

			#region Create role

			// For fixed roles, a script made up only of whitespace and "go" text is shown as "NA";
			// for example, "GO" is trimmed and lowered to "go", which becomes empty and so gives
			// "NA".
			if (IsFixed)
			{
				strddl = GetObjectDdl(options);

				if (strddl.Trim().ToLower(CultureInfo.CurrentCulture).Replace("go", "").Length == 0)
				{
					strddl = "NA";
				}

				strddl = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(strddl));
			}
			else
			{
				// For other roles the DDL block is disabled when the script is empty, instead of
				// printing a placeholder.
				strddl = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options)));
				if (GetObjectDdl(options) == string.Empty)
				{
					HtmlHelper.DisableBlock(sb, "DDL", true);
				}
			}

			#endregion

			#region Permissions

			// The permission text is built and inserted only when the Permissions option is
			// checked for roles.
			if (IsChecked(RoleOptionTypes.Permissions))
			{
				string permissions = HtmlHelper.GetFullUserRolePermissions(
					IsChecked(RoleOptionTypes.Permissions),
					m_database.DocumentingCompatibilityLevel,
					Utilities.GetUserRolePermissions(SqlObject.Id, m_database, files, options),
					files,
					options);

				sb.Replace("<!--PERMISSIONS-->", permissions);
			}

			#endregion

			sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			sb.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
			sb.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
			sb.Replace("<!--TYPE-->", Description);

			// The owner row is added only for Sql2005Role objects whose owning principal name is
			// non-empty; the inserted row contains the OWNER1 placeholder, so the owner link can
			// only be filled after it.
			Sql2005Role sqlRole = SqlObject as Sql2005Role;
			if (sqlRole != null && sqlRole.OwningPrincipalName.Length > 0)
			{
				var ownerTemplate = @"
						<TR>
							<TD>&nbsp;Owner&nbsp;</TD>
							<TD>&nbsp;<!--OWNER1-->&nbsp;</TD>
						</TR>";
				sb.Replace("<!--OWNER-->", ownerTemplate);

				var userLink = HtmlHelper.MakeObjectHrefByName(
					sqlRole.OwningPrincipalName,
					ObjectType.User,
					m_database.Objects,
					m_database.ObjectCollections[ObjectType.User],
					SqlDatabaseObject.ObjectName(sqlRole.OwningPrincipalName, options.DbOptions.OptionalItems.ShowDefaultOwner));

				sb.Replace("<!--OWNER1-->", userLink);
			}

			#region Fill variables

			// SelectBlock receives whether the member list turned out empty.
			HtmlHelper.SelectBlock(sb, "USERS", str.Length == 0);

			sb.Replace("<!--USERS-->", str.ToString());
			sb.Replace("<!--DDL-->", strddl);

			// strExtProps stays empty in this method, so SelectBlock always receives true here and
			// the DBPERMISSIONS placeholder is replaced with an empty string.
			HtmlHelper.SelectBlock(sb, "DBPERMISSIONS", strExtProps.Length == 0);

			sb.Replace("<!--DBPERMISSIONS-->", strExtProps);

			ReplaceExtTemplate(sb, options, files);
			HtmlHelper.ReplaceExtParametersTemplate(sb);
            #endregion

            // The users section is hidden when its option is off, or when there are no members and
            // empty sections are not shown.
            HtmlHelper.DisableBlock(sb, "USERS", !IsChecked(RoleOptionTypes.Users) ||
				(str.Length == 0 && !options.ShowEmptySections));
			HtmlHelper.DisableBlock(sb, "PROPERTIES", !IsChecked(RoleOptionTypes.Properties));
			HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
			// With strExtProps empty, this section stays visible only when the DbPermissions
			// option is checked and ShowEmptySections is on.
			HtmlHelper.DisableBlock(sb, "DBPERMISSIONS", !IsChecked(RoleOptionTypes.DbPermissions) ||
				(strExtProps.Length == 0 && !options.ShowEmptySections));
            HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(RoleOptionTypes.ExtendedProperties));

			TopBottomContent tbc = new TopBottomContent(m_database.DatabaseInfo.ServerName, m_database.DatabaseInfo.DatabaseName,
				SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name);
			files.WriteResultFile(path, sb.ToString(), tbc);

		}
	}

	#endregion

	#region RoleCollection

	/// <summary>
	/// Holds the database's Role objects and produces both the roles summary page and each role's
	/// own page.
	/// </summary>
	public class RoleCollection : ScriptingBaseCollection<Role>
	{
		public RoleCollection(BaseDocDatabase db)
			: base(db)
		{
		}

		public override string DocumentingString
		{
			get { return DocCommon.UpdateStrings(global::SelsaRen.Common.Documenter.Properties.strings.DocumentingRoles); }
		}

		/// <summary>
		/// Roles are not grouped by filegroup, partition scheme or schema, which fits the PageBy
		/// methods below returning empty strings.
		/// </summary>
		public override bool GroupedByFg
		{
			get { return false; }
		}

		public override bool GroupedByPs
		{
			get { return false; }
		}

		public override bool IsSchemaBased
		{
			get { return false; }
		}

		public override string ReloadingString
		{
			get { return DocCommon.UpdateStrings(global::SelsaRen.Common.Documenter.Properties.strings.ReloadingRoles); }
		}

		public override Controls.Classes.SqlVersion StartCompatibility
		{
			get { return Controls.Classes.SqlVersion.SqlAzure; }
		}

		public override ObjectType Type
		{
			get { return ObjectType.Role; }
		}

		public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index,
			Glossary glossary)
		{
			Logger.Info("Documenting RoleCollection started.");

			StringBuilder content = new StringBuilder();
			StringBuilder sb;

			string str;
			StringBuilder link;

			// The first count sizes the progress bar; it is then reset and reused as the number of
			// rows written, which feeds TOTAL_ROWS and the empty-section checks.
			int count = this.Cast<Role>()
 .Count(role => role.Analyzable);
			status.InitPartial(count);
			count = 0;

			sb = new StringBuilder(global::SelsaRen.Common.Documenter.Classes.Templates.Instance["roles.htm"]);
			// Roles are written sorted by Type and then by Name, and only analyzable roles are
			// included.
			foreach (Role role in
				this.Cast<Role>().Where(role => role.Analyzable).OrderBy(s1 => s1.Type).ThenBy(s1 => s1.Name))
			{
				status.NextPartial(false, SqlDatabaseObject.ObjectName(role.Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
				// A stop request from the status reporter ends documenting by throwing
				// UserBrokenProcessException, so roles.htm is not written.
				if (status.StopProcess)
				{
					throw new UserBrokenProcessException();
				}

				link = new StringBuilder("<TR>\n");
				link.Append(HtmlHelper.TableCell(HtmlHelper.MakeObjectHref(role, options.DbOptions.OptionalItems.ShowDefaultOwner,
					SqlDatabaseObject.ObjectName(role.Name, options.DbOptions.OptionalItems.ShowDefaultOwner))));
				link.Append(HtmlHelper.TableCell(role.Description));
				str = "";
				// Members are resolved as roles first and as users otherwise, the same rule
				// Role.Documenting uses for its member rows.
				foreach (string userName in role.Users)
				{
					if (Utilities.GetObject(userName, ObjectType.Role, Database.Objects, Database.ObjectCollections[ObjectType.Role]) == null)
					{
						str += HtmlHelper.MakeObjectHrefByName(userName, ObjectType.User, Database.Objects,
							Database.ObjectCollections[ObjectType.User], string.Empty) + ", ";
					}
					else
					{
						str += HtmlHelper.MakeObjectHrefByName(userName, ObjectType.Role, Database.Objects,
							Database.ObjectCollections[ObjectType.Role], string.Empty) + ", ";
					}
				}

				// Drops the trailing ", " separator; for links A and B the text "A, B, " becomes
				// "A, B", and an empty member list stays empty.
				if (str.Length > 2) str = str.Substring(0, str.Length - 2);
				link.Append(HtmlHelper.TableCell(str));
				link.Append("</TR>\n");
				content.Append(link);

				// The same row markup is used both in the summary table and in the
				// table-of-contents entry for the role.
				toc.AddObject(role.Name, role.Url, string.Empty,
					string.Empty,
					string.Empty, ObjectType.Role, link.ToString());

				// Each role page is written between Enter and Leave on HtmlFilesRelations, pairing
				// the page with the relations tracked for it.
				HtmlFilesRelations.Instance.Enter();
				role.Documenting(options, files, index, glossary);
				HtmlFilesRelations.Instance.Leave();
				count++;
			}

			// With no roles documented, the ROLES block is selected as empty, and it is also
			// disabled unless empty sections are shown.
			HtmlHelper.SelectBlock(sb, "ROLES", count == 0);
			if (!options.ShowEmptySections)
			{
				HtmlHelper.DisableBlock(sb, "ROLES", count == 0);
			}
			sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			sb.Replace("<!--ROW_LIST-->", content.ToString());
			sb.Replace("<!--TOTAL_ROWS-->", count.ToString(CultureInfo.CurrentCulture));
			sb.Replace("<!--HREF_USERS-->",
				HtmlHelper.MakeOptionalHref("users.htm", "Users", options));

			sb.Replace("<!--HREF_DBOVERVIEW-->",
				HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

			// Registers the roles root node in the table of contents after all role entries have
			// been added.
			toc.MakeRoot("Roles", "2000Roles",
				   files.GetDbUrl("roles.htm"), ObjectType.Role);

			TopBottomContent tbc = new TopBottomContent(Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName,
				SqlObjectUtil.GetObjectTypeString(ObjectType.Role), string.Empty, string.Empty);
			files.WriteResultFile(files.GetDbPath("roles.htm"), sb.ToString(), tbc);

			Logger.Info("Documenting RoleCollection finished successfully.");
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

		public override void ReloadList(MsSQL.Db.MsSQLConnection db, SelectionCollection objects)
		{
			// Wraps each role from the scripting layer with GetObject; its identity is added to
			// the selection, marked as selected, only when not already present.
			foreach (SelsaRen.Common.Scripting.SqlObject xobj in Database.DbScripting.GetCollectionByObjectClass(SqlObjClass.Role))
			{
				SqlObject obj = GetObject(xobj);
				ObjectIdent ident = new ObjectIdent(obj.Key, obj.Name, obj.Owner);
				if (!objects.Objects.ContainsKey(ident))
				{
					objects.Add(ident, true);
				}
				// The Key-based Contains check stops a repeated reload from adding the same role
				// twice.
				if (!Contains((Role)obj))
				{
					Add((Role)obj);
				}
			}
		}

		public override void ReloadMetadata(MsSQL.Db.MsSQLConnection db, ObjectSelection objects, StatusReporting status)
		{
			SelsaRen.Common.Logging.Logger.Info("Loading RoleCollection started.");

			// The base reload runs first, and the per-role pass below then refines every role it
			// left in the collection.
			base.ReloadMetadata(db, objects, status);
			status.InitPartial(Count);

			foreach (Role role in this)
			{
				status.NextPartial(true, string.Format(
					CultureInfo.InvariantCulture,
					SelsaRen.Common.Documenter.Properties.strings.ReloadingObject,
					SqlDatabaseObject.ObjectName(role.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner)));

				if (status.StopProcess)
				{
					throw new UserBrokenProcessException();
				}

				// Flags and members are reset before being recomputed, so reloading twice does not
				// keep stale values or duplicate members.
				role.Users.Clear();
				role.IsFixed = false;
				role.IsApp = false;
				role.IsPublic = false;

				// The name is trimmed and lowercased before comparing, so " Public " also counts;
				// the public role is marked fixed and is not queried.
				if (role.Name.ToLower(CultureInfo.CurrentCulture).Trim() == "public")
				{
					role.IsFixed = true;
					role.IsPublic = true;
					role.IsApp = false;
				}
				else if (DocExtensions.IsLive(Database))
				{
					string strQuery = "select u.name name,u.uid  id,u.issqlrole issqlrole,u.isapprole isapprole " +
									  "from sysusers u " +
									  "where (u.isapprole > 0 or u.issqlrole > 0) and u.uid =  {0}";

					// Queries on the shared connection are serialized through DbMutex.Mutex.
					lock (DbMutex.Mutex)
					{
						using (DataTable table = db.ExecuteQuery(string.Format(CultureInfo.CurrentCulture, strQuery, role.Obj.Id)))
						{
							// A matching sysusers row sets IsApp from isapprole; with no row,
							// IsApp stays false.
							if (table.Rows.Count > 0)
							{
								role.IsApp = Convert.ToBoolean(table.Rows[0]["isapprole"], CultureInfo.InvariantCulture);
							}
						}
					}
					// Application roles skip the fixed-role lookup. Only that lookup is inside the
					// try, so a failure in the sysusers query above propagates to the caller.
					if (!role.IsApp)
					{
						try
						{
							// IsFixed was reset to false above and is only set for "public", so
							// the fixed-role lookup runs on this path.
							if (!role.IsFixed)
							{
								lock (DbMutex.Mutex)
								{
									// Single quotes in the role name are doubled before it is
									// placed in the N'...' literal; for example, O'Neil becomes
									// O''Neil.
									var script = string.Format(CultureInfo.CurrentCulture, "exec sp_helpdbfixedrole @rolename  =  N'{0}'",
										role.Name.Replace("'", "''"));
									using (DataTable table = db.ExecuteQuery(script))
									{
										// Any row returned by sp_helpdbfixedrole marks the role as
										// fixed.
										if (table.Rows.Count > 0)
										{
											role.IsFixed = true;
										}
									}
								}
							}
							else
							{
								lock (DbMutex.Mutex)
								{
									db.ExecuteQuery(string.Format(CultureInfo.CurrentCulture,
									   "Select [name] From sysusers Where issqlrole = 1 AND name= N'{0}'",
									   role.Name.Replace("'", "''")));
								}
							}
						}
						catch (Exception exception)
						{
							// A failed lookup is logged and the role keeps IsFixed false, so
							// loading continues with the next role.
							Logger.Error("Loading RoleCollection failed:");
							Logger.Exception(exception);
						}
					}
				}

				// The description checks fixed first, then application role, and uses user-defined
				// otherwise.
				if (role.IsFixed)
				{
					role.Description = "Standard role (built-in)";
				}
				else
				{
					role.Description = (role.IsApp) ? "Application role" : "User-defined role";
				}

				// The public role lists every user from the scripting layer as a member; other
				// roles take the values of their Members dictionary and skip null names.
				if (role.IsPublic)
				{
					foreach (SqlUser user in Database.DbScripting.Users)
					{
						role.Users.Add(((SelsaRen.Common.Scripting.SqlObject)user).Name);
					}
				}
				else
				{
					if (role.Obj is SqlRole scriptingRole && scriptingRole.Members != null)
					{
						foreach (var kvp in scriptingRole.Members)
						{	
							var userName = kvp.Value;
							if (userName != null)
							{
								role.Users.Add(userName);
							}
						}
					}
				}
			}

			Logger.Info("Loading RoleCollection finished successfully.");
		}

		/// <summary>
		/// Matches by Key with a linear scan over the collection, not by reference.
		/// </summary>
		private bool Contains(Role role)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Key == role.Key)
				{
					return true;
				}
			}

			return false;
		}
	}

	#endregion

	#region Route

	/// <summary>
	/// Documents a single route: its constructor registers route options, and Documenting writes
	/// the route's page from its Sql2005Route properties.
	/// </summary>
	public class Route : SqlDatabaseObject
	{
		public Route(BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj)
			: base(database, obj)
		{
			// As with Role, the option list is built once per DictKey from the RouteOptions in
			// effect at the first construction.
			if (!DbObjectOptionCollection.Contains(DictKey))
			{
				List<DbObjectOption> list = new List<DbObjectOption>();

				DumpRouteOptions options = m_database.CommonOptions.DbOptions.RouteOptions;

				DbObjectOption option;

				foreach (RouteOptionTypes optiontype in Enum.GetValues(typeof(RouteOptionTypes)))
				{
					option = new DbObjectOption { Name = optiontype.ToString(), Checked = true };

					switch (optiontype)
					{
						case RouteOptionTypes.ExtendedProperties:
							option.Checked = options.ExtendedProperties;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.ExtendedProperties;
							break;
						case RouteOptionTypes.Permissions:
							option.Checked = options.Permissions;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.PerMissions;
							break;
						case RouteOptionTypes.Properties:
							option.Checked = options.Properties;
							option.Display = global::SelsaRen.Common.Documenter.Properties.GuiStrings.Properties;
							break;
						default:
							option = null;
							break;
					}
					if (option != null) list.Add(option);
				}

				DbObjectOptionCollection.Add(DictKey, list);
			}
		}

		public override PermissionObjectSet PermissionSet
		{
			get
			{
				return PermissionObjectSet.SetCheck(
					true,
					true,
					false,
					false,
					false,
					false,
					false,
					false,
					true,
					true,
					false,
					false,
					false
					);
			}
		}

		public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
		{
			StringBuilder sb;
			string strDeps, strDDL, strPermissions;
			Sql2005Route route = Obj as Sql2005Route;

			sb = new StringBuilder(global::SelsaRen.Common.Documenter.Classes.Templates.Instance["Route.htm"]);

			#region Replace common data

			sb.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
			sb.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
			sb.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));
			sb.Replace("<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner));
			string href = Url;
			string path = Path;
			// Extended properties are read and applied to the template before the other sections
			// are filled.
			var strExtProps = GetExtPropSqlObject(
				options.DbOptions.ExtPropName,
				IsChecked(RouteOptionTypes.ExtendedProperties));

			HtmlHelper.PrepareMainExtPropertyString(sb, strExtProps, files, true);

			// Index child entries mirror the sections enabled by the route options and by the
			// dependency and DDL performance switches.
			index.AddElement(Name + " route", href);
			index.AddStartChild();
			if (IsChecked(RouteOptionTypes.Properties))
			{
				index.AddElement("properties", href + "#properties");
			}
			if (options.DbOptions.PerformanceIntensive.Dependencies)
			{
				index.AddElement("dependencies", href + "#dependencies");
			}
			if (IsChecked(RouteOptionTypes.Permissions))
			{
				index.AddElement("permissions", href + "#permissions");
			}
			if (options.DbOptions.PerformanceIntensive.Ddl)
			{
				index.AddElement("ddl", href + "#ddl");
			}
			index.AddLastChild();

			#endregion

			#region Properties

			StringBuilder str = new StringBuilder();

			str.Append(HtmlHelper.MakeRow("&nbsp;Name&nbsp;", Name));
			// The owner row is added only when the route has an owning principal, and it links to
			// that principal's page.
			if (route.OwningPrincipal != null)
			{
				str.Append(HtmlHelper.MakeRow(
					"&nbsp;Owner&nbsp;",
					HtmlHelper.MakeObjectHrefByScriptingObject(
					route.OwningPrincipal, m_database,
					options.DbOptions.OptionalItems.ShowDefaultOwner)));
			}
			str.Append(HtmlHelper.MakeRow("&nbsp;Address&nbsp;", route.Address));
			str.Append(HtmlHelper.MakeRow("&nbsp;Mirror&nbsp;address&nbsp;", route.MirrorAddress));
			str.Append(HtmlHelper.MakeRow("&nbsp;Broker&nbsp;instance&nbsp;", route.BrokerInstance));
			str.Append(HtmlHelper.MakeRow("&nbsp;ID&nbsp;", route.Id.ToString(CultureInfo.CurrentCulture)));
			str.Append(HtmlHelper.MakeRow("&nbsp;Service&nbsp;name&nbsp;", route.RemoteServiceName));
			// A Lifetime of zero ticks is shown as "Never expires"; any other value is formatted
			// through DocAppOptions.
			str.Append(HtmlHelper.MakeRow("&nbsp;Expiration&nbsp;time&nbsp;",
				((route.Lifetime.Ticks == 0) ?
					"Never expires" :
					DocAppOptions.Instance.FormatDate(route.Lifetime))));

			sb.Replace("<!--PROPERTIESDATA-->", str.ToString());

			#endregion

			str = new StringBuilder();
			// Dependencies are always computed and inserted, whether or not the dependencies index
			// entry was added.
			strDeps = GetDependencies(files);
			sb.Replace("<!--DEPENDENCIES-->", strDeps);

			ReplaceExtTemplate(sb, options, files);

			strDDL = HtmlHelper.MakeDdlBlock(ColorSql.Instance.ColorCodeTsql(GetObjectDdl(options)));
			sb.Replace("<!--DDL-->", strDDL);

			// GetFullObjectPermissions receives the Permissions option, and the PERMISSIONS block
			// is also disabled below when that option is off.
			strPermissions = GetFullObjectPermissions(
				IsChecked(RouteOptionTypes.Permissions),
				files,
				options);
			sb.Replace("<!--PERMISSIONS-->", strPermissions);

			HtmlHelper.ReplaceExtParametersTemplate(sb);

			#region Fill variables

			HtmlHelper.DisableBlock(sb, "PROPERTIES", !IsChecked(RouteOptionTypes.Properties));
			HtmlHelper.DisableBlock(sb, "PERMISSIONS", !IsChecked(RouteOptionTypes.Permissions));
			HtmlHelper.DisableBlock(sb, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
			HtmlHelper.DisableBlock(sb, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked(RouteOptionTypes.ExtendedProperties));
			// The custom tags block is always removed from route pages.
			HtmlHelper.DisableBlock(sb, "CUSTOM_TAGS", true);

			#endregion

			TopBottomContent tbc = new TopBottomContent(m_database.DatabaseInfo.ServerName, m_database.DatabaseInfo.DatabaseName,
				SqlObjectUtil.GetObjectTypeString(Type), string.Empty, Name);
			files.WriteResultFile(path, sb.ToString(), tbc);

		}

		/// <summary>
		/// Reads the option registered under this route's DictKey by the constructor.
		/// </summary>
		private bool IsChecked(RouteOptionTypes option)
		{
			return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
		}
	}

	#endregion
}
