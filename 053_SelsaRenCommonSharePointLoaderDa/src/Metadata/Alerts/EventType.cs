/*
 * Event kinds numbered 0 to 4. All is simply 4, not a union of the others.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts
{
    public enum EventType
    {
        Add = 0,
        Modify,
        Delete,
        Discussion,
        All
    }
}
