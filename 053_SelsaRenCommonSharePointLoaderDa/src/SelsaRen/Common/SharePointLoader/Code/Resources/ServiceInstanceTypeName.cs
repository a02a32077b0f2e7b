/*
 * String constants for service instance type names; the DatabaseServiceInstance value carries an
 * SP prefix that its name lacks.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
	public static class ServiceInstanceTypeName
	{
        public const string DatabaseServiceInstance = "SPDatabaseServiceInstance";

        public const string SearchRuntimeServiceInstance = "SearchRuntimeServiceInstance";

        public const string SearchServiceInstance = "SearchServiceInstance";

        public const string SPSearchServiceInstance = "SPSearchServiceInstance";
	}
}
