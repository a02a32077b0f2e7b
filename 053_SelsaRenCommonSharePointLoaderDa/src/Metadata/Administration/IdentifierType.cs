/*
 * Two identifier kinds: SecurityIdentifier at zero and UserKey at one.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum IdentifierType
    {
        SecurityIdentifier = 0,
        UserKey = 1
    }
}
