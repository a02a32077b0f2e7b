/*
 * EXECUTE AS context of a module; Caller is one, and no member is zero.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum ExecutionContext
    {
        Caller = 1,
        ExecuteAsUser = 3,
        Owner = 2,
        Self = 4
    }
}
