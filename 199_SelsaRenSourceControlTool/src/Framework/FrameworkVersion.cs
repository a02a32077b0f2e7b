namespace SelsaRen.SourceControlTool.Framework
{
    /// <summary>
    /// Version numbers of the framework objects.
    /// </summary>
    public static class FrameworkVersion
    {
        /// <summary>
        /// The new framework version.
        /// </summary>
        public const decimal NEW_FRAMEWORK_VERSION = 1.4m;
        /// <summary>
        /// The patch framework version.
        /// </summary>
        public const decimal PATCH_FRAMEWORK_VERSION = 1.3m;
    }
}
