/*
 * Tells whether EXEC runs a dynamic query string or a stored procedure.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum ExecuteMode
    {
        DynQuery = 0,
        Procedure
    }
}
