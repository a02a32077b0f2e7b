/*
 * The numbers do not follow the names, so sorting by value gives Medium, High, Low.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum HealthCheckSeverityEnum
    {
        Low = 4,
        Medium = 1,
        High = 2
    }
}
