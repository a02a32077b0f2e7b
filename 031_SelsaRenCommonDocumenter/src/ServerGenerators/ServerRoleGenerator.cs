/*
 * Writes one server role's detail section. It produces a bookmarked heading that shows the role
 * name in square brackets, a property table of name and description, and a membership table with
 * one linked row per login name in the role. ServerObject must be set before Generate is called.
 * Partial progress advances once per role, at the end of the method.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
	/// <summary>
	/// Generator for server roles
	/// </summary>
	internal class ServerRoleGenerator : BaseServerObjectGenerator
	{
		#region Constructor

		/// <summary>
		/// Constructor of the generator
		/// </summary>
		/// <param name="context">Server context</param>
		public ServerRoleGenerator(ServerContext context)
			: base(context)
		{
		}

		#endregion

		#region Methods

		internal override void Generate(DocumentGenerator generator)
		{
			// Object name
			generator.SetStyle(StyleTypes.Header);

			generator.StartBookmark(context, serverObject);

			generator.Write("Server Role: ");

			// For example, a role named sysadmin is written as "[sysadmin]".
			generator.WriteLine("[" + serverObject.ServerRole.Name + "]");

			generator.EndBookmark();

			// Properties
			generator.SetStyle(StyleTypes.SecondaryHeader);

			generator.WriteLine("Server Role Properties");

			generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT, "server role", serverObject.ServerRole.Name, context.Server.Server);

			TableDescription<ServerContext, ServerObject> tableDescription = new TableDescription<ServerContext, ServerObject>();

			tableDescription.ShowCount = false;
			tableDescription.OnEmptyList = string.Empty;
			tableDescription.ObjectNameForCounter = "column(s)";
			tableDescription.Columns.Add(new TableColumnServerObjectNameGenerator(false));
			tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetServerRoleDescription), "Description"));

			// Renders the single role against the name and description columns.
			TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(generator, context, serverObject, tableDescription);

			// Members
			TableDescription<ServerContext, string> members = new TableDescription<ServerContext, string>();

			members.Header = "Server Role Membership";
			members.ShowCount = false;
			members.OnEmptyList = "No server role membership exist";
			members.ObjectNameForCounter = "column(s)";
			// Each member cell is built through DelegateHelper.GetLoginByName from the login name
			// string.
			members.Columns.Add(new TableColumnLinkServerGenerator<string>(DelegateHelper.GetLoginByName, "Role Members"));

			// Copies the role's login names into a List<string> so they can be passed to
			// GenerateTable; a role with no logins gives an empty list.
			List<string> membersList = new List<string>();
			foreach(string loginName in serverObject.ServerRole.Logins)
			{
				membersList.Add(loginName);
			}
			TableGenerator<ServerContext, string>.GenerateTable(generator, context, membersList, members);
			generator.SetPartialProgressInc();
		}

		#endregion
	}
}
