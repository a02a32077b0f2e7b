/*
 * Migrates each instance's stored auditing configuration in the central repository to the layout
 * that also records the audit type. UpgradeConfigurations loads every instance from the database,
 * applies UpgradeConfiguration, writes it back, and saves once after the loop.
 */
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
    public class ConfigurationUpgrader
    {
        public static void UpgradeConfigurations(string connectionStringCrd)
        {
            LogHelper.Log("Updating configurations in central repository...");
            ComplyDbManager complyDbManager = new ComplyDbManager(connectionStringCrd);

            foreach (ComplyInstanceEntity complyInstance in complyDbManager.ComplyInstances)
            {
                Configuration configuration = complyInstance.GetConfiguration();

                UpgradeConfiguration(configuration);

                complyInstance.SetConfiguration(configuration);
            }
            complyDbManager.Save();

            LogHelper.Log("Updated configurations in central repository");
        }

        public static void UpgradeConfiguration(Configuration config)
        {
            // A null configuration, or one without the older AuditingConfiguration, is left
            // unchanged. The old value is not cleared, so running this again gives the same
            // result.
            if (config != null)
            {
                if (config.AuditingConfiguration != null)
                {
                    // Configurations built from an advanced filter become the raw SQL root
                    // configuration; all others become the builder's simple configuration.
                    if (config.AuditingConfiguration.ConstructedFromAdvancedFilter)
                    {
                        config.Data.RootAuditingConfiguration = config.AuditingConfiguration;
                        config.Data.CurrentAuditType = Shared.AuditType.RawSql;
                    }
                    else
                    {
                        config.Data.SimpleAuditingConfiguration = config.AuditingConfiguration;
                        config.Data.CurrentAuditType = Shared.AuditType.Builder;
                    }
                }
            }
        }
    }
}
