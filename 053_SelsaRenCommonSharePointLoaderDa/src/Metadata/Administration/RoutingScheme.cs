/*
 * Routing schemes numbered 0 to 2, with Default at zero.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum RoutingScheme
    {
        Default = 0,
        StaticMachineWeight = 1,
        HealthBased = 2
    }
}
