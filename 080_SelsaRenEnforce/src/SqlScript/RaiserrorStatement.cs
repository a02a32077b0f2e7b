/*
 * RAISERROR statement; Message, Severity and State read constants from its argument expressions.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class RaiserrorStatement: Statement
    {
        public RaiserrorStatement(StatementBuilder builder): base(builder) { }

        public string Message => Stick.Text(".//expression/constant");

        /// <summary>
        /// Severity and State come from positions 2 and 3 of the same constants Message reads,
        /// converted with ToInt().Value.
        /// </summary>
        public int Severity => Stick.Text(".//expression/constant", 2).ToInt().Value;

        public int State => Stick.Text(".//expression/constant", 3).ToInt().Value;
    } //class RaiserrorStatement
} //namespace SelsaRen.Enforce.SqlScript
