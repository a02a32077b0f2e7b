using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// MSSQL formatter: rule that provide Case Function rule implementation
    /// </summary>
    internal class SqlFormatterCaseFunction : Base.Formatter
    {
        /// <summary>
        /// Constructor that call base class constructor and set some local variables
        /// </summary>
        /// <param name="options">Formatting options to use</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterCaseFunction(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Main format method of current formatter class. Applied tag is differ from token symbol.
        /// </summary>
        /// <param name="token">Token to be formatted</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, Base.FormattingContext formattingContext)
        {
            // Opens an indent from CASE over the whole expression and closes it after END.
            var left = token.AsNonterminal.LeftmostTerminalNonComment;
            var right = token.AsNonterminal.RightmostTerminalNonComment;
            var listOptions = options.ListOptions.Get(ListType.Columns);

            if (left != null && right != null)
            {
                SqlFormatterHelper.SetIndentTag(left, new RelativeIndentTag(left, 0, options, IndentApplyType.After));
                SqlFormatterHelper.SetIndentTag(right, new DecrementIndentTag(IndentApplyType.After));

                var terminal = left.AsTerminal.PreviousTerminalNonComment;
                // A CASE that follows a comma in a column list goes to its own line, unless commas
                // are set not to be indented.
                if (terminal != null && terminal.Text.Trim().Equals(",") && !listOptions.DoNotIndentComma)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(left);
                    terminal = terminal.PreviousTerminalNonComment;

                    if (terminal != null)
                    {
                        //We need to override this tag because ShiftTokenOnNewLine(left) will set indent before term
                        left.TagObject = null;
                        // CASE lines up with the terminal before the comma, that is, the start of
                        // the previous column.
                        SqlFormatterHelper.SetIndentTag(left, new RelativeIndentTag(terminal, 0, options, IndentApplyType.Before));
                    }
                }
            }
        }
    }
}
