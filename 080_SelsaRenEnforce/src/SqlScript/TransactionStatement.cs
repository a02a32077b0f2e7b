/*
 * Transaction statement; it adds nothing to Statement beyond its constructor.
 */
namespace SelsaRen.Enforce.SqlScript { 
    public sealed class TransactionStatement: Statement
    {
        public TransactionStatement(StatementBuilder builder): base(builder) { }
    } //class TransactionStatement
} //namespace SelsaRen.Enforce.SqlScript
