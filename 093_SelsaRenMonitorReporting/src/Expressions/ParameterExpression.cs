using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Monitor.Reporting.Expressions
{
    /// <summary>
    /// Maintains source text where tag-like expressions are to be evaluated.
    /// After <see cref="ExpressionHandler"/> binarly processing inside this class,
    /// this object also provides both evaluated form of the supplied string and
    /// a list of values that were used as references (e.g. for SQL injection prevention).
    /// </summary>
    public class ParameterExpression
    {
        /// <summary>
        /// Instantiates a new <see cref="ParameterExpression"/> object.
        /// </summary>
        /// <param name="source">Template string</param>
        /// <param name="parameters">Parameter expressions and their respective values</param>
        public ParameterExpression(string source, Dictionary<string, object> parameters)
        {
            Source = source;
            Parameters = parameters;
        }

        public List<object> EvaluatedValues { get; private set; } = new List<object>();

        public List<string> EntryTextReplacements { get; private set; } = new List<string>();

        public StringBuilder EvaluatedStringBuilder { get; private set; } = new StringBuilder();

        public string Source { get; private set; }

        public Dictionary<string, object> Parameters { get; private set; }

        /// <summary>
        /// Ensures allowance for whitespace between an opening brace and prior literal, if any.
        /// Optional and out of the box disabled. 
        /// </summary>
        public bool RequireWhitespaceBeforeOpening { get; set; }

        /// <summary>
        /// Ensures allowance for whitespace between a closing brace and following literal, if any.
        /// Optional and out of the box disabled. 
        /// </summary>
        public bool RequireWhitespaceAfterClosing { get; set; }

        /// <summary>
        /// Passthrough mode. Tells if there were no changes made while processing
        /// the supplied template string. Useful for higher performance in agnostic pipeline scenarios.
        /// </summary>
        public bool NoChanges { get; set; }

        public string EvaluatedString
        {
            // In passthrough mode the builder stays empty and the source is returned untouched, so
            // any braces it contains are preserved.
            get { return NoChanges ? Source : EvaluatedStringBuilder.ToString(); }
        }
    }
}
