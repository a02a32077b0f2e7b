namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Type of the batch to use in the Batch editor
    /// </summary>
    public enum BatchEditorType
    {
        /// <summary>
        /// Batch
        /// </summary>
        Batch,
        /// <summary>
        /// Power Shell
        /// </summary>
        PowerShell
    }
}
