/*
 * Only three distinct values exist and the later names are aliases, so Enum.ToString on 1 may
 * return any of PerHourOfDay, Daily or OneToSevenDays.
 */
namespace SelsaRen.Monitor.Shared.CRD.Types
{
    public enum BaselineCalculationType
    {
        OneBaseline = 0,
        PerHourOfDay = 1,
        PerHourOfDayAndDayOfWeek = 2,
        Basic = OneBaseline,
        Daily = PerHourOfDay,
        Spline = PerHourOfDayAndDayOfWeek,
        OneToSevenDays = PerHourOfDay,
        MoreThanSevenDays = PerHourOfDayAndDayOfWeek
    }
}
