/*
 * How a procedure call passes its arguments: none, by position, or by name.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum ProcedureCallMode
    {
        NoParameters = 0,
        NamelessParameters,
        NamedParameters
    }
}
