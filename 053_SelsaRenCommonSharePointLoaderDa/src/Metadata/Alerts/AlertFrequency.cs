/*
 * Frequencies: Immediate is 0 and the default, Daily is 1 and Weekly is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts
{
    public enum AlertFrequency
    {
        Immediate = 0,
        Daily = 1,
        Weekly = 2
    }
}
