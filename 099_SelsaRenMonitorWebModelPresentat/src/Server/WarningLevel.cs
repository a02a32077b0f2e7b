/*
 * High to None run from 0 to 4. The later names alias these, except Info, which is 5.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public enum WarningLevel
    {
        High,

        Medium,

        Low,

        Ok,

        None,
        RedHigh = High,
        YellowMedium = Medium,
        GreenLow = Low,
        Normal = Ok,
        Green = Ok,
        Info = 5
    }
}
