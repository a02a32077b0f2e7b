/*
 * Task states, numbered in declared order from Idle 0 through Fail 5.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum ManageTaskStatus
    {
        Idle,
        Running,
        Skipped,
        Success,
        Info,
        Fail,
    }
}
