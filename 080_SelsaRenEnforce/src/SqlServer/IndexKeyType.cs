/*
 * Index key role: None is zero, PrimaryKey one, UniqueKey two.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum  IndexKeyType
    {
        PrimaryKey = 1,
        UniqueKey = 2,
        None = 0
    }
}
