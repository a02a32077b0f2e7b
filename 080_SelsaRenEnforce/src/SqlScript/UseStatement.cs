using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    /// <summary>
	/// Represents the keyword Use
	/// </summary>
    public sealed class UseStatement: Statement
    {
        public UseStatement(StatementBuilder builder): base(builder) { }

        /// <summary>
        /// Database name as written, brackets included.
        /// </summary>
        public string Database => Stick.Text("./object_name_base");
	} //class UseStatement
} //namespace SelsaRen.Enforce.SqlScript
