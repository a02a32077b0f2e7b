namespace SelsaRen.Diff.Engine.Db
{
    /// <summary>
    /// Collation defaults of the compared sources.
    /// </summary>
    public static class Collations
    {
        /// <summary>
        /// The collation of a source that names none: the server's installation default.
        /// </summary>
        public const string DefaultCollation = "SQL_Latin1_General_CP1_CI_AS";
    }
}
