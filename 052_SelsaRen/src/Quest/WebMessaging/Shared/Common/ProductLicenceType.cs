/*
 * Licence tiers a web-messaging request reports through its LicenceType property.
 */
namespace Quest.WebMessaging.Shared.Common
{
    public enum ProductLicenceType
    {
        Community,

        Professional,

        Enterprise
    }
}
