/*
 * Named integer type ids kept as constants so type-id comparisons read by name instead of bare
 * numbers.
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
