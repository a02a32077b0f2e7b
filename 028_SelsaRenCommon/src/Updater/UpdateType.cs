namespace SelsaRen.Common.Updater
{
    /// <summary>
    /// Type of the update
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// Patch update
        /// </summary>
        Patch = 0,

        /// <summary>
        /// Minor update
        /// </summary>
        Minor = 1,

        /// <summary>
        /// Major update
        /// </summary>
        Major = 2
    }
}
