/*
 * Kinds of application event a web-messaging request can report.
 */
namespace Quest.WebMessaging.Shared.Common
{
    public enum AppEventType
    {
        Update,

        Maintenance,

        EndOfTrial
    }
}
