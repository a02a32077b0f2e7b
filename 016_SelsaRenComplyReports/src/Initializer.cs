/*
 * Copies the configuration's connection string into SqlSettings and makes the configuration the
 * shared ReportingConfiguration instance.
 */
namespace SelsaRen.Comply.Reports
{
	public class Initializer
	{
		public static void Initialize(ReportingConfiguration configuration)
		{
			SqlSettings.CrdConnectionString = configuration.ConnectionString;
			ReportingConfiguration.Instance = configuration;
		}
	}
}
