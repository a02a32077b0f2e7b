/*
 * Lists the ways an Activity can be started, as stored in its Initialization property.
 */
namespace SelsaRen.Manage.Shared.Activities
{
    public enum InitializationType
    {
        Manual,
        Scheduled,
        External,
        QuickAction
    }
}
