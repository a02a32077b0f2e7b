/*
 * Two channels with an explicit int backing: Email is 0 and Sms is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts
{
    public enum AlertDeliveryChannels : int
    {
        Email = 0,
        Sms = 1
    }
}
