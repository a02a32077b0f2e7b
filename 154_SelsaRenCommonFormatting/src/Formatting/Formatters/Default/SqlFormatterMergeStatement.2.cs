/*
 * Lays out a MERGE statement. Each matched or not-matched clause starts a new line, and its THEN
 * starts a further line indented six columns from the MERGE keyword, with the indent closed after
 * the clause. USING and ON each start a new line. Both are required: a missing one raises
 * InvalidArgumentException. Because the clauses are tagged first, those tags are already set when
 * such an exception is raised.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SqlGrammarSymbols = SelsaRen.Common.GrammarParser.SqlGrammarSymbols.SqlGrammarSymbols;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting merge statement TokenAST
    /// </summary>
    internal class SqlFormatterMergeStatement : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterMergeStatement(FormattingOptions options, FormattingLogger logger) : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Indent anchor for every THEN below. It is looked up only among the direct children
            // of the statement.
            Token tokenMerge = token.AsNonterminal.FindTokenNonRecursive(new int[] { (int)SqlGrammarSymbols.MERGE });

            foreach (Token tokenMerging in token.AsNonterminal.FindTokens(
                new int[] { (int)SqlGrammarSymbols.merge_matched },
                new int[] { (int)SqlGrammarSymbols.merge_not_matcheds }))
            {
                // Shift Merging Statement to NewLine
                SqlFormatterHelper.ShiftFirstNonCommentTokenOnNewLine(tokenMerging);

                // Shift THEN to NewLine
                Token tokenThen = tokenMerging.AsNonterminal.FindTokenNonRecursive(new int[] { (int)SqlGrammarSymbols.THEN });

                if (tokenThen != null)
                {
                    SqlFormatterHelper.ShiftTokenOnNewLine(tokenThen);
                    // THEN lines up six columns to the right of MERGE. The decrement on the
                    // enclosing clause ends that indent after the clause.
                    SqlFormatterHelper.SetIndentTag(tokenThen, new RelativeIndentTag(tokenMerge, 6, options, IndentApplyType.Before));
                    SqlFormatterHelper.SetIndentTag(tokenMerging, new DecrementIndentTag(IndentApplyType.After));
                }
            }

            Token tokenUsing = token.AsNonterminal.FindTokenNonRecursive(new int[] { (int)SqlGrammarSymbols.USING });
            if (tokenUsing == null)
            {
                // Suffix 1 marks a missing USING; suffix 2 below marks a missing ON.
                throw new InvalidArgumentException(Resource.NOTFOUNDTOKEN, this.GetType().Name + "1");
            }

            SqlFormatterHelper.ShiftTokenOnNewLine(tokenUsing);

            // ON
            Token tokenOn = token.AsNonterminal.FindTokenNonRecursive(new int[] { (int)SqlGrammarSymbols.ON });
            if (tokenOn == null)
            {
                throw new InvalidArgumentException(Resource.NOTFOUNDTOKEN, this.GetType().Name + "2");
            }

            SqlFormatterHelper.ShiftTokenOnNewLine(tokenOn);
        }
    }
}
