/*
 * Success, Fail and Info take 0 to 2. Cancel is 12, so Skipped through UnSpecified take 13 to 16.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum JobResultEnum
    {
        Success,
        Fail,
        Info,
        Cancel=12,
        Skipped,
        Running,
        Partial,
        UnSpecified
    }
}
