namespace SelsaRen.Common.SourceControl.UI.Core.Enum
{
    /// <summary>
    /// Automation operation
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// None means no automation operation was chosen. Export and Import take the implicit
        /// values 1 and 2.
        /// </summary>
        None,
        Export,
        Import
    }
}
