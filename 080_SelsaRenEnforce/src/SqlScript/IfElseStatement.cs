namespace SelsaRen.Enforce.SqlScript { 
    /// <summary>
    /// Структура команды IF
    ///</summary>
    public sealed class IfElseStatement: ConditionalStatement
    {
        /// <summary>
        /// All condition and body handling is inherited.
        /// </summary>
        public IfElseStatement(StatementBuilder builder): base(builder) { }
    } //class IfElseStatement
} //namespace SelsaRen.Enforce.SqlScript
