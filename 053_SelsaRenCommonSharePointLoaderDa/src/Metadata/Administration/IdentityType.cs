/*
 * Four identity kinds with implicit values 0 to 3, LocalSystem first.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum IdentityType
    {
        LocalSystem,
        LocalService,
        NetworkService,
        SpecificUser
    }
}
