/*
 * Declares three enums that name the kinds of report variables, table header layouts and title
 * sizes.
 */
namespace SelsaRen.Monitor.Reporting.Model
{
    public enum VarType
    {
        SqlScalar,
        SqlGeneral,
        Expression,
        StringExpression
    }

    public enum TableType
    {
        NoHeaders,
        ColumnHeader,
        RowHeader,
        ColumnRowHeaders
    }

    public enum TitleType
    {
        Big,
        Medium,
        Small
    }
}
