/*
 * Three dashboard levels numbered 0 to 2, with Off as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum DeveloperDashboardLevel
    {
        Off = 0,
        OnDemand = 1,
        On = 2
    }
}
