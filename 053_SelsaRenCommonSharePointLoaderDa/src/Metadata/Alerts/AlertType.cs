/*
 * Alert kinds: List is 0, Item is 1 and Custom is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts
{
    public enum AlertType
    {
        List = 0,
        Item,
        Custom
    }
}
