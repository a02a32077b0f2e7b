/*
 * Referential action of a foreign key; NoAction is zero, the default value.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum ForeignKeyAction
    {
        Cascade = 1,
        NoAction = 0,
        SetDefault = 3,
        SetNull = 2
    }
}
