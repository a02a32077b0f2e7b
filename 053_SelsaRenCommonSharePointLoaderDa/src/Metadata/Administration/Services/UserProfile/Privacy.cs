/*
 * Visibility levels as single bits from 1 to 16, with NotSet at bit 30. No member is zero.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum Privacy
    {
        Public = 0x0001,
        Contacts = 0x0002,
        Organization = 0x0004,
        Manager = 0x0008,
        Private = 0x0010,
        NotSet = 0x40000000

    }
}
