using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class SetUserStatement: Statement
    {
        public SetUserStatement(StatementBuilder builder): base(builder) { }

        /// <summary>
        /// Drops the first eight characters, "SETUSER " after normalizing spaces; shorter text
        /// yields an empty string.
        /// </summary>
        public string ToLogin {
            get {
                string text = Stick.Text().NormalizeSpaces();
                return text.Length > 8 ? text.Substring(8) : string.Empty;
            }
        }
	} //class SetUserStatement
} //namespace SelsaRen.Enforce.SqlScript
