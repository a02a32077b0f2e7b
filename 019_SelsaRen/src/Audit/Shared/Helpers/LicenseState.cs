/*
 * Four license conditions; an unset LicenseState defaults to Expired, its first member.
 */
namespace SelsaRen.Audit.Shared.Helpers
{
    public enum LicenseState
    {
        Expired,
        ActivatedButLicenseNumberExceeded,
        Activated,
        NotActivated
    }
}
