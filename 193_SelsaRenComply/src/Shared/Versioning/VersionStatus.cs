/*
 * Results of comparing versions; Unknown is the default value, 0.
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
