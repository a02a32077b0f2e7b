/*
 * Places the second and later items of a list relative to the first one, then optionally aligns
 * column names and types. Format first sets the first item's relative indent and the list's
 * DecrementIndentTag. It then walks the list's direct children, and for each comma child moves
 * adjacent comments with ReorderCommntsTokenAroundComma. It positions the comma and the following
 * item by the list's CommaPosition: after-item commas leave the next item on a new line at the
 * first item's column, and before-item commas start the new line themselves. If SqlTypesFormatting
 * is on, a second pass pads column identifiers and equals signs so names and types line up. Shared
 * state is only the read-only static symbol tables and the options passed to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Exceptions;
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
    internal class SqlFormatterSubsequentColumnsPlacement : Formatter
    {
        /// <summary>
        /// Selects the ListOptions entry used throughout and decides whether the nonColumnsLists
        /// skip applies, which it does only for ListType.Columns.
        /// </summary>
        private readonly ListType listType;

        // nonColumnsLists will contain as key - token which it starts, as values - tokens for skipping
        private static readonly Dictionary<int, int[]> nonColumnsLists = CreateNonColumnsLists();

        // nonDataTypeAlignList will contain all tokens that not using Data types alignment
        private static readonly BitSet s_nonDataTypeAlignList = new BitSet(new[] { (int)SqlParsersEnums.Token.OUTPUT_INTO });

        public SqlFormatterSubsequentColumnsPlacement(FormattingOptions options, FormattingLogger logger, ListType listType)
            : base(options, logger)
        {
            this.listType = listType;
        }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // skip non needed lists
            if (listType == ListType.Columns && 
                nonColumnsLists.ContainsKey(token.Symbol.Index) &&
                token.Parent != null && (Array.BinarySearch(nonColumnsLists[token.Symbol.Index], ((Token) token.Parent).Symbol.Index) >=0))
            {
                return;
            }

            if (!token.IsNonterminal)
            {
                throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "1");
            }

            // Every later item and before-item comma is indented relative to this terminal.
            Token firstToken = token.AsNonterminal.LeftmostTerminalNonComment;

            // set indent rule after the token
            SqlFormatterHelper.SetIndentTag(firstToken, new RelativeIndentTag(firstToken, 0, options, IndentApplyType.After));
            // Both tags are set before the comma loop, so the first item's RelativeIndentTag
            // (applied after it, offset 0) and the list's DecrementIndentTag are present even when
            // the list has a single item.
            SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));

            // FormatSubsequentColumns
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                // Only direct children are scanned, so commas of nested lists are left to their
                // own list node.
                Token t = token.AsNonterminal.Tokens[i];

                // if '<comma>'
                if (t.Symbol.Index == (int) SqlParsersEnums.Token.T_COMMA)                                    
                {
                    Token comma = t;
                    // The code below uses comma.AsTerminal, so a nonterminal with the comma symbol
                    // is treated as a malformed tree.
                    if (!comma.IsTerminal)
                    {
                        throw new InvalidArgumentException(Resource.WRONGTOKEN, token, GetType().Name + "2");
                    }

                    switch (options.ListOptions[listType].CommaPosition)
                    {
                        case CommaPosition.AfterItem:
                            {
                                ReorderCommntsTokenAroundComma(comma, CommaPosition.AfterItem);

                                // The next item is the first non-comment terminal after the comma;
                                // running out of terminals throws InternalException with site "5".
                                Token nextToken = comma.AsTerminal.NextTerminal;
                                while (true)
                                {
                                    if (nextToken == null)
                                    {
                                        throw new InternalException(Resource.NOTFOUNDTOKEN, GetType().Name + "5");
                                    }
                                    else if (!nextToken.IsComment)
                                    {
                                        SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(nextToken);
                                        break;
                                    }

                                    nextToken = nextToken.AsTerminal.NextTerminal;
                                }

                                // format comma
                                if (options.GeneralAddSpacesBeforeCommas)
                                {
                                    // Replaces whatever was before the comma with a single space.
                                    comma.PrecedingGarbage.Initialize(" ");
                                }

                                // set index for column with comma
                                TerminalToken prevNonWhitspaceToken = comma.AsTerminal.PreviousTerminal;
                                // The item is shifted again if the terminal just before the comma
                                // is a single-line comment, or FindEnterBetweenTerminals finds
                                // nothing between the last non-comment before the comma and the
                                // item.
                                if ((prevNonWhitspaceToken != null && (prevNonWhitspaceToken.IsComment && prevNonWhitspaceToken.AsComment.IsSingleline)) ||
                                    !SqlFormatterHelper.FindEnterBetweenTerminals(comma.AsTerminal.PreviousTerminalNonComment, nextToken.AsTerminal))                                                                   
                                {
                                    SqlFormatterHelper.ShiftTokenOnNewLineSaveGarbage(nextToken);
                                }                                
                                
                                // Offset 0 puts every later item in the first item's column, and
                                // SetIndentRelativeToFirst also adds the matching
                                // DecrementIndentTag after it.
                                SetIndentRelativeToFirst(nextToken, firstToken, 0);
                                
                                break;
                            }
                        case CommaPosition.BeforeItem:
                            {
                                // Comments after the comma are moved ahead of it here, so the line
                                // can start with the comma.
                                ReorderCommntsTokenAroundComma(comma, CommaPosition.BeforeItem);

                                // format comma
                                if (options.GeneralAddSpacesAfterCommas)
                                {
                                    comma.FollowingGarbage.Initialize(" ");
                                }

                                // set index for column with comma
                                SqlFormatterHelper.ShiftTokenOnNewLine(comma);

                                // With DoNotIndentComma the comma gets no indent at all and
                                // alignment is switched on for the terminal after it; a missing
                                // next terminal throws with site "4".
                                if (options.ListOptions[listType].DoNotIndentComma)
                                {
                                    ResetIndentForToken(comma);

                                    Token nextToken = comma.AsTerminal.NextTerminal;
                                    if (nextToken == null)
                                    {
                                        throw new InternalException(Resource.NOTFOUNDTOKEN, GetType().Name + "4");
                                    }

                                    EnableAlignForToken(nextToken);
                                }
                                else
                                {
                                    // The comma is pulled left so the item after it still lines up
                                    // with the first item; e.g. ", " is two characters, giving -2,
                                    // and a bare "," gives -1.
                                    int addForIncrement = options.GeneralAddSpacesAfterCommas ? -2 : -1;

                                    SetIndentRelativeToFirst(comma, firstToken, addForIncrement);
                                }

                                break;
                            }
                    }
                }
            }

            // build alignment for data types
            if (!options.SqlTypesFormatting || s_nonDataTypeAlignList.GetBit(token.Symbol.Index))
            {
                return;
            }

            // Keys are the element's TYPE or AS keyword, or else its first non-comment terminal;
            // values are the element's C_ID. The two maxima hold the longest key text and the
            // longest identifier text including garbage.
            Dictionary<Token, Token> alignMap = new Dictionary<Token, Token>();
            NonterminalToken columnElement = null;
            Token idToken = null;
            Token typeToken = null;
            int longestColumnElement = 0;
            int longestColumnToken = 0;

            // prepare data for align tokens
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                columnElement = (token.AsNonterminal.Tokens[i] as NonterminalToken);
                // The as-cast yields null for terminal children, so commas and other terminals are
                // skipped here.
                if (columnElement == null || columnElement.Symbol.Index == (int)SqlParsersEnums.Token.T_COMMA)
                {
                    continue;
                }

                idToken = columnElement.FindToken((int) SqlParsersEnums.Token.C_ID);
                typeToken = columnElement.FindToken((int)SqlParsersEnums.Token.K_TYPE, (int)SqlParsersEnums.Token.K_AS);

                // Elements without an identifier, or with no non-comment terminal, take no part in
                // alignment and do not affect the maxima.
                if (idToken == null || columnElement.LeftmostTerminalNonComment == null)
                {
                    continue;
                }

                if (typeToken != null)
                {
                    alignMap.Add(typeToken, idToken);

                    if (longestColumnElement < typeToken.Text.Length)
                    {
                        longestColumnElement = typeToken.Text.Length;
                    }

                    if (longestColumnToken < idToken.TextWithGarbage.Length)
                    {
                        longestColumnToken = idToken.TextWithGarbage.Length;
                    }
                }
                else
                {
                    alignMap.Add(columnElement.LeftmostTerminalNonComment, idToken);

                    if (longestColumnElement < columnElement.LeftmostTerminalNonComment.Text.Length)
                    {
                        longestColumnElement = columnElement.LeftmostTerminalNonComment.Text.Length;
                    }

                    if (longestColumnToken < idToken.TextWithGarbage.Length)
                    {
                        longestColumnToken = idToken.TextWithGarbage.Length;
                    }
                }
            }

            int addSpaceForAlignment = 0;
            Token equalsToken = null;
            int addSpacesForValue = 0;

            // add spaces for alignment
            foreach (KeyValuePair<Token, Token> token1 in alignMap)
            {
                // Padding is SqlTypesIndenSize + longest key - this key's length; e.g. indent 1,
                // longest 8, key 5 gives 4 spaces. Right alignment adds longest identifier - this
                // identifier, e.g. 10 - 7 = 3, for 7 in total.
                addSpaceForAlignment = options.SqlTypesIndenSize + longestColumnElement - token1.Key.Text.Length;
                if (options.SqlTypeAlign == SqlTypesAlign.Right)
                {
                    addSpaceForAlignment += longestColumnToken - token1.Value.TextWithGarbage.Length;
                }

                // The padding is written into the identifier's preceding garbage only for entries
                // keyed by a first terminal; TYPE and AS entries get only the equals-sign step.
                if (token1.Key.Symbol.Index != (int) SqlParsersEnums.Token.K_TYPE && token1.Key.Symbol.Index != (int) SqlParsersEnums.Token.K_AS)
                {
                    token1.Value.PrecedingGarbage.Initialize(new string(' ', addSpaceForAlignment));
                }

                // With left alignment, an equals sign under the key's parent is padded to longest
                // identifier - this identifier's bare text; e.g. 10 - 4 = 6 spaces, one fewer
                // without spaces around assignment, never below 0.
                if (options.SqlTypeAlign == SqlTypesAlign.Left && token1.Key.Parent != null)
                {
                    equalsToken = ((Token) token1.Key.Parent).AsNonterminal.FindToken((int) SqlParsersEnums.Token.T_EQ);

                    if (equalsToken != null)
                    {
                        addSpacesForValue = longestColumnToken - token1.Value.Text.Length;
                        if (!options.GeneralAddSpacesAroundAssignmentOperators)
                        {
                            addSpacesForValue = addSpacesForValue - 1;
                        }

                        addSpacesForValue = addSpacesForValue < 0 ? 0 : addSpacesForValue;
                        equalsToken.PrecedingGarbage.Initialize(new string(' ', addSpacesForValue));
                    }
                }
            }
        }

        /// <summary>
        /// Reordering after comma comments
        /// </summary>
        /// <param name="commaToken">Comma token</param>
        /// <param name="commaPosition">Comma position</param>
        private void ReorderCommntsTokenAroundComma(Token commaToken, CommaPosition commaPosition)
        {
            List<CommentToken> comments = new List<CommentToken>();
            // With BeforeItem the comments following the comma are collected, and with AfterItem
            // those preceding it; collection stops at the first non-comment terminal or at the
            // end.
            TerminalToken t = commaPosition == CommaPosition.BeforeItem ? commaToken.AsTerminal.NextTerminal : commaToken.AsTerminal.PreviousTerminal;

            while (t != null && t.IsComment)
            {
                comments.Add(t.AsComment);
                t = commaPosition == CommaPosition.BeforeItem ? t.NextTerminal : t.PreviousTerminal;
            }

            t = commaToken.AsTerminal;
            CommentToken newCommentToken = null;
            foreach (CommentToken comment in comments)
            {
                if (t != null)
                {
                    newCommentToken = comment.Clone() as CommentToken;
                    // Each comment is cloned and inserted beside the comma before the original is
                    // removed, so the comment text is kept while it moves to the other side.
                    t.Parent.InsertToken(t, newCommentToken, commaPosition == CommaPosition.BeforeItem ? true : false);
                    comment.Parent.RemoveToken(comment);
                }
            }

            // remove all garbage that already added in comments
            if (commaPosition == CommaPosition.BeforeItem)
            {
                // After before-item reordering the comma's following garbage is cleared; whatever
                // spacing comes after the comma has to be set again later.
                commaToken.FollowingGarbage.Clear();
            }
        }

        /// <summary>
        /// Set relative indent for first column from subsequent columns
        /// </summary>
        /// <param name="token">Token</param>
        /// <param name="firstColumn">First column in list</param>
        /// <param name="incrementedPosition">Incremented postion</param>
        private void SetIndentRelativeToFirst(Token token, Token firstColumn, int incrementedPosition)
        {
            // The relative indent applies before the token and the decrement after it, so each
            // item's indent is paired with its own decrement.
            SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(firstColumn, incrementedPosition, options, IndentApplyType.Before));
            SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
        }

        /// <summary>
        /// Reset indent tag for token
        /// </summary>
        /// <param name="token">Token</param>
        private static void ResetIndentForToken(Token token)
        {
            // Same pairing as SetIndentRelativeToFirst, but with DoNotIndentTag in place of a
            // relative indent.
            SqlFormatterHelper.SetIndentTag(token, new DoNotIndentTag(IndentApplyType.Before));
            SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
        }

        /// <summary>
        /// Enable align for token
        /// </summary>
        /// <param name="token">Token</param>
        private static void EnableAlignForToken(Token token)
        {
            SqlFormatterHelper.SetIndentTag(token, new EnableAlignTag());
        }

        private static Dictionary<int, int[]> CreateNonColumnsLists()
        {
            // Two entries are built: parents that skip a list starting at KEY_AS, and parents that
            // skip a list starting at SELECT_STATEMENT; both arrays are sorted before being
            // stored.
            Dictionary<int, int[]> nonColumnsLists = new Dictionary<int, int[]>();

            int[] nonColumnsListStartedAfterAs = new[]
            {
                (int)SqlParsersEnums.Token.C_STRING,
                (int)SqlParsersEnums.Token.E_STRING,
                (int)SqlParsersEnums.Token.K_CASE,
                (int)SqlParsersEnums.Token.K_EXISTS,
                (int)SqlParsersEnums.Token.K_NEW,
                (int)SqlParsersEnums.Token.K_NULL,
                (int)SqlParsersEnums.Token.K_NUMBER,
                (int)SqlParsersEnums.Token.T_NUMBER_SIGN,
                (int)SqlParsersEnums.Token.OUTPUT_CLAUSE
            };
            Array.Sort(nonColumnsListStartedAfterAs);
            nonColumnsLists.Add((int)SqlParsersEnums.Token.KEY_AS, nonColumnsListStartedAfterAs);

            int[] nonColumnsListStartedAfterSelect = new[]
            {
                (int)SqlParsersEnums.Token.COLUMN_ALIAS,
                (int)SqlParsersEnums.Token.OPERAND,
                (int)SqlParsersEnums.Token.QUERY_EXPRESSION,
                (int)SqlParsersEnums.Token.SUBQUERY,
                (int)SqlParsersEnums.Token.OUTPUT_CLAUSE
            };
            Array.Sort(nonColumnsListStartedAfterSelect);
            nonColumnsLists.Add((int)SqlParsersEnums.Token.SELECT_STATEMENT, nonColumnsListStartedAfterSelect);
            return nonColumnsLists;
        }
    }
}
