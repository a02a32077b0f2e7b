/*
 * Where INSERT gets its rows: SELECT, a procedure, dynamic SQL, or VALUES.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum InsertSourceKind
    {
        Select = 0,
        ExecProcedure,
        DynSQL,
        Values
    }
}
