/*
 * Classifies parenthesis tokens in a parsed SQL token tree so the formatter can pick per-type
 * parenthesis options, and finds the token that anchors a token's layout. IsFormatParenthesis and
 * IsFormatCodeBetween both delegate to IsFormatParenthesisCodeBetween, which tests the
 * parenthesis's parent symbol index against fixed indexes and the bit sets declared below.
 * GetParentParenthesisIfExcists chains the pieces: it takes the statement from
 * SqlFormatterHelper.GetParentStatement, finds the nearest unclosed opening parenthesis before the
 * token, classifies it and reads that type's options. The select helpers climb the tree to select
 * statements that directly hold a query child.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using System.Linq;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis
{
    public static class ParenthesisHelper
    {
        /// <summary>
        /// Symbol indexes compared with Token.Symbol.Index; the open and close pair drive all
        /// bracket matching in this class.
        /// </summary>
        private const int OpenParenthesisIndex = 16;
        private const int CloseParenthesisIndex = 17;
        private const int SelectStatementIndex = 2568;
        private const int SelectQueryIndex = 2486;
        private const int SqlTypeIndex = 2616;

        /// <summary>
        /// Parent symbol indexes that the default branch of the classifier reports as Assignments;
        /// the BitSet below is built from this array once, when the type is initialized.
        /// </summary>
        public static int[] AssignmentsInt = new[]
        {
            2036,
        };
        public static BitSet AssignmentsBit = new BitSet(AssignmentsInt);
        /// <summary>
        /// Parent symbol indexes reported as Columns; this set is tested first in the default
        /// branch, so it wins over the other sets.
        /// </summary>
        public static int[] ColumnsInt = new[]
        {
            2326,
        };
        public static BitSet ColumnsBit = new BitSet(ColumnsInt);
        /// <summary>
        /// Indexes reported as Parameters, not as a type of their own; unlike the other sets they
        /// are also matched against the non-comment tokens directly before and after the
        /// parenthesis.
        /// </summary>
        public static int[] DefinitionsInt = new[]
        {
            1695, 1921, 1922, 1923, 1924, 1925, 1926, 1927, 1930, 1931,
            1932, 1933, 1934, 1935, 1936, 1937, 1939, 1940, 1941, 1942,
            1943, 1944, 1945, 1946, 1947, 1948, 1954, 1955, 1956, 1957,
            1958, 1959, 1960, 1961, 1962, 1963, 1964, 1965, 1972, 1973,
            1974, 1975, 1976, 1977, 1978, 1979, 1980, 1981, 1982, 1983,
            1984, 1989, 1990, 1991, 1992, 1993, 1994, 1995, 1996, 1997,
            1998, 1999, 2000, 2001, 2002, 2003, 2004, 2005, 2006, 2007,
            2008, 2685,
        };
        public static BitSet DefinitionsBit = new BitSet(DefinitionsInt);
        /// <summary>
        /// Parent symbol indexes reported as Values; tested last, so an index that also appears in
        /// an earlier set gets that set's type instead.
        /// </summary>
        public static int[] ValuesInt = new[]
        {
            2333,
            2335,
            1629,
            2212,
            2211,
            1653,
            2334,
        };
        public static BitSet ValuesBit = new BitSet(ValuesInt);

        /// <summary>
        /// Returns the nearest opening parenthesis at or before the closing one among the same
        /// parent's children, or null when the token has no parent or no opening parenthesis
        /// precedes it. Nesting is not counted, so it relies on the pair being direct siblings.
        /// </summary>
        public static Token GetOpeningParenthesis(Token closeParenthesis)
        {
            var nonTerminalToken = closeParenthesis.Parent;
            if (nonTerminalToken != null)
            {
                for (int childCounter = closeParenthesis.ChildIndex; childCounter >= 0; childCounter--)
                {
                    if (nonTerminalToken.Tokens[childCounter].Symbol.Index == OpenParenthesisIndex)
                    {
                        return nonTerminalToken.Tokens[childCounter];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the enclosing statement when no unclosed parenthesis precedes the token;
        /// otherwise returns that parenthesis only if its type's options move the opening
        /// parenthesis to a new line, else the statement.
        /// </summary>
        public static Token GetParentParenthesisIfExcists(Token token,
            FormattingOptions fo2)
        {
            Token parentStatement = SqlFormatterHelper.GetParentStatement(token);
            Token currentParenthesis = ParentParenthesis(parentStatement, token);
            if (currentParenthesis == null)
            {
                return parentStatement;
            }

            ParenthesisTypes parenthesisType = ParenthesisTypes.Nothing;
            // The bool result is ignored; only the classified type is used, which stays Nothing
            // for function calls and empty parentheses.
            IsFormatParenthesis(currentParenthesis, fo2, out parenthesisType);
            ParenthesisTypeOptions option = fo2.ParenthesisOptions.Get(parenthesisType);

            return ParentTokenForParenthesis(token, parentStatement, parenthesisType, option.OpeningParenthesisMoveToNewLineOnOff);
        }

        /// <summary>
        /// Same classification as IsFormatParenthesis, except that empty parentheses "()" yield
        /// false here; code receives the token following the given parenthesis when a formatted
        /// type is found.
        /// </summary>
        public static bool IsFormatCodeBetween(Token parethesis, 
            FormattingOptions options, out Token code)
        {
            ParenthesisTypes parenthesisType;
            return IsFormatParenthesisCodeBetween(parethesis, options, out parenthesisType, out code, false);
        }

        public static bool IsFormatParenthesis(Token parethesis, 
            FormattingOptions options, out ParenthesisTypes parenthesisType)
        {
            Token code;
            return IsFormatParenthesisCodeBetween(parethesis, options, out parenthesisType, out code, true);
        }

        /// <summary>
        /// Walks backwards through the token list of the statement from the token's position and
        /// returns the first opening parenthesis not matched by a closing one in between. Trace for
        /// "( a ( b ) c )" with token c: the ")" raises the count to 1, the inner "(" lowers it to
        /// 0 and is skipped, and the outer "(" is returned. A token absent from the list gives
        /// index -1, so the loop never runs and null is returned.
        /// </summary>
        public static Token ParentParenthesis(Token parentStatement, Token token)
        {
            List<Token> terminalTokens = SqlFormatterHelper.GetAllNonTerminalTokens(parentStatement);
            int index = TokenPostionnInList(terminalTokens, token);
            int unclosedParenthesis = 0;
            // A closing parenthesis as the token itself pre-counts one, so its own partner is
            // skipped and the parenthesis around the pair is returned.
            if (token.Symbol.Index == CloseParenthesisIndex)
            {
                unclosedParenthesis++;
            }
            for (int counter = index - 1; counter >= 0; counter--)
            {
                if (terminalTokens[counter].Symbol.Index == CloseParenthesisIndex)
                {
                    unclosedParenthesis++;
                }

                if (terminalTokens[counter].Symbol.Index == OpenParenthesisIndex)
                {
                    if (unclosedParenthesis == 0)
                    {
                        return terminalTokens[counter];
                    }
                    else unclosedParenthesis--;
                }
            }
            return null;
        }

        /// <summary>
        /// With the move flag off the statement is always the anchor; with it on the nearest
        /// unclosed parenthesis is, falling back to the statement.
        /// </summary>
        public static Token ParentTokenForParenthesis(Token openParenthesis, Token parentStatement,
            ParenthesisTypes parenthesisType, bool moveOpeningParenthesisToNewLine)
        {
            if (!moveOpeningParenthesisToNewLine)
            {
                return parentStatement;
            }
            Token parenthesis = ParentParenthesis(parentStatement, openParenthesis);
            if (parenthesis != null)
            {
                parentStatement = parenthesis ;
            }
            return parentStatement;
        }

        /// <summary>
        /// Linear search with ==; returns the first matching position or -1, which
        /// ParentParenthesis turns into a null result.
        /// </summary>
        public static int TokenPostionnInList(List<Token> terminalTokens, Token token)
        {
            int index = -1;
            for (int counter = 0; counter < terminalTokens.Count; counter++)
            {
                if (terminalTokens[counter] == token)
                {
                    index = counter;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Climbs from select statement to select statement and stops at the first one with a
        /// direct SelectQueryIndex child; returns null when the climb reaches a point with no
        /// further select statement.
        /// </summary>
        internal static Token FindParentSelectWithQuery(Token token)
        {
            Token selectStmt = token;
            while ((selectStmt = ParsedTreeHelper.FindParent(selectStmt, new[] { SelectStatementIndex })) != null)
            {
                if (selectStmt.AsNonterminal.FindTokenNonRecursive(SelectQueryIndex) != null)
                {
                    break;
                }
            }
            return selectStmt;
        }

        /// <summary>
        /// Same climb as FindParentSelectWithQuery but keeps going to the top, collecting every
        /// qualifying select statement nearest first; the list is empty when none qualify.
        /// </summary>
        internal static List<Token> FindParentsSelectWithQuery(Token token)
        {
            List<Token> parents = new List<Token>();
            Token selectStmt = token;
            while ((selectStmt = ParsedTreeHelper.FindParent(selectStmt, new[] { SelectStatementIndex })) != null)
            {
                if (selectStmt.AsNonterminal.FindTokenNonRecursive(SelectQueryIndex) != null)
                {
                    parents.Add(selectStmt);
                }
            }
            return parents;
        }

        /// <summary>
        /// Unwraps redundant layers: a nonterminal whose first and last non-comment tokens coincide
        /// is replaced by that token, and one shaped exactly "( x )" is replaced by x. For "((a =
        /// b))" it peels both bracket layers down to the "a = b" node. It stops at a terminal, at
        /// content of more than one token between brackets, or at any other shape.
        /// </summary>
        private static Token GetNestedTokenInsideParenthesis(Token token)
        {
            do
            {
                NonterminalToken parent = token as NonterminalToken;
                NonterminalToken nonterminal = token as NonterminalToken;
                Token first = token as NonterminalToken == null ? null : (token as NonterminalToken).FirstTokenNonComment;
                if (parent == null)
                {
                    break;
                }
                Token last = parent.LastTokenNonComment;
                if (first == null || last == null)
                {
                    break;
                }
                if (first == last)
                {
                    token = first;
                }
                else if (first.Symbol.Index == OpenParenthesisIndex && last.Symbol.Index == CloseParenthesisIndex)
                {
                    Token next = first.NextNonComment();
                    // Exactly one token must sit between the brackets; otherwise the bracketed
                    // group is returned as it is.
                    if (next == null || next.NextNonComment() != last)
                    {
                        break;
                    }
                    token = next;
                }
                else break;
            } while (true);
            return token;
        }

        /// <summary>
        /// Shared classifier. The checks run in a fixed order: SQL type context first, then a
        /// function name before the parenthesis, then empty parentheses, then the parent's symbol
        /// index. formatParenthesis only changes the result for "()": true for IsFormatParenthesis,
        /// false for IsFormatCodeBetween. Every other path returns the same value for both callers,
        /// and code, when set, is the token right after the given parenthesis.
        /// </summary>
        private static bool IsFormatParenthesisCodeBetween(Token parethesis,
            FormattingOptions options, out ParenthesisTypes parenthesisType, out Token code, bool formatParenthesis)
        {
            code = null;
            parenthesisType = ParenthesisTypes.Nothing;
            NonterminalToken parent = parethesis.Parent;
            // Parentheses inside an SQL type, on the node itself or any ancestor, are never
            // formatted.
            if (parent.Symbol.Index == SqlTypeIndex ||
                parent.FindParent(SqlTypeIndex) != null)
            {
                parenthesisType = ParenthesisTypes.SqlType;
                code = null;
                return false;
            }

            TerminalToken prevTokenOfParenthesisOrParenthesisParent = null;
            // For an opening parenthesis the token before it is checked; for a closing one, the
            // token before the parent's leftmost terminal, so both halves of one pair see the same
            // preceding token.
            if (parethesis.Symbol.Index == OpenParenthesisIndex)
            {
                prevTokenOfParenthesisOrParenthesisParent = parethesis.AsTerminal?.PreviousTerminalNonComment;
            }
            else if (parethesis.Symbol.Index == CloseParenthesisIndex && parethesis.Parent != null)
            {
                prevTokenOfParenthesisOrParenthesisParent = parethesis.Parent.LeftmostTerminalNonComment.PreviousTerminalNonComment;
            }

            // A function name right before the parenthesis marks a call, whose brackets are left
            // alone with type Nothing.
            if (prevTokenOfParenthesisOrParenthesisParent != null && SysObjectNamesHelper.IsFunctionName(prevTokenOfParenthesisOrParenthesisParent))
            {
                parenthesisType = ParenthesisTypes.Nothing;
                code = null;
                return false;
            }

            // Comparison on the parent's text without whitespace and comments, so "( )" also
            // counts as empty.
            if (string.Equals(parent.TextNonGarbageNonComment, "()"))
            {
                parenthesisType = ParenthesisTypes.Nothing;
                code = null;
                return formatParenthesis;
            }

            switch (parent.Symbol.Index)
            {
                case 2207:
                case 2208:
                    code = parethesis.Next;
                    parenthesisType = ParenthesisTypes.Arithmetic;
                    return true;
                case 2466:
                    code = parethesis.Next;
                    parenthesisType = ParenthesisTypes.Parameters;
                    return true;
                // First looks for any of four direct children to detect a nested select, then for
                // child 844 with a substring test on FullPath; only when neither child is present
                // does it unwrap the contents and choose Comparison or Logical.
                case 2457:
                    if (parent.FindTokenNonRecursive(
                        67,
                        1403,
                        148,
                        698) != null)
                    {
                        code = parethesis.Next;
                        parenthesisType = ParenthesisTypes.NestedSelect;
                        return true;
                    }
                    else if (parent.FindTokenNonRecursive(
                        844) != null)
                    {
                        if (parent.FullPath.Contains(2730.ToString()) ||
                            parent.FullPath.Contains(2709.ToString()))
                        {
                            // Collects the 1650 children of the 1653 child; a single item starting
                            // with 1341 gives NestedSelect, and any item whose first element
                            // contains 1904 gives WhereInValues.
                            List<Token> l = (parent.FindTokenNonRecursive(1653) as NonterminalToken)?.FindTokensNonRecursive(1650);
                            if (l?.Count == 1 && ((Token)l[0].AsNonterminal.LeftmostTerminalNonComment).Symbol.Index == 1341)
                            {
                                code = parethesis.Next;
                                parenthesisType = ParenthesisTypes.NestedSelect;
                                return true;
                            }
                            if (l?.Count >= 1 && (((Token)l[0]).AsNonterminal).FindTokens(
                                1904) != null)
                            {
                                code = parethesis.Next;
                                parenthesisType = ParenthesisTypes.WhereInValues;
                                return true;
                            }
                            // Neither sub-case matched: reports true while code stays null and the
                            // type stays Nothing.
                            return true;
                        }
                        else
                        {
                            code = parethesis.Next;
                            parenthesisType = ParenthesisTypes.Nothing;
                            return true;
                        }
                    }
                    // The unwrapped contents decide: a 2457 node with a direct comparison operator
                    // gives Comparison, and anything else gives Logical.
                    Token nested = GetNestedTokenInsideParenthesis(parent);
                    if (nested.Symbol.Index == 2457 && nested.AsNonterminal.
                        FindTokenNonRecursive(SqlFormatterHelper.GetOperators(OperatorType.Comparison)) != null)
                    {
                        code = parethesis.Next;
                        parenthesisType = ParenthesisTypes.Comparison;
                        return true;
                    }
                    else
                    {
                        code = parethesis.Next;
                        parenthesisType = ParenthesisTypes.Logical;
                        return true;
                    }
                case SelectStatementIndex:
                    code = parethesis.Next;
                    parenthesisType = ParenthesisTypes.NestedSelect;
                    return true;
                // No listed index matched: the bit sets are tried in priority order, and if none
                // hit, the result is true with type Nothing and code null.
                default:
                    if (ColumnsBit.GetBit(parent.Symbol.Index))
                    {
                        code = parethesis.Next;
                        parenthesisType = ParenthesisTypes.Columns;
                        return true;
                    }
                    if (DefinitionsBit.GetBit(parent.Symbol.Index) || 
                        (parethesis.NextNonComment() != null && DefinitionsBit.GetBit(parethesis.NextNonComment().Symbol.Index))
                        || (parethesis.PreviousNonComment() != null && DefinitionsBit.GetBit(parethesis.PreviousNonComment().Symbol.Index)))
                    {
                        code = parethesis.Next;
                        parenthesisType = ParenthesisTypes.Parameters;
                        return true;
                    }
                    if (AssignmentsBit.GetBit(parent.Symbol.Index))
                    {
                        code = parethesis.Next;
                        parenthesisType = ParenthesisTypes.Assignments;
                        return true;
                    }
                    if (ValuesBit.GetBit(parent.Symbol.Index))
                    {
                        code = parethesis.Next;
                        parenthesisType = ParenthesisTypes.Values;
                        return true;
                    }
                    return true;
            }
        }
    }
}
