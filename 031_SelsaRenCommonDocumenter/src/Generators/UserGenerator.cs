/*
 * Writes the documentation section for one database user, held in the User property, which must be
 * set before Generate is called. Generate writes a bookmarked title, then the description,
 * properties, roles, owned objects, dependencies, extended properties and permissions, and ends
 * with the SQL script. Most of these sections are written only when their option is checked under
 * the key from DictKey. UsersGenerator reuses a single instance and reassigns User before each
 * call, so each call reads only the current User.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
	/// <summary>
	/// Generates User
	/// </summary>
	internal class UserGenerator : ObjectGenerator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UserGenerator"/> class.
		/// </summary>
		/// <param name="context">The datasource context.</param>
		public UserGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
		{
		}

		/// <summary>
		/// Rebuilt on every read from the user object type, the current User and Context. Every
		/// option check in this class looks up a section name under this key, so reassigning User
		/// also changes which options apply.
		/// </summary>
		internal string DictKey
		{
			get { return DictKeyProvider.GetObjectKey(ObjectType.User, User, Context); }
		}

		/// <summary>
		/// Not cleared after Generate; each caller assigns the next user before calling Generate
		/// again.
		/// </summary>
		internal SqlUser User { get; set; }
		
		/// <summary>
		/// Generates the User
		/// </summary>
		/// <param name="generator">The <see cref="T:SelsaRen.Common.Documenter.DocumentGenerator"></see>.</param>
		internal override void Generate(DocumentGenerator generator)
		{
			// Only the title is placed between StartBookmark and EndBookmark for this user.
			generator.StartBookmark(Context, User);
			GenerateTitle(generator, User, "User", GeneralHelper.GetFullObjectName(Database, User, generator.Options));
			generator.EndBookmark();
			// The third argument is whether the ExtendedProperties option is checked for this
			// user's key.
			GenerateDescription(generator, User, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));
			GenerateProperties(generator);
			GenerateRoles(generator);
			GenerateObjects(generator);

			GenerateDependencies(generator, User);

			GenerateExtendedProperties(generator, User);

			// The permissions section is written only when the Permissions option is checked, and
			// uses the fixed PermissionDescriptions list.
			if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Permissions"))
			{
				GenerateOwnerPermissions(generator, User, PermissionDescriptions);
			}

			// Advances partial progress once per user, before the script is written;
			// UsersGenerator sets the maximum for this progress from the count of listed users.
			generator.SetPartialProgressInc();

			//Script is always placed at the end of user generation
			GenerateSqlScript(generator, User);
		}

		/// <summary>
		/// Generates the list of objects user owns
		/// </summary>
		/// <param name="generator">The <see cref="T:SelsaRen.Common.Documenter.DocumentGenerator"></see>.</param>
		private void GenerateObjects(DocumentGenerator generator)
		{
			//Generates information about Objects
			if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Objects"))
			{
				// Lists the objects that Database.GetObjectsByUserId returns for User.Id, with a
				// count labelled "object(s)", or the OnEmptyList text when none are returned.
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
					new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
				description.Header = "Objects";
				description.ObjectNameForCounter = "object(s)";
				description.OnEmptyList = "No objects exist";
				// The name column is a link to the row's object itself (GetSelf), with a width of
				// 450.
				description.Columns.Add(
					new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSelf, Resources.NAME_COLUMN_CAPTION,
					                                        new WidthDescription(450d), false));
				description.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetObjectTypeName, "Type"));
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context,
				                                                       Database.GetObjectsByUserId(User.Id),
				                                                       description);
			}
		}

		/// <summary>
		/// Generates information about User Properties
		/// </summary>
		/// <param name="generator">The <see cref="T:SelsaRen.Common.Documenter.DocumentGenerator"></see>.</param>
		private void GenerateProperties(DocumentGenerator generator)
		{
			// Writes a one-row property table for User, with a secondary header written just
			// before it.
			if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
			{
				generator.SetStyle(StyleTypes.SecondaryHeader);
				generator.WriteLine("User Properties");
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
					new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
				description.Columns.Add(new TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION, false));
				description.Columns.Add(new TableColumnLinkDbToServerGenerator<SqlObject>(DelegateHelper.GetUserLogin, "Login"));
				description.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));
				// Only a Sql2012User gets more than the name, login and id columns. For example, a
				// Sql2012User with an empty DefaultLanguageName gets four columns: name, login, id
				// and authentication type.
				Sql2012User user = User as Sql2012User;
				if (user != null)
				{
					if (!string.IsNullOrEmpty(user.DefaultLanguageName))
					{
						description.Columns.Add(
		     new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetUserDefaultLanguage, Resources.USER_DEFAULT_LANGUAGE_COLUMN_CAPTION));
					}
					description.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetUserAuthenticationType,Resources.USER_AUTHENTICATION_TYPE_COLUMN_CAPTION));
				}
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, User, description);
			}
		}

		/// <summary>
		/// Generates information about User Roles
		/// </summary>
		/// <param name="generator">The <see cref="T:SelsaRen.Common.Documenter.DocumentGenerator"></see>.</param>
		private void GenerateRoles(DocumentGenerator generator)
		{
			// Lists the roles assigned to User, each as a link, without a count line.
			if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Roles"))
			{
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
					new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
				description.Header = "Roles";
				description.ShowCount = false;
				description.OnEmptyList = "No roles exist";
				description.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSelf, "Role"));
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context,
				                                                       Context.Database.GetListAssignedRoles(User),
				                                                       description);
			}
		}

#pragma warning disable 0414
		/// <summary>
		/// Pairs each permission keyword with its caption; the two captions containing \r\n are
		/// split over two lines.
		/// </summary>
		private static readonly PermissionDescription[] PermissionDescriptions =
		{
			new PermissionDescription("ALTER", "Alter"),
			new PermissionDescription("CONTROL", "Control"),
			new PermissionDescription("SELECT", "Select"),
			new PermissionDescription("INSERT", "Insert"),
			new PermissionDescription("UPDATE", "Update"),
			new PermissionDescription("DELETE", "Delete"),
			new PermissionDescription("EXECUTE", "Execute"),
			new PermissionDescription("REFERENCES", "DRI"),
			new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
			new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition"),
			new PermissionDescription("SEND", "Send"),
			new PermissionDescription("RECEIVE", "Receive")
		};
#pragma warning restore 0414
	}
}
