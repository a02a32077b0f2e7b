/*
 * Puts the first item of a list on its own line and indents it by
 * options.ListOptions[m_listType].FirstItemIndentType. Format first resolves which node holds the
 * list. For UPDATE, QUERY_SPECIFICATION and OVER_PARTITION it uses the HAVING or ORDER BY child.
 * For GROUP BY it uses one of several grouping children, and for UNION a SELECT. For a recursive
 * CTE it uses the column list, and otherwise it uses the token itself. It then skips nested
 * repeats of the same symbol and routes FOR clauses to ProcessForClause. For other lists it moves
 * the first terminal unless CheckIsColumn rejects it, sets its indent tag, and ends with a
 * DecrementIndentTag after the list node. The static symbol arrays are sorted once because Format
 * looks them up by binary search.
 */
using System;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    internal class SqlFormatterFirstColumnPlacement : Formatter
    {
        /// <summary>
        /// Array.BinarySearch in Format needs ascending order, which CreateSpecTokens provides by
        /// sorting.
        /// </summary>
        private static readonly int[] s_specTokens = CreateSpecTokens();
        /// <summary>
        /// Passed as a symbol set to FindTokenNonRecursive for GROUP BY; the first child matching
        /// any of these is the list.
        /// </summary>
        private static readonly int[] s_groupChildNames = CreateGroupChildNames();
        private readonly ListType m_listType;
        /// <summary>
        /// Symbols that, when they precede a list's first item, mean the list is not treated as
        /// columns; read only by CheckIsColumn.
        /// </summary>
        private static readonly BitSet s_checkColumnTokenList = new BitSet(new[] { (int)SqlParsersEnums.Token.K_OVER, (int)SqlParsersEnums.Token.T_COMMENT });

        public SqlFormatterFirstColumnPlacement(FormattingOptions options, FormattingLogger logger, ListType listType)
            : base(options, logger)
        {
            m_listType = listType;
        }


        public override void Format(Token token, FormattingContext formattingContext)
        {
            Token tkn;
            // BinarySearch returns a non-negative index only when the symbol is one of the three
            // in s_specTokens.
            if (Array.BinarySearch(s_specTokens, token.Symbol.Index) >= 0)
            {
                tkn = token.AsNonterminal.FindTokenNonRecursive(
                    (int) SqlParsersEnums.Token.HAVING_CLAUSE, (int) SqlParsersEnums.Token.ORDERBY_CLAUSE);
                if (tkn == null)
                {
                    return;
                }
            }
            else
                switch (token.Symbol.Index)
                {
                    case (int) SqlParsersEnums.Token.GROUPBY_CLAUSE:
                        tkn = token.AsNonterminal.FindTokenNonRecursive(s_groupChildNames);
                        if (tkn == null)
                        {
                            return;
                        }
                        break;
                    case (int) SqlParsersEnums.Token.UNION_STATEMENT:
                        tkn = token.AsNonterminal.FindTokenNonRecursive((int) SqlParsersEnums.Token.SELECT_STATEMENT);
                        if (tkn == null)
                        {
                            return;
                        }
                        break;
                    case (int) SqlParsersEnums.Token.RECURSIVE_COMMON_TABLE_EXPRESSION:
                        tkn = token.AsNonterminal.FindTokenNonRecursive((int) SqlParsersEnums.Token.COLUMN_LIST);
                        if (tkn == null)
                        {
                            return;
                        }
                        break;
                    case (int) SqlParsersEnums.Token.TABLE_EXPRESSION:
                        // A table expression whose direct parent is OUTPUT_INTO is left
                        // unformatted; any other parent (or none) formats the table expression
                        // itself.
                        if (token.Parent != null &&
                            ((Token) token.Parent).Symbol.Index == (int) SqlParsersEnums.Token.OUTPUT_INTO)
                        {
                            return;
                        }
                        tkn = token;
                        break;
                    default:
                        tkn = token;
                        break;
                }

            // The steps below use tkn.AsNonterminal, so a terminal here is rejected; the "1"
            // suffix on the type name marks this throw site.
            if (!tkn.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // In a recursive list node nested inside a parent of the same symbol, only the
            // outermost node is formatted, so the inner ones return here.
            if (((Token) tkn.Parent).Symbol.Index == tkn.Symbol.Index)
            {
                return;
            }

            // FOR clauses only get a line break before their XML or JSON keyword and none of the
            // indent tags below.
            if (tkn.Symbol.Index == (int) SqlParsersEnums.Token.FOR_CLAUSE)
            {
                ProcessForClause(tkn.AsNonterminal);
                return;
            }

            TerminalToken firstToken = tkn.AsNonterminal.LeftmostTerminalNonComment;
            TerminalToken ancestorToken = firstToken.PreviousTerminalNonComment;

            // if this is select statement, and this columns not first select
            if (ancestorToken != null && ancestorToken.Symbol.Index == (int) SqlParsersEnums.Token.K_ALL)
            {
                // After ALL, the first terminal is taken with comments included, so a leading
                // comment becomes firstToken and CheckIsColumn then rejects it.
                firstToken = tkn.AsNonterminal.LeftmostTerminal;
            }

            if (!CheckIsColumn(firstToken))
            {
                return;
            }

            // The SaveGarbage variant is used here, unlike the join formatter, so the first item
            // keeps its surrounding garbage when moved.
            SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(firstToken);

            switch (options.ListOptions[m_listType].FirstItemIndentType)
            {
                case ItemListIndentType.Fixed:
                    // Fixed: indent is FirstItemIndentSize past the enclosing statement found by
                    // GetParentStatement.
                    SqlFormatterHelper.SetIndentTag(firstToken, new RelativeIndentTag(SqlFormatterHelper.GetParentStatement(token),
                                                              options.ListOptions[m_listType].FirstItemIndentSize,
                                                              options, IndentApplyType.Before));

                    break;
                case ItemListIndentType.AlignWithKeyword:
                    // The keyword indent level is 0 for COLUMN_NAME_LIST and 1 for INSERT and all
                    // other cases except the two window cases below.
                    switch (token.Symbol.Index)
                    {
                        case (int) SqlParsersEnums.Token.COLUMN_NAME_LIST:                            
                            KeywordIndentTag indentTag = new KeywordIndentTag(0, IndentApplyType.Before);
                            SqlFormatterHelper.SetIndentTag(firstToken, indentTag);
                            break;
                        case (int) SqlParsersEnums.Token.INSERT_STATEMENT:
                            indentTag = new KeywordIndentTag(1, IndentApplyType.Before);
                            SqlFormatterHelper.SetIndentTag(firstToken, indentTag);
                            break;
                        case (int) SqlParsersEnums.Token.OVER_CLIENT:
                            // For OVER_CLIENT and ORDERBY_ELEMENT the tag goes on the token
                            // itself, not firstToken, offset by the keyword length plus one from
                            // the grandparent's PARTITION or ORDER keyword; e.g. "ORDER" gives 5 +
                            // 1 = 6.
                            Token partitionBy = ((Token)token.Parent).Parent.FindToken((int)SqlParsersEnums.Token.K_PARTITION);
                            SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(partitionBy, partitionBy.Text.Length + 1,
                                                              options, IndentApplyType.Before));
                            break;
                        case (int)SqlParsersEnums.Token.ORDERBY_ELEMENT:
                            Token order = ((Token)token.Parent).Parent.FindToken((int)SqlParsersEnums.Token.K_ORDER);
                            SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(order, order.Text.Length + 1,
                                                              options, IndentApplyType.Before));
                            break;
                        default:
                            indentTag = new KeywordIndentTag(1, IndentApplyType.Before);
                            SqlFormatterHelper.SetIndentTag(firstToken, indentTag);
                            break;
                    }
                    break;
                default:
                    // Any other indent type aligns the first item with the enclosing statement at
                    // offset 0.
                    SqlFormatterHelper.SetIndentTag(firstToken,
                                 new RelativeIndentTag(SqlFormatterHelper.GetParentStatement(token), 0,
                                                       options, IndentApplyType.Before));
                    break;
            }

            // Runs for every formatted list, after the first item's indent tag, and applies after
            // the whole list node.
            SqlFormatterHelper.SetIndentTag(tkn, new DecrementIndentTag(IndentApplyType.After));
        }
        
        /// <summary>
        /// Check if made list from columns
        /// </summary>
        private static bool CheckIsColumn(TerminalToken token)
        {
            // Result: if firstToken is DISTINCT, the terminal before it is checked instead, else
            // firstToken itself. If that terminal is OVER or a comment the list is rejected, and a
            // null terminal (DISTINCT with nothing before) counts as a column.
            bool result = true;

            TerminalToken toCheck = token;
            if (toCheck.Symbol.Index == (int) SqlParsersEnums.Token.T_DISTINCT)
            {
                toCheck = toCheck.PreviousTerminalNonComment;
            }

            if (toCheck != null)
            {
                result = !s_checkColumnTokenList.GetBit(toCheck.Symbol.Index);
            }

            return result;
        }

        private static void ProcessForClause(NonterminalToken forClause)
        {
            // Only the first XMLTYPE or JSON child is affected; its preceding garbage becomes
            // exactly one newline, and with neither present nothing changes.
            Token tkn = forClause.AsNonterminal.FindTokenNonRecursive((int) SqlParsersEnums.Token.T_XMLTYPE,
                                                                       (int) SqlParsersEnums.Token.K_JSON);
            if (tkn != null)
            {
                tkn.PrecedingGarbage.Initialize(Environment.NewLine);
            }
        }

        private static int[] CreateSpecTokens()
        {
            int[] specTokens =
                new[]
                    {
                        (int) SqlParsersEnums.Token.UPDATE_STATEMENT, (int) SqlParsersEnums.Token.QUERY_SPECIFICATION,
                        (int) SqlParsersEnums.Token.OVER_PARTITION
                    };
            // Sorted because Format looks these up with Array.BinarySearch.
            Array.Sort(specTokens);
            return specTokens;
        }

        private static int[] CreateGroupChildNames()
        {
            int[] groppChildNames =
                new[]
                    {
                        (int) SqlParsersEnums.Token.SELECT_STATEMENT, (int) SqlParsersEnums.Token.CUBE_CLAUSE,
                        (int) SqlParsersEnums.Token.EXPRESSION_LIST, (int) SqlParsersEnums.Token.GROUPING_SETS,
                        (int) SqlParsersEnums.Token.ROLLUP_CLAUSE, (int) SqlParsersEnums.Token.GROUPING_SET,
                    };
            // Sorted like s_specTokens, since the array is used as a symbol set in the GROUP BY
            // search.
            Array.Sort(groppChildNames);
            return groppChildNames;
        }
    }
}
