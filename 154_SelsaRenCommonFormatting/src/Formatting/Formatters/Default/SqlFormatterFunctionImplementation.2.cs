/*
 * Lays out the children of a function or procedure definition node by tagging them with indent and
 * line-break marks. It walks the direct children in order and picks an action by each child's
 * grammar symbol index. Opening-parenthesis, FUNCTION_, PROCEDURE_, memory-optimized and
 * schema-binding children get an indent one step in from the definition, which is closed after the
 * child. A comment child either pushes the definition onto a new line or moves the indent anchor.
 * A method_specifier child then starts a new line indented from that anchor.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Default
{
    /// <summary>
    /// Implementation of algorithm of formatting function implementation token
    /// </summary>
    internal class SqlFormatterFunctionImplementation : Formatter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="options">Formatting options</param>
        /// <param name="logger">Formatting logger</param>
        public SqlFormatterFunctionImplementation(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Implementation in each derived class for format
        /// </summary>
        /// <param name="token">Token for format</param>
        /// <param name="formattingContext">Formatting context</param>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Children are read through AsNonterminal, so a terminal is rejected at once; the
            // suffix 1 marks this throw site.
            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // Anchor for the method_specifier indent. It starts as the definition node, and a
            // comment child met earlier in the loop can replace it, so children are handled
            // strictly in order.
            Token defBlockToken = token;
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token tokenFunctionImplementation = token.AsNonterminal.Tokens[i];

                switch (tokenFunctionImplementation.Symbol.Index)
                {
                    //function_implementation	→	PROCEDURE	• 
                    //function_implementation	→	PROC	• 
                    //function_implementation	→	FUNCTION	• 
                    case 16: //'('
                    case 2271: //FUNCTION_
                    case 2272: //PROCEDURE_
                    case 2568: //memory_optimized_clauseopt
                    case 2741: //WITH_schema_binding_clause
                        // Relative indent before the child and a decrement after it form a pair,
                        // so the extra GeneralIndentSpacesCount columns apply only inside this
                        // child.
                        SqlFormatterHelper.SetIndentTag(tokenFunctionImplementation, new RelativeIndentTag(token, options.GeneralIndentSpacesCount,
                                                                               options, IndentApplyType.Before));
                        SqlFormatterHelper.SetIndentTag(tokenFunctionImplementation, new DecrementIndentTag(IndentApplyType.After));
                        break;

                    //free_text	→	Comment
                    //Several comments between function ( and ) 
                    //should be processed whole block
                    case 705:
                        // When the previous non-comment token exists and has a direct child of
                        // symbol 156, that token becomes the anchor. Otherwise the whole
                        // definition moves onto its own line.
                        Token previousToken = token.PreviousNonComment();
                        if (previousToken == null ||
                            previousToken.AsNonterminal.FindTokenNonRecursive(new int[] { 156 }) == null)
                        {
                            SqlFormatterHelper.ShiftTokenOnNewLine(token);
                        }
                        else
                        {
                            defBlockToken = previousToken;
                        }
                        break;
                    // function_implementation -> AS   method_specifier
                    // function_implementation -> AS  EXTERNAL NAME  qualified_identifier
                    case 2398: //method_specifier
                        // The method_specifier starts on a new line, indented
                        // GeneralIndentSpacesCount columns from defBlockToken; the indent is
                        // closed after it.
                        SqlFormatterHelper.ShiftTokenOnNewLine(tokenFunctionImplementation);

                        SqlFormatterHelper.SetIndentTag(tokenFunctionImplementation, new RelativeIndentTag(defBlockToken, options.GeneralIndentSpacesCount,
                                                                               options, IndentApplyType.Before));
                        SqlFormatterHelper.SetIndentTag(tokenFunctionImplementation, new DecrementIndentTag(IndentApplyType.After));

                        break;
                }
            }
        }
    }
}
