using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Nodes;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Base
{
    /// <summary>
    /// Holds information necessary for the formatters.
    /// Formatter entry constructors can create custom instances to pass information between different formatter entry calls.
    /// </summary>
    internal class FormattingContext
    {
        /// <summary>
        /// Fixed when the context is created; formatters only read it.
        /// </summary>
        private readonly bool isFirstStatementLocal;        

        /// <summary>
        /// Initializes a new instance of the FormattingContext class.
        /// </summary>
        internal FormattingContext(bool isFirstStatementLocal)
        {
            this.isFirstStatementLocal = isFirstStatementLocal;
        }

        /// <summary>
        /// Gets value indicating whether the current statement is first non-comment statement in declaration block of local variables
        /// </summary>
        internal bool IsFirstStatementLocal
        {
            get
            {
                return this.isFirstStatementLocal;
            }
        }
    }
}
