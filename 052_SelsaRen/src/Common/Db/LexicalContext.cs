namespace SelsaRen.Common.Db
{
    /// ------------------------------------------------------------------
    /// <summary>
    /// represents the different parser states that a sql file can be
    /// </summary>
    /// ------------------------------------------------------------------
    public enum LexicalContext
    {
        /// <summary>
        /// None is zero, so a default-initialised value means no special context.
        /// </summary>
        None = 0,
        SingleLineComment,
        MultilineComment,
        GoCommand,
        DoubleQuotedString,
        SingleQuotedString,
        Brackets,
        EndOfDocument,
        EndOfStatement,
        EndOfDelimiterStatement,
        Batch = GoCommand,
        EndOfFile = EndOfDocument
    }
}
