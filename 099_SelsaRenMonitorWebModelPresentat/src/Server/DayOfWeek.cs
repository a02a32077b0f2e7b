using System.ComponentModel;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    /// <summary>
    /// Day of a monthly maintenance period; the numbers are those the maintenance period stores (Monday 1 to Sunday 7).
    /// </summary>
    public enum DayOfWeek
    {
        [Description("None")] None = 0,
        [Description("Monday")] Monday = 1,
        [Description("Tuesday")] Tuesday = 2,
        [Description("Wednesday")] Wednesday = 3,
        [Description("Thursday")] Thursday = 4,
        [Description("Friday")] Friday = 5,
        [Description("Saturday")] Saturday = 6,
        [Description("Sunday")] Sunday = 7
    }
}
