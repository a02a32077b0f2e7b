namespace SelsaRen.Common.Refactoring.Enums
{
    /// <summary>
    /// Names of object kinds for messages
    /// </summary>
    internal static class SqlTypesHelper
    {
        /// <summary>
        /// The kind's name; for several kinds, their names joined by "or"
        /// </summary>
        internal static string ToString(SqlTypes sqlType)
        {
            return sqlType.ToString().Replace(", ", " or ");
        }
    }
}
