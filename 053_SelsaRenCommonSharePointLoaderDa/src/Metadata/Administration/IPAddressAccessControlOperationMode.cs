/*
 * Two access-control modes: ByRequestUrl at zero and BySubscriptionId at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum IPAddressAccessControlOperationMode
    {
        ByRequestUrl = 0,
        BySubscriptionId = 1
    }
}
