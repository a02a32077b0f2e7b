using System.Collections.Generic;
using System;
using SelsaRen.Common.Formatting.Enums;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Shared.Helpers;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Lists
{
    /// <summary>
    /// Formatter for subsequent columns placement
    /// </summary>
    internal class SqlFormatterSubsequentColumnsPlacement :
        Base.Formatter
    {
        // Describe what columns list do not require commas to be indented
        private static readonly Dictionary<Int32, Int32[]> nonColumnsLists = CreateNonColumnsLists();

        // Describe what columns lists do not require sql returns types align
        private static readonly BitSet s_nonDataTypeAlignList = new BitSet(new Int32[] {Scanner.UPDATE_SET_STATEMENT_ELEMENT_LIST});

        // Lists type
        private readonly ListType listType;

        /// <summary>
        /// Constructor
        /// </summary>
        public SqlFormatterSubsequentColumnsPlacement(
            FormattingOptions options,
            FormattingLogger logger,
            ListType listType) :
            base(options, logger)
        {
            this.listType = listType;
        }

        // Create {token.Symbol.Index,tokenNon-Commas} dictionary
        private static Dictionary<Int32, Int32[]> CreateNonColumnsLists()
        {
            Dictionary<Int32, Int32[]> result = new Dictionary<Int32, Int32[]>();

            // Create group by return value
            Int32[] groupByReturnList = new Int32[]
                {
                    Scanner.QUERY_UPDATE_SET_ELEMENT_OPERATOR,
                    Scanner.ASSIGNMENT,
                    Scanner.ADD_ASSIGNMENT,
                    Scanner.MULT_ASSIGNMENT,
                    Scanner.TAKEAWAY_ASSIGNMENT,
                    Scanner.STRINGCONCAT_ASSIGNMENT,
                    Scanner.DIV_ASSIGNMENT,
                    Scanner.MOD_ASSIGNMENT,
                    1848
                };
            // Sorted so that Format can look up the parent symbol with Array.BinarySearch, which
            // needs ascending order.
            Array.Sort(groupByReturnList);

            // Add list
            result.Add(2402, groupByReturnList);

            // Create expression return list
            Int32[] orderByElementList = new Int32[]
                {
                    Scanner.DESC,
                    Scanner.ASC,
                    Scanner.COLLATE,
                    Scanner.USING,
                    1848
                };
            // Sorted for the same binary search in Format; adding an entry without sorting would
            // make lookups miss it.
            Array.Sort(orderByElementList);

            // Add list
            result.Add(Scanner.ORDER_BY_EXPRESSION_LIST, orderByElementList);

            // Return back creater list
            return result;
        }

        // Set Align Tag for specific token
        private static void EnableAlignForToken(
            Token token)
        {
            // Set Align Tag for specific token
            SqlFormatterHelper.SetIndentTag(
                token,
                new EnableAlignTag());
        }

        // Reorders comment tokens around the comma
        private void ReorderCommntsTokenAroundComma(
            Token commaToken,
            CommaPosition commaPosition)
        {
            // Reorder comments
            List<CommentToken> tokensToChange = new List<CommentToken>();
            // With commas placed before items, the comments after the comma are the ones to move;
            // with commas after items, the comments before it.
            TerminalToken commentTokenCandidate = commaPosition == CommaPosition.BeforeItem
                ? commaToken.AsTerminal.NextTerminal
                : commaToken.AsTerminal.PreviousTerminal;
            // Collects consecutive comment terminals only, stopping at the first non-comment or at
            // the end of the token chain; an empty result leaves the tree unchanged.
            while (commentTokenCandidate is not null && commentTokenCandidate.IsComment)
            {
                tokensToChange.Add(commentTokenCandidate.AsComment);
                commentTokenCandidate = commaPosition == CommaPosition.BeforeItem
                    ? commentTokenCandidate.NextTerminal
                    : commentTokenCandidate.PreviousTerminal;
            }

            // Change
            Token lastInsertedToken = commaToken.AsTerminal;
            CommentToken newToken = null;
            foreach (CommentToken tokenToChange in tokensToChange)
            {
                if (lastInsertedToken is not null)
                {
                    // Clone and insert
                    newToken = tokenToChange.Clone() as CommentToken;
                    // Each clone goes in right next to the comma, before it for BeforeItem and
                    // after it for AfterItem, and the original is removed afterwards.
                    lastInsertedToken.Parent.InsertToken(
                        lastInsertedToken,
                        newToken,
                        commaPosition == CommaPosition.BeforeItem ? false : true);

                    // Remove other
                    tokenToChange.Parent.RemoveToken(tokenToChange, false);
                }
            }

            // Clear garbage in case before comments
            if (commaPosition == CommaPosition.BeforeItem)
            {
                // After comments have been moved in front of the comma, its trailing whitespace is
                // dropped so the comma runs straight into the next item.
                commaToken.FollowingGarbage.Clear();
            }
        }

        // Reset all indent pattern for specific token
        private static void ResetIndentForToken(
            Token token)
        {
            // Set do not indent and decrement indent
            SqlFormatterHelper.SetIndentTag(
                token,
                new DoNotIndentTag(IndentApplyType.Before));
            // The decrement pairs with the indent change made before the token, so later tokens
            // return to the enclosing indent level.
            SqlFormatterHelper.SetIndentTag(
                token,
                new DecrementIndentTag(IndentApplyType.After));
        }

        // Sets indent relative to first column
        private void SetIndentRelativeToFirst(
            Token token,
            Token firstColumn,
            Int32 incrementedPosition)
        {
            // Set relative indent
            SqlFormatterHelper.SetIndentTag(
                token,
                new RelativeIndentTag(
                    firstColumn,
                    incrementedPosition,
                    this.m_options,
                    IndentApplyType.Before));
            // Decrement after the token so the relative indent affects only this token and not the
            // tokens that follow.
            SqlFormatterHelper.SetIndentTag(
                token,
                new DecrementIndentTag(IndentApplyType.After));
        }

        /// <summary>
        /// format token
        /// </summary>
        /// <param name="token">token to format</param>
        /// <param name="formattingContext">formatting context</param>
        public override void Format(
            Token token,
            Base.FormattingContext formattingContext)
        {
            // Check whether this is space list, i.e. list with aliascolumn
            if (listType == ListType.Columns)
            {
                // Check whether there is parrent in the lists
                if (nonColumnsLists.ContainsKey(token.Symbol.Index) &&
                    token.Parent is not null &&
                    Array.BinarySearch<Int32>(nonColumnsLists[token.Symbol.Index], token.Parent.Symbol.Index) >= 0)
                {
                    // Do not format
                    return;
                }
            }

            // Check whether valid token
            if (!token.IsNonterminal)
            {
                // Only nonterminal lists can be walked for commas; the name suffix tells apart the
                // throw sites in this class.
                throw new InvalidArgumentException(
                    Resource.WRONGTOKEN,
                    new Object[]
                        {
                            token,
                            this.GetType().Name+1
                        });
            }

            // Get first token of the list
            Token firstTokenOfList = token.AsNonterminal.LeftmostTerminalNonComment;

            // Set relative indent for the first token
            SqlFormatterHelper.SetIndentTag(
                firstTokenOfList,
                new RelativeIndentTag(
                    firstTokenOfList,
                    0,
                    m_options,
                    IndentApplyType.After));

            // Decrement indent after the list
            SqlFormatterHelper.SetIndentTag(
                token,
                new DecrementIndentTag(IndentApplyType.After));

            // Go through all tokens
            for (Int32 i = 0;
                 i < token.AsNonterminal.Tokens.Length;
                 i++)
            {
                // Take a token
                Token commaToken = token.AsNonterminal.Tokens[i];

                // In case terminal comma
                if (commaToken.Symbol.Index == Scanner.COMMA)
                {
                    // Create nonterminal token
                    Token forCommaTerminalToken = commaToken;

                    // Check whether terminal
                    if (!forCommaTerminalToken.IsTerminal)
                    {
                        // A comma child is expected to be a terminal; anything else means the tree
                        // shape is not what this formatter supports.
                        throw new InvalidArgumentException(
                            Resource.WRONGTOKEN,
                            new Object[]
                                {
                                    token,
                                    this.GetType().Name+2
                                });
                    }

                    // Process depends on flag
                    switch (this.m_options.ListOptions[this.listType].CommaPosition)
                    {
                        // Comma-first layout: the comma starts each new line and the item follows
                        // it on the same line.
                        case CommaPosition.BeforeItem:
                            {
                                // Reorder comments
                                ReorderCommntsTokenAroundComma(
                                    forCommaTerminalToken,
                                    CommaPosition.BeforeItem);

                                // Remove all spaces after comma
                                if (m_options.GeneralAddSpacesAfterCommas)
                                {
                                    // The comma is followed by exactly one space whenever spaces
                                    // after commas are enabled.
                                    forCommaTerminalToken.FollowingGarbage.Initialize(" ");
                                }

                                // Shift token on new line
                                SqlFormatterHelper.ShiftTokenOnNewLine(
                                    forCommaTerminalToken);

                                // Check whether do not indent comma
                                if (this.m_options.ListOptions[this.listType].DoNotIndentComma)
                                {
                                    // Reset indent pattern and decrement indent
                                    ResetIndentForToken(forCommaTerminalToken);

                                    // Find next terminal token
                                    Token nextTerminalToken =
                                        forCommaTerminalToken.AsTerminal.NextTerminal;
                                    // A comma with nothing after it cannot be aligned against, so
                                    // this is treated as an internal error.
                                    if (nextTerminalToken is null)
                                    {
                                        throw new InternalException(
                                            Properties.Resource.NOTFOUNDTOKEN,
                                            new Object[]
                                                {
                                                    GetType().Name+4
                                                });
                                    }

                                    // Enable align
                                    EnableAlignForToken(nextTerminalToken);
                                }
                                else
                                {
                                    // Set relative indent
                                    SetIndentRelativeToFirst(
                                        forCommaTerminalToken,
                                        firstTokenOfList,
                                            m_options.GeneralAddSpacesAfterCommas ? -2 : -1);
                                }
                            }
                            break;
                        case CommaPosition.AfterItem:
                            {
                                // Reorder comments
                                ReorderCommntsTokenAroundComma(
                                    forCommaTerminalToken,
                                    CommaPosition.AfterItem);

                                // Find next not-commnet terminal token
                                Token nextTerminalToken =
                                    forCommaTerminalToken.AsTerminal.NextTerminal;
                                // Skips comments that follow the comma so that the first real
                                // item, not a comment, starts the new line.
                                while (true)
                                {
                                    if (nextTerminalToken is null)
                                    {
                                        throw new InternalException(
                                            Properties.Resource.NOTFOUNDTOKEN,
                                            new Object[]
                                                {
                                                    GetType().Name+5
                                                });
                                    }

                                    // Check whether comment
                                    if (!nextTerminalToken.IsComment)
                                    {
                                        // Shift token on new line
                                        SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(nextTerminalToken);
                                        break;
                                    }

                                    // Move to next
                                    nextTerminalToken = nextTerminalToken.AsTerminal.NextTerminal;
                                }

                                // Remove all spaces after comma
                                if (m_options.GeneralAddSpacesBeforeCommas)
                                {
                                    // Puts a single space between the item and its trailing comma
                                    // when spaces before commas are enabled.
                                    forCommaTerminalToken.PrecedingGarbage.Initialize(" ");
                                }

                                // Check whether token before should removed for looks nice newline in case object not selected
                                TerminalToken previousTokenBelongingToCommaToken = forCommaTerminalToken.AsTerminal.PreviousTerminal;
                                // A trailing single-line comment before the comma, or no line
                                // break yet between the previous item and the next one, forces the
                                // next item onto a new line.
                                if ((previousTokenBelongingToCommaToken is not null &&
                                    previousTokenBelongingToCommaToken.IsComment &&
                                    previousTokenBelongingToCommaToken.AsComment.IsSingleline) ||
                                    !SqlFormatterHelper.FindEnterBetweenTerminals(
                                        forCommaTerminalToken.AsTerminal.PreviousTerminalNonComment,
                                        nextTerminalToken.AsTerminal))
                                {
                                    // Shift token on new line and save garbage
                                    SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(
                                        nextTerminalToken);
                                }

                                // Set relative indent to first token
                                SetIndentRelativeToFirst(
                                    nextTerminalToken,
                                    firstTokenOfList,
                                    0);
                            }
                            break;
                    }
                }
            }

            // Check whether sql types formatting is turned off or list cannot have with aligned
            if (!m_options.SqlTypesFormatting)
            {
                // Everything after this point only aligns data types and is skipped when type
                // formatting is off.
                return;
            }

            // There is no data type aligning for specific lists
            if (s_nonDataTypeAlignList.GetBit(token.Symbol.Index))
            {
                return;
            }

            // Create dictionary
            Dictionary<Token, Token> sqlFormattingDictionary = new Dictionary<Token, Token>();

            // Go through all tokens to extract all data types and all nonterminal names
            NonterminalToken columnNonterminalToken = null;
            // Maximum widths across all entries give the column for alignment; left is the name
            // width, right is the type width including its garbage.
            Token columnTypeToken = null;
            Token columnNameToken = null;
            Int32 formattingDictionaryLeftMaxLength = 0;
            Int32 formattingDictionaryRightMaxLength = 0;
            for (Int32 i = 0;
                i < token.AsNonterminal.Tokens.Length;
                i++)
            {
                // Take column nonterminal token
                columnNonterminalToken = token.AsNonterminal.Tokens[i] as NonterminalToken;
                // The COMMA check is only a guard, since commas are terminals and the cast above
                // already yields null for them.
                if (columnNonterminalToken is not null &&
                    columnNonterminalToken.Symbol.Index != Scanner.COMMA)
                {
                    // Take column data type token
                    columnTypeToken = columnNonterminalToken.FindToken(Scanner.SQL_RETURN_TYPE_ELEMENT_);

                    // Take column name token
                    columnNameToken = columnNonterminalToken.FindToken(new Int32[]
                        {
                            Scanner.OBJECT_NAME_KEYWORD_SUBSTITUTE,
                            Scanner.OBJECT_NAME_SUBSTITUTE
                        });

                    // Process data only in case column data type and column name token exist
                    if (columnTypeToken is not null &&
                        columnNonterminalToken.LeftmostTerminalNonComment is not null)
                    {
                        // Check whether there is name
                        if (columnNameToken is not null)
                        {
                            // Add with name
                            sqlFormattingDictionary.Add(columnNameToken, columnTypeToken);
                            // Dictionary.Add throws on a duplicate key; every key here is a
                            // distinct token instance from a different child.
                            if (formattingDictionaryLeftMaxLength<  columnNameToken.Text.Length)
                            {
                                formattingDictionaryLeftMaxLength =  columnNameToken.Text.Length;
                            }
                            if (formattingDictionaryRightMaxLength<  columnTypeToken.TextWithGarbage.Length)
                            {
                                formattingDictionaryRightMaxLength =  columnTypeToken.TextWithGarbage.Length;
                            }
                        }
                        else
                        {
                            // Add without name
                            sqlFormattingDictionary.Add(columnNonterminalToken.LeftmostTerminalNonComment, columnTypeToken);
                            if (formattingDictionaryLeftMaxLength<  columnNonterminalToken.LeftmostTerminalNonComment.Text.Length)
                            {
                                formattingDictionaryLeftMaxLength =  columnNonterminalToken.LeftmostTerminalNonComment.Text.Length;
                            }
                            if (formattingDictionaryRightMaxLength<  columnTypeToken.TextWithGarbage.Length)
                            {
                                formattingDictionaryRightMaxLength =  columnTypeToken.TextWithGarbage.Length;
                            }
                        }
                    }
                }
            }

            // Now go through all tokens in dictionary and call align function
            int columnAlign = 0;
            Token assignmentToken = null;
            Int32 columnAlignAssignment = 0;
            foreach (KeyValuePair<Token, Token> columnRecord in sqlFormattingDictionary)
            {
                // Check whether there is left and right side indent depends on align
                columnAlign = m_options.SqlTypesIndenSize;
                // Pads every name to the longest name plus the configured indent. For example,
                // names of length 2 and 5 with indent 1 give 4 and 1 spaces.
                columnAlign += formattingDictionaryLeftMaxLength - columnRecord.Key.Text.Length;
                if (m_options.SqlTypeAlign == SqlTypesAlign.Right)
                {
                    // With right alignment, shorter types get extra padding as well, so that the
                    // type ends line up.
                    columnAlign += formattingDictionaryRightMaxLength - columnRecord.Value.TextWithGarbage.Length;
                }

                // Do not change preceding garbage in some cases
                if (columnRecord.Key.Symbol.Index != Scanner.OBJECT_NAME_KEYWORD_SUBSTITUTE &&
                    columnRecord.Key.Symbol.Index != Scanner.OBJECT_NAME_SUBSTITUTE)
                {
                    // Types that follow an object-name key keep their original spacing; only keys
                    // taken from the leftmost terminal are padded.
                    columnRecord.Value.PrecedingGarbage.Initialize(new String(' ', columnAlign));
                }

                // Take assignment token and align it as well
                if (m_options.SqlTypeAlign == SqlTypesAlign.Left)
                {
                    // Take assignment token
                    assignmentToken = null;
                    if (columnRecord.Key.Parent is not null)
                    {
                        // This cast assumes the key's parent is a nonterminal, which holds because
                        // the parent contains the key as a child.
                        assignmentToken = ((NonterminalToken) columnRecord.Key.Parent).FindToken(Scanner.EQUALS_OPERATOR);

                        // Process in case not null
                        if (assignmentToken is not null)
                        {
                            // Calculate token align
                            columnAlignAssignment = formattingDictionaryRightMaxLength - columnRecord.Value.Text.Length;
                            // Without spaces around the operator the pad is one smaller, and it is
                            // clamped at zero so a type longer than the maximum never yields a
                            // negative count.
                            if (!m_options.GeneralAddSpacesAroundAssignmentOperators)
                            {
                                columnAlignAssignment -= 1;
                            }
                            columnAlignAssignment = (columnAlignAssignment < 0 ? 0 : columnAlignAssignment);
                            assignmentToken.PrecedingGarbage.Initialize(new String(' ', columnAlignAssignment));
                        }
                    }
                }
            }
        }
    }
}
