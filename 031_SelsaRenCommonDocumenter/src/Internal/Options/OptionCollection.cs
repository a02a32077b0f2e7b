namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Base type for option sets that have a properties switch.
    /// </summary>
    class PropertiesOptions
    {
        /// <summary>
        /// Show properties
        /// </summary>
        public bool Properties { get; set; }
    }

    /// <summary>
    /// Adds a permissions switch for object kinds that have permissions.
    /// </summary>
    class PermissionPropertiesOptions : PropertiesOptions
    {
        /// <summary>
        /// Show permissions
        /// </summary>
        public bool Permissions { get; set; }
    }
}
