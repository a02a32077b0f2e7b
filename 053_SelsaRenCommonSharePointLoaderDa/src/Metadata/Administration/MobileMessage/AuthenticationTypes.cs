/*
 * Authentication kinds numbered 0 to 4, with Invalid at zero as the default value.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.MobileMessage
{
    public enum AuthenticationTypes
    {
        Invalid = 0,
        Normal = 1,
        Passport = 2,
        FullTrust = 3,
        Other = 4
    }
}
