/*
 * DELETE statement; all behaviour comes from AliasedChangeDataStatement.
 */
namespace SelsaRen.Enforce.SqlScript { 
    public sealed class DeleteStatement: AliasedChangeDataStatement
    {
        public DeleteStatement(StatementBuilder builder): base(builder) { }
    } //class DeleteStatement
} //namespace SelsaRen.Enforce.SqlScript
