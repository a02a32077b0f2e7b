/*
 * On through None are fixed at 0 to 6. Green to Failed continue implicitly, so Green is 7 and
 * Failed is 12.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public enum AlertStatus
    {
        On = 0,

        Off = 1,

        NotAvailable = 2,

        OffHigh = 3,

        OffMedium = 4,

        OffLow = 5,
        None = 6,
        Green,
        AlertHealthy,
        AlertHigh,
        AlertMedium,
        AlertLow,
        Failed
    }
}
