/*
 * Five prefix kinds numbered 0 to 4, with ExplicitInclusion at zero as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum PrefixType
    {
        ExplicitInclusion = 0,
        Explicit = 1,
        WildcardInclusion = 2,
        Wildcard = 3,
        Exclusion = 4
    }
}
