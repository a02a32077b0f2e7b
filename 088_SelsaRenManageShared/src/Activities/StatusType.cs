/*
 * Outcomes stored in Activity.Status, numbered Success 0, Fail 1, Warning 2, Started 3.
 */
namespace SelsaRen.Manage.Shared.Activities
{
    public enum StatusType
    {
        Success,
        Fail,
        Warning,
        Started
    }
}
