/*
 * Health check categories, numbered ServerSettings 0, Database 1, SQLAgent 2.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum HealthCheckCategoryEnum
    {
        ServerSettings,
        Database,
        SQLAgent
    }
}
