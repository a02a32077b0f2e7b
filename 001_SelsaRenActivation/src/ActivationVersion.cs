namespace SelsaRen.Activation
{
    /// <summary>
    /// Values come from declaration order (0, 1, 2), so inserting or reordering members renumbers
    /// them; Community is the default value.
    /// </summary>
    public enum ActivationVersion
    {
        /// <summary>
        /// Community / Default
        /// </summary>
        Community,

        /// <summary>
        /// Development
        /// </summary>
        Development,

        /// <summary>
        /// Professional version
        /// </summary>
        Professional,

        /// <summary>
        /// Standard version
        /// </summary>
        Standard,

        /// <summary>
        /// Trial version, as the Generate add-in names it; no licence or trial here gives it
        /// </summary>
        Trial
    }
}
