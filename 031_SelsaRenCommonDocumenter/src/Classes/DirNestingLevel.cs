namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Represents the documentation nesting level
    /// </summary>
    public enum DirNestingLevel
    {
        /// <summary>
        /// No nesting: the level the relative paths count from (the root's)
        /// </summary>
        None = 0,

        /// <summary>
        /// Represents the root directory level
        /// </summary>
        Root = 0, // Scope: No server, cwd (cwd - P, DBO, SP if needed)

        /// <summary>
        /// Represents the server level
        /// </summary>
        Server = 2, // Scope: Server, no cwd.

        /// <summary>
        /// Represents a database level
        /// </summary>
        Database = 3, // Scope: Server + DB (svr\db)

        /// <summary>
        /// Represents a schema level
        /// </summary>
        DbObject = 4, // Scope: Server + DB + DBO || SP (svr\db\dbo || sp)

        /// <summary>
        /// Represents a schema and a store procedure level
        /// </summary>
        DbSubObject = 5 // Scope: Server + DB + DBO + SP (svr\db\dbo\sp)
    }
}
