/*
 * Lists five wait-stats view periods, from ThirtyMinutes 0 to SevenDays 4.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats
{
    public enum ViewStatsPeriodEnum
    {
        ThirtyMinutes,
        Hour,
        TwelveHours,
        OneDay,
        SevenDays
    }
}
