namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// Line is zero, so an unset kind reads as a line comment.
    /// </summary>
    public enum CommentKind
    {
        /// <summary>
        /// By line.
        /// </summary>
        Line = 0,
        /// <summary>
        /// By block.
        /// </summary>
        Block
    }
}
