namespace SelsaRen.Common.Licensing
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// Defines the different license types that an application supports
    /// </summary>
    /// ------------------------------------------------------------------
    public enum LicenseType
    {
        /// <summary>
        /// This license type is used as an 'error' code
        /// </summary>
        Invalid = 0,
        /// <summary>
        /// This is a perpetual license, and entitles you for all upgrades
        /// of the same product
        /// </summary>
        Perpetual,
        /// <summary>
        /// This is a one-time use license
        /// </summary>
        Single,
        /// <summary>
        /// This license type is for term licenses
        /// </summary>
        Term,
        /// <summary>
        /// This license type lets you use a product for a specified number
        /// of days
        /// </summary>
        Trial,
    }
}
