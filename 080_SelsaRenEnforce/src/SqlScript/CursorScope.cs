namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// NotDefined is zero, meaning neither GLOBAL nor LOCAL was written in the declaration.
    /// </summary>
    public enum CursorScope
    {
        /// <summary>
        /// Scope of cursor isn't defined.
        /// </summary>
        NotDefined = 0,
        /// <summary>
        /// Global cursor scope.
        /// </summary>
        Global,
        /// <summary>
        /// Local cursor scope.
        /// </summary>
        Local
    }
}
