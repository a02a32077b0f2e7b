namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents system properties of a database
    /// </summary>
    public interface ISystemProperties
    {
        /// <summary>
        /// Determines wheather collation exists
        /// </summary>
        /// <param name="collationId">Collation id</param>
        bool CollationExists(int collationId);

        /// <summary>
        /// Gets the code page for the collation with the id specified
        /// </summary>
        /// <param name="collationId">Collation id</param>
        int GetCollationCodePage(int collationId);

        /// <summary>
        /// Gets the name of the collation with the id specified
        /// </summary>
        /// <param name="collationId">Collation id</param>
        string GetCollationName(int collationId);
    }
}
