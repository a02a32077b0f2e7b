/*
 * Lists week positions from None 0 to Last 5, each with a Description equal to its name.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public enum WeekOfMonth
    {
        [Description("None")] None,

        [Description("First")] First,

        [Description("Second")] Second,

        [Description("Third")] Third,

        [Description("Fourth")] Fourth,

        [Description("Last")] Last
    }
}
