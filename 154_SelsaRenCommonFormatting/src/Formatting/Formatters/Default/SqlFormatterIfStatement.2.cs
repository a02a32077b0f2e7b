using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting if statement token
    /// </summary>
    internal class SqlFormatterIfStatement : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterIfStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Only the 665 child of the IF is moved to a new line.
            Token choiceInsert = token.AsNonterminal.FindTokenNonRecursive(new int[] { 665 });
            if (choiceInsert != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(choiceInsert);
            }
        }
    }
}
