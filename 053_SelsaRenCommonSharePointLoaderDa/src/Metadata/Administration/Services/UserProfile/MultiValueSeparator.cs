/*
 * Separators numbered 0 to 2, with Unknown at 0xff, which is 255.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum MultiValueSeparator
    {
        Comma = 0,
        Semicolon = 1,
        Newline = 2,
        Unknown = 0xff
    }
}
