/*
 * Health check outcomes, numbered Pass 0, Fail 1, Error 2, Ignored 3.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum HealthCheckResultEnum
    {
        Pass,
        Fail,
        Error,
        Ignored,
    }
}
