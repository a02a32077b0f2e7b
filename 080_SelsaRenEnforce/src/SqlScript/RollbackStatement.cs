/*
 * ROLLBACK statement; it adds nothing to Statement beyond its constructor.
 */
namespace SelsaRen.Enforce.SqlScript { 
    public sealed class RollbackStatement: Statement
    {
        public RollbackStatement(StatementBuilder builder): base(builder) { }
    } //class RollbackStatement
} //namespace SelsaRen.Enforce.SqlScript
