/*
 * Unknown comes first, so it is the default value of an unset VersionStatus.
 */
namespace SelsaRen.Comply.Shared.Versioning
{
    public enum VersionStatus
    {
        Unknown,
        Equal,
        Newer,
        OlderNotUpgradeable,
        OlderUpgradeable
    }
}
