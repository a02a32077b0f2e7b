/*
 * Two availability states: Available is 0, the default, and Unavailable is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum RoutingMachineAvailability
    {
        Available = 0,
        Unavailable = 1
    }
}
