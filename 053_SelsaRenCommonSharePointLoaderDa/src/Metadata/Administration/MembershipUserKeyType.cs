/*
 * Two user-key kinds: UserName is 0 and ProviderUserKey is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum MembershipUserKeyType
    {
        UserName,
        ProviderUserKey
    }
}
