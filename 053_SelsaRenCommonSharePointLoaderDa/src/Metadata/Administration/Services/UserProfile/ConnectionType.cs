/*
 * Connection kinds numbered 1 to 8, with Moss set apart at 100. The default zero has no name.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum ConnectionType
    {
        ActiveDirectory = 1,
        ActiveDirectoryLogon = 2,
        ActiveDirectoryResource = 3,
        BusinessDataCatalog = 4,
        LdapEdirectory = 5,
        LdapIBMDirectoryServer = 6,
        LdapIPlanet = 7,
        ActiveDirectoryImport = 8,
        Moss = 100
    }
}
