/*
 * WRITETEXT statement; all behaviour comes from ImageOperationStatement.
 */
namespace SelsaRen.Enforce.SqlScript { 
    public sealed class WRITETEXTStatement : ImageOperationStatement
    {
        public WRITETEXTStatement(StatementBuilder builder) : base(builder)
        {
        } //ctor
    }
}
