/*
 * TRY...CATCH block; all behaviour comes from StatementsHolder, and it adds only a constructor.
 */
namespace SelsaRen.Enforce.SqlScript { 
    public sealed class TryCatchStatement: StatementsHolder
    {
        public TryCatchStatement(StatementBuilder builder): base(builder) { }
    } //class TryCatchStatement
} //namespace SelsaRen.Enforce.SqlScript
