/*
 * Integer type identifier constants for four SQL types, kept in one place.
 */
namespace SelsaRen.Refactor
{
    internal static class UserSqlTypeId
    {
        public const int Sysname = 256;
        public const int Geography = 130;
        public const int Geometry = 129;
        public const int Hierarchyid = 128;
    }
}
