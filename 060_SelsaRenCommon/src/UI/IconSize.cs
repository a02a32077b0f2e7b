namespace SelsaRen.Common.UI
{
    /// <summary>
    /// State the icon size to retrieve from the resources
    /// </summary>
    public enum IconSize
    {
        /// <summary>
        /// 16x16 pixels
        /// </summary>
        Small,
        /// <summary>
        /// 24x24 pixels
        /// </summary>
        Medium,
        /// <summary>
        /// 32x32 pixels
        /// </summary>
        Large,
        /// <summary>
        /// 48x48 pixels
        /// </summary>
        Large48,
        /// <summary>
        /// 64x64 pixels
        /// </summary>
        Large64,
        /// <summary>
        /// 128x128 pixels
        /// </summary>
        Large128
    }
}
