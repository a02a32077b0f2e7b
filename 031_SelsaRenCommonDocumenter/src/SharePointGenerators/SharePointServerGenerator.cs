/*
 * Produces the SharePoint part of the document: an h1 heading, followed by each section generator
 * whose SharePointObjects flag is set. All of them write into the same DocumentGenerator. The
 * order of sections in the output is fixed by the order of the checks below. Most sections apply
 * their own finer SharePointOptions checks, so an enabled object can still add nothing.
 * FarmHelper's static fields are cleared once, after the last section.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.SharePointGenerators.ApplicationManagement;
using SelsaRen.Common.Documenter.SharePointGenerators.System_settings;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
	class SharePointServerGenerator : Generator
	{
		internal override void Generate(DocumentGenerator generator)
		{
			Logger.Info("SharePoint server generation started");

			ServerLoggerInfo();

			generator.InsertHtml("<h1>" + SharePointStrings.SHAREPOINT_SERVER + "</h1>");

			if (generator.Options.SharePointObjects.Applications)
			{
				new AppsGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.ApplicationManagement)
			{
				new ApplicationManagementGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.BackupAndRestore)
			{
				new BackupAndRestoreGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.FarmOverview)
			{
				new FarmOverviewGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.GeneralApplicationSettings)
			{
				new GeneralApplicationSettingsGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.Monitoring)
			{
				new MonitoringGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.Security)
			{
				new SecurityGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.ServersInFarmObject)
			{
				new ServersInFarmGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.ServicesOnServer)
			{
				new ServicesOnServerGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.SystemSettings)
			{
				new SystemSettingsGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.UpgradeAndMigration)
			{
				// The UpgradeAndMigration flag drives the installed products and patches section.
				new InstalledProductsAndPatchesGenerator().Generate(generator);
			}

			if (generator.Options.SharePointObjects.UserLicensing)
			{
				new UserLicensingGenerators().Generate(generator);
			}

			// Runs only after every section has finished, so all sections in this pass read the
			// same FarmHelper state.
			FarmHelper.ClearStaticFields();
			Logger.Info("SharePoint server generation finished");
		}

		private static void ServerLoggerInfo()
		{
		}
	}
}
