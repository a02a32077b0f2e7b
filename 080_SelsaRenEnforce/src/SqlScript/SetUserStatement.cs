using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class SetUserStatement: Statement
    {
        public SetUserStatement(StatementBuilder builder): base(builder) { }

        /// <summary>
        /// Drops the first eight characters, "SETUSER " after normalizing spaces; shorter text
        /// makes Substring throw.
        /// </summary>
        public string ToLogin => Stick.Text().NormalizeSpaces().Substring(8);
	} //class SetUserStatement
} //namespace SelsaRen.Enforce.SqlScript
