/*
 * Identity a queue activation procedure runs as; no member is zero, so an unset field holds an
 * unnamed value.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum ActivationExecutionContext
    {
        ExecuteAsUser = 3,
        Owner = 2,
        Self = 4
    }
}
