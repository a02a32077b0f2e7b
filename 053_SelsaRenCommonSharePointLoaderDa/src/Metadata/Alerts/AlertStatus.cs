/*
 * Statuses: On is zero and the default, and Off and Error follow as 1 and 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts
{
    public enum AlertStatus
    {
        On = 0,
        Off,
        Error
    }
}
