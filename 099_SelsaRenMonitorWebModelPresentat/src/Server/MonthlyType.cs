/*
 * OnMonthDay is 0 and OnWeekDay is 1; Absolute and Relative are aliases for them.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public enum MonthlyType
    {
        OnMonthDay,
        OnWeekDay,
        Absolute = OnMonthDay,
        Relative = OnWeekDay
    }
}
