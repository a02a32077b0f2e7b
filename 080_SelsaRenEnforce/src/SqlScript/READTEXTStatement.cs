/*
 * READTEXT statement; all behaviour comes from ImageOperationStatement.
 */
namespace SelsaRen.Enforce.SqlScript { 
    public sealed class READTEXTStatement : ImageOperationStatement
    {
        public READTEXTStatement(StatementBuilder builder) : base(builder)
        {
        } //ctor
    }
}
