// ReSharper disable MemberCanBePrivate.Global

namespace SelsaRen.Engine
{
    public interface ISystemProperties
    {
        /// <summary>
        /// All three lookups use the same numeric collation id, and CollationExists reports whether
        /// an id is known.
        /// </summary>
        string GetCollationName(int collationId);
        int GetCollationCodePage(int collationId);
        bool CollationExists(int collationId);
    }
}
