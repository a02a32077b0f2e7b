namespace SelsaRen.Common.SourceControl.Helpers
{
    /// <summary>
    /// Command types used in the command line
    /// </summary>
    public enum CliCommands
    { 
        /// <summary>
        /// Values follow declaration order from zero; reordering changes stored numbers.
        /// </summary>
        Add,
        Modify,
        Remove,
        Commit,
        Push,
        Pull
    }
}
