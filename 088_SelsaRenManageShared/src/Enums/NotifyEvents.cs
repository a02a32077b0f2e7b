/*
 * Event kinds with explicit values 0 to 7, so reordering the members keeps their numbers.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum NotifyEvents
    {
        Failure = 0,
        Success = 1,
        Canceled = 2,
        Skipped = 3,
        Info = 4,
        Dependent = 5,
        Dependent2 = 6,
        ComparisonReport = 7,
    }
}
