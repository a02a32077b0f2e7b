namespace SelsaRen.Comply.Shared.Helpers
{
    /// <summary>
    /// State of product licensing and activation connected to it
    /// </summary>
    public enum LicenseState
    {
        /// <summary>
        /// Expired is 0, the default of an unset field, so an uninitialised state reads as expired.
        /// </summary>
        Expired,
        ActivatedButLicenseNumberExceeded,
        Activated
    }
}
