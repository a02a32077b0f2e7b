namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// NotDefined is zero for declarations that name no cursor type; the other values follow
    /// declaration order.
    /// </summary>
    public enum CursorType
    {
        /// <summary>
        /// No type defined cursor declaration.
        /// </summary>
        NotDefined = 0,
        /// <summary>
        /// Static cursor definition
        /// </summary>
        Static,
        /// <summary>
        /// Keyset definition.
        /// </summary>
        Keyset,
        /// <summary>
        /// Dynamic definition.
        /// </summary>
        Dynamic,
        /// <summary>
        /// Fow Fast Forward definition.
        /// </summary>
        FastForward
    }
}
