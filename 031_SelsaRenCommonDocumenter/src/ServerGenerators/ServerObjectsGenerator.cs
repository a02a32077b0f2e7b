/*
 * Writes the server info part of the document in two independent stages. First, if any server
 * object type is documented, it renders an index table with one hyperlinked row per object type
 * and that type's count. Then, if server objects are to be documented, it runs each type's list
 * generator in a fixed order: alerts, backup devices, credentials, jobs, linked servers, logins,
 * operators and server roles. Both stages check the filter per type, skip zero counts unless
 * ShowEmptyNodes is on, and include credentials only when the server reports SQL 2005
 * compatibility.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
	/// <summary>
	/// Generator for database server objects
	/// </summary>
	internal class ServerObjectsGenerator : BaseServerObjectsGenerator
	{
		#region Methods

		/// <summary>
		/// Internal constructor
		/// </summary>
		/// <param name="context">Server context</param>
		internal ServerObjectsGenerator(ServerContext context)
			: base(context)
		{
		}

		/// <summary>
		/// Generates database server object
		/// </summary>
		/// <param name="generator">Current generator</param>
		internal override void Generate(DocumentGenerator generator)
		{
			// The index table is written only when at least one server object type is documented;
			// the detail stage below is checked separately.
			if (GeneralHelper.IsDocumentedTypes(generator, GeneralHelper.ServerObjectTypes))
			{
				// Start server info
				generator.InsertHtml("<h2>Server info</h2>");

				// Table with server objects
				generator.SetStyle(StyleTypes.SecondaryHeader);

				generator.StartBookmark(context, "ServerObjectIndex");

				generator.WriteLine("Server object index");

				generator.EndBookmark();
				
				// Add table heading
				generator.SetStyle(StyleTypes.TableCaption);
				// Column widths are 180, unspecified and 10%, inside a table that is 95% wide.
				generator.StartTable(new WidthDescription[] { new WidthDescription(180), null, new WidthDescription(10, true) }, new WidthDescription(95, true));
				// The first cell is inserted under VerticalMiddle, and the previous style is then
				// restored for the cell text; AddObjectsRow repeats this pattern for each row.
				generator.SaveStyle();
				generator.SetStyle(StyleTypes.VerticalMiddle);
				generator.InsertCell();
				generator.RestoreStyle();
				generator.Write("Objects");
				generator.InsertCell();
				generator.Write("Total");
				generator.EndRow();
				// From here on the rows use the Table style.
				generator.SetStyle(StyleTypes.Table);

				// ALERTS
				AddObjectsRow(generator, ImageType.Alert, "Alerts", "Alerts", context.Alerts.Count);
				// BACKUP DEVICES
				AddObjectsRow(generator, ImageType.BackupDevice, "Backup devices", "Backup Devices", context.BackupDevices.Count);
				// CREDENTIALS
				if (context.Server.IsSql2005Compatible)
				{
					// Credentials get an index row only on servers reporting SQL 2005
					// compatibility, which matches the guard on the credentials detail section.
					AddObjectsRow(generator, ImageType.Credential, "Credentials", "Credentials", context.Credentials.Count);
				}
				// JOBS
				AddObjectsRow(generator, ImageType.Job, "Jobs", "Jobs", context.Jobs.Count);
				// LINKED SERVERS
				AddObjectsRow(generator, ImageType.LinkedServer, "Linked servers", "Linked Servers", context.LinkedServers.Count);
				// LOGINS
				AddObjectsRow(generator, ImageType.Login, "Logins", "Logins", context.Logins.Count);
				// OPERATORS
				AddObjectsRow(generator, ImageType.OperatorImage, "Operators", "Operators", context.Operators.Count);
				// SERVER ROLES
				AddObjectsRow(generator, ImageType.ServerRole, "Server roles", "Server Roles", context.ServerRoles.Count);

				// Closes the index table; rows skipped by AddObjectsRow leave no gap.
				generator.EndTable();
			}

			// Alert Configuration
			if (generator.Options.DocumentServerObjects)
			{
				// Each type block sets progress text, generates the list and then increments full
				// progress. The increment happens even when GenerateListDocumentation skips an
				// empty list, so the step count does not depend on how many objects exist.
				if (generator.Filter.IsAnalyzedType(ObjectType.Alert))
				{
					generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "alerts", context.Server.Server);

					GenerateListDocumentation(new AlertsGenerator(context), generator, context.Alerts.Count);

					generator.SetFullProgressInc();
				}

				// Backup Devices
				if (generator.Filter.IsAnalyzedType(ObjectType.BackupDevice))
				{
					generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "backup device", context.Server.Server);

					GenerateListDocumentation(new BackupDevicesGenerator(context), generator, context.BackupDevices.Count);

					generator.SetFullProgressInc();
				}

				// Credentials
				if (context.Server.IsSql2005Compatible)
				{
					if (generator.Filter.IsAnalyzedType(ObjectType.Credential))
					{
						generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "credentials", context.Server.Server);

						GenerateListDocumentation(new CredentialsGenerator(context), generator, context.Credentials.Count);

						generator.SetFullProgressInc();
					}
				}

				// Jobs
				if (generator.Filter.IsAnalyzedType(ObjectType.Job))
				{
					generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "jobs", context.Server.Server);

					GenerateListDocumentation(new JobsGenerator(context), generator, context.Jobs.Count);

					generator.SetFullProgressInc();
				}

				// Linked servers
				if (generator.Filter.IsAnalyzedType(ObjectType.LinkedServer))
				{
					generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "linked servers", context.Server.Server);

					GenerateListDocumentation(new LinkedServersGenerator(context), generator, context.LinkedServers.Count);

					generator.SetFullProgressInc();
				}

				// Logins
				if (generator.Filter.IsAnalyzedType(ObjectType.Login))
				{
					generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "logins", context.Server.Server);

					GenerateListDocumentation(new LoginsGenerator(context), generator, context.Logins.Count);

					generator.SetFullProgressInc();
				}

				// Operators
				if (generator.Filter.IsAnalyzedType(ObjectType.Operator))
				{
					generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "operators", context.Server.Server);

					// OperatorsGenerator runs here and produces the operators summary table plus
					// one detail section per operator.
					GenerateListDocumentation(new OperatorsGenerator(context), generator, context.Operators.Count);

					generator.SetFullProgressInc();
				}

				// Server Roles
				if (generator.Filter.IsAnalyzedType(ObjectType.ServerRole))
				{
					generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_SERVER_OBJECTS, "server roles", context.Server.Server);

					GenerateListDocumentation(new ServerRolesGenerator(context), generator, context.ServerRoles.Count);

					generator.SetFullProgressInc();
				}
			}
		}

		/// <summary>
		/// Adds one index row linking to a type's list section and showing its count. The type is
		/// found by mapping imageType through GeneralHelper.GetObjectType and checking it against
		/// the filter.
		/// </summary>
		private void AddObjectsRow(DocumentGenerator generator, ImageType imageType, string listName, string linkSuffix, int count)
		{
			if (!generator.Filter.IsAnalyzedType(GeneralHelper.GetObjectType(imageType)))
			{
				return;
			}

			// For example, with ShowEmptyNodes off and no jobs, the Jobs row is omitted; with it
			// on, the row appears with the total 0.
			if (!generator.Options.ShowEmptyNodes && count == 0)
			{
				return;
			}

			generator.SaveStyle();

			generator.SetStyle(StyleTypes.VerticalMiddle);

			generator.InsertCell();

			generator.RestoreStyle();

			// linkSuffix names the target bookmark; for operators it matches the "Operators"
			// bookmark that OperatorsGenerator opens.
			generator.InsertHyperlink(listName, context, linkSuffix);

			generator.InsertCell();

			// Invariant culture keeps the count's formatting independent of the current culture.
			generator.Write(count.ToString(CultureInfo.InvariantCulture));

			generator.EndRow();
		}

		/// <summary>
		/// Applies the same ShowEmptyNodes rule as AddObjectsRow: a zero count with ShowEmptyNodes
		/// off writes nothing for that type.
		/// </summary>
		private static void GenerateListDocumentation(Generators.Generator objectsGenerator, DocumentGenerator generator, int count)
		{
			if (!generator.Options.ShowEmptyNodes && count == 0)
			{
				return;
			}

			objectsGenerator.Generate(generator);
		}

		#endregion
	}
}
