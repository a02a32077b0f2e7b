namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// NotDefined is zero, so a cursor with no lock option keeps the default.
    /// </summary>
    public enum CursorLockStategy
    {
        /// <summary>
        /// No strategy was defined for cursor.
        /// </summary>
        NotDefined = 0,
        /// <summary>
        /// Cursor is declared as read only.
        /// </summary>
        ReadOnly,
        /// <summary>
        /// Cursor has scroll locks statemet.
        /// </summary>
        ScrollLocks,
        /// <summary>
        /// Optimistic lock.
        /// </summary>
        Optimistic
    }
}
