/*
 * Writes the list of database users and then a full section for each listed user. Generate opens a
 * "Users" header bookmark, builds a four-column table description and sorts Database.Users by
 * name. It then writes the table with GenerateTable. The list that GenerateTable returns, not
 * Database.Users, sets the progress maximum and drives the per-user loop, so both always cover the
 * same users.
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
	/// Generates Users
	/// </summary>
	internal class UsersGenerator : ObjectsGenerator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UsersGenerator"/> class.
		/// </summary>
		/// <param name="context">The datasource context.</param>
		public UsersGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
		{
		}

		/// <summary>
		/// Generates information related to Users
		/// </summary>
		/// <param name="generator">The <see cref="T:SelsaRen.Common.Documenter.DocumentGenerator"></see>.</param>
		internal override void Generate(DocumentGenerator generator)
		{
			if (ConsoleHelper.IsBatchMode)
			{
				ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingUsers, Database.Name));
			}
			generator.SetStyle(StyleTypes.Header);
			generator.StartBookmark(Context, "Users");
			generator.WriteLine("List of users");
			generator.EndBookmark();
			TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
				new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
			description.Header = "Users";
			description.OnEmptyList = "No users exist";
			description.TableWidth = new WidthDescription(95d, true);
			description.CheckObject = null;
			description.ObjectNameForCounter = "user(s)";
			description.Columns.Add(new TableColumnObjectNameGenerator());
			description.Columns.Add(new TableColumnLinkDbToServerGenerator<SqlObject>(DelegateHelper.GetUserLogin, "Login"));
			description.Columns.Add(new TableColumnDescriptionGenerator());
			description.Columns.Add(new TableColumnLinksGenerator(DelegateHelper.GetAssignedRoles, "Assigned roles"));
			// Sorts Database.Users in place with the culture-sensitive string.CompareTo, so the
			// shared list stays in this order for code that reads it afterwards.
			Database.Users.Sort((a, b) => a.Name.CompareTo(b.Name));
			var userList = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.Users,
			                                                      description);
			//Adds count step for listed users
			generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, userList.Count, ObjectType.User));
			// A single UserGenerator is reused for all users; only its User property changes
			// between iterations, and each Generate call advances progress by one step.
			UserGenerator userGenerator = new UserGenerator(Context);
			foreach (SqlUser user in userList)
			{
				if (ConsoleHelper.IsBatchMode)
				{
					ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingOnlyName, user.Name));
				}
				userGenerator.User = user;
				userGenerator.Generate(generator);
			}
		}
	}
}
