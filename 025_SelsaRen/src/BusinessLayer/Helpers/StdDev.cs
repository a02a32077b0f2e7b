namespace SelsaRen.BusinessLayer.Helpers
{
    /// <summary>
    /// Represents the standards deviation property of mean values
    /// </summary>
    public enum StdDev
    {
        /// <summary>
        /// Low impact property
        /// </summary>
        Low = 1,

        /// <summary>
        /// Medium impact property
        /// </summary>
        Medium,

        /// <summary>
        /// High impact property
        /// </summary>
        High,
    }
}
