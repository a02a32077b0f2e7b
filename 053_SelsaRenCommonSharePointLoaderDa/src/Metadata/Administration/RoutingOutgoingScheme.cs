/*
 * Outgoing schemes: SameAsIncoming is 0, Http is 1 and Https is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum RoutingOutgoingScheme
    {
        SameAsIncoming = 0,
        Http = 1,
        Https = 2
    }
}
