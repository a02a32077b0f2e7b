namespace SelsaRen.Ssc.Installer
{
    /// <summary>
    ///     Default product settings
    /// </summary>
    public static class ProductSettings
    {
        /// <summary>
        ///     Product display name
        /// </summary>
        public static string ProductDisplayName { get; set; } = "SelsaRen";
    }
}
