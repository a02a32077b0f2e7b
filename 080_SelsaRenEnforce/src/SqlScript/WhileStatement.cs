namespace SelsaRen.Enforce.SqlScript { 
    /// <summary>
    /// Shares its structure with IF through ConditionalStatement.
    /// </summary>
    public sealed class WhileStatement : ConditionalStatement
    {
        public WhileStatement(StatementBuilder builder) : base(builder)
        {
        } //ctor
	} //class WhileStatement
} //namespace SelsaRen.Enforce.SqlScript
