/*
 * Numeric codes 128 to 130 for three user-defined column types.
 */
namespace SelsaRen.DataDiff.Engine.Data
{
    static class UserTypeId
    {
        public const int Geography = 130;
        public const int Geometry = 129;
        public const int Hierarchyid = 128;
    }
}
