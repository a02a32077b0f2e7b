/*
 * UPDATETEXT statement; all behaviour comes from ImageOperationStatement.
 */
namespace SelsaRen.Enforce.SqlScript { 
    public sealed class UPDATETEXTStatement : ImageOperationStatement
    {
        public UPDATETEXTStatement(StatementBuilder builder) : base(builder)
        {
        } //ctor
    }
}
