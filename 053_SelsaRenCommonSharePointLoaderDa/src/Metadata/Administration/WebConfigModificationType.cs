/*
 * Modification kinds: EnsureChildNode is 0, EnsureAttribute is 1 and EnsureSection is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum WebConfigModificationType
    {
        EnsureChildNode = 0,
        EnsureAttribute = 1,
        EnsureSection = 2
    }
}
