/*
 * Policies as single bits 1, 2, 4 and 8, and zero has no name.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum PrivacyPolicy
    {
        Mandatory = 0x0001,
        OptIn = 0x0002,
        OptOut = 0x0004,
        Disabled = 0x0008,
    }
}
