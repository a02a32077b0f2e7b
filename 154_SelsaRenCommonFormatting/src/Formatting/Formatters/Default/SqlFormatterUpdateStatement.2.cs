using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting update statement token
    /// </summary>
    internal class SqlFormatterUpdateStatement : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterUpdateStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // As in the insert rule, the token after 2327 moves to a new line, not the 2327 token.
            Token updateToken = token.AsNonterminal.FindTokenNonRecursive(new int[] { 2327 });
            if (updateToken != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(updateToken.NextNonComment());
            }

            Token tokenSet = token.AsNonterminal.FindTokenNonRecursive(new int[] { 1368 }); // SET
            if (tokenSet != null)
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(tokenSet);
            }
        }
    }
}
