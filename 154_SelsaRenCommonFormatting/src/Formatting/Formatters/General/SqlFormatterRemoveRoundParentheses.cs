/*
 * Rewrites a parsed SQL token tree in place to drop redundant round parentheses. Format takes one
 * nonterminal token and runs a fixed series of shape checks in order, each comparing raw grammar
 * symbol indexes of the token, its non-comment children and its ancestors. Most checks return once
 * they rewrite; the middle check on a 2207 chain does not, so the checks after it read its result.
 * Each rewrite either picks a replacement node or builds a new child array. The rewrite then goes
 * through one of two private helpers, which move the parentheses' surrounding whitespace onto the
 * tokens that take their place before ParsedTreeHelper makes the swap.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.General
{
    /// <summary>
    /// Formatter stage whose whole behaviour lives in Format; it declares no fields of its own
    /// beyond what the base constructor takes.
    /// </summary>
    class SqlFormatterRemoveRoundParentheses : Formatter
    {
        public SqlFormatterRemoveRoundParentheses(FormattingOptions options, FormattingLogger logger)
            : base(options, logger)
        {
        }

        /// <summary>
        /// Comments are skipped wherever children are fetched with isTokenNotComment or counted
        /// with CountIgnoreComments, but raw Length and raw indexing include them. Every check
        /// after the two leading symbol cases requires token's first non-comment child to be symbol
        /// 16.
        /// </summary>
        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Reused as a cursor while walking down or up the tree; its meaning changes from block
            // to block, and each later block reloads it from token's second non-comment child.
            Token tokenTerminal;

            // Symbol 2264 is handled only by this block: whether or not its child pattern matches,
            // the method returns here, so none of the later checks run for it.
            if (token.Symbol.Index == 2264)
            {
                tokenTerminal = token.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);

                // The pattern needs 1281, 16 and 2741 in the first three non-comment positions;
                // for example children [1281, 16, 2741, 17] become [1281, 2741].
                if (tokenTerminal.Symbol.Index == 1281
                    && token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true).Symbol.Index == 16
                    && token.AsNonterminal.Tokens.GetTokenByIndex(2, isTokenNotComment: true).Symbol.Index == 2741)
                {
                    SimpleArray<Token> simpleArray = token.AsNonterminal.Tokens;
                    // Sized from the original children minus the two parenthesis tokens being
                    // dropped.
                    SimpleArray<Token> returnSimpleArray = new SimpleArray<Token>(simpleArray.Length - 2);
                    // Every child with symbol 16 or 17 is skipped, not only the first pair, while
                    // comments and all other children keep their order.
                    for (int u = 0; u < simpleArray.Length; u++)
                    {
                        // Remove opening and closing parens
                        if (simpleArray[u].Symbol.Index != 16
                            && simpleArray[u].Symbol.Index != 17)
                        {
                            returnSimpleArray.Add(simpleArray[u]);
                        }
                    }
                    // Whitespace is moved before the swap, while each token's Parent is still the
                    // node the tokens came from.
                    RemoveRoundParenthesesReplaceTokens(returnSimpleArray);
                    ParsedTreeHelper.ReplaceTokens(token.AsNonterminal, returnSimpleArray);
                }
                return;
            }

            // Symbol 2263 mirrors the 2264 case with a 1594, 16, 2262 prefix, and likewise returns
            // whether or not it matched.
            if (token.Symbol.Index == 2263)
            {
                if (token.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true).Symbol.Index == 1594
                    && token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true).Symbol.Index == 16
                    && token.AsNonterminal.Tokens.GetTokenByIndex(2, isTokenNotComment: true).Symbol.Index == 2262)
                {
                    SimpleArray<Token> simpleArray = token.AsNonterminal.Tokens;
                    SimpleArray<Token> returnSimpleArray = new SimpleArray<Token>(simpleArray.Length - 2);
                    for (int u = 0; u < simpleArray.Length; u++)
                    {
                        // Remove opening and closing parens
                        if (simpleArray[u].Symbol.Index != 16
                            && simpleArray[u].Symbol.Index != 17)
                        {
                            returnSimpleArray.Add(simpleArray[u]);
                        }
                    }
                    RemoveRoundParenthesesReplaceTokens(returnSimpleArray);
                    ParsedTreeHelper.ReplaceTokens(token.AsNonterminal, returnSimpleArray);
                }

                return;
            }

            // From here on token must open with symbol 16 as its first non-comment child; anything
            // else is left untouched.
            if (token.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true).Symbol.Index != 16)
            {
                return;
            }
            // The second non-comment child decides which of the remaining checks can apply; each
            // check below tests it for null before use.
            tokenTerminal = token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true);
            if (tokenTerminal != null && tokenTerminal.Symbol.Index == 1655)
            {
                // Descends one level at a time while each node has a single non-comment child,
                // keeping the node above in parentTerminal so a whole sub-chain can be hoisted in
                // place of token.
                Token parentTerminal = tokenTerminal;
                tokenTerminal = parentTerminal.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                // Only a 1655 node whose sole non-comment child is 1746 goes down this branch; any
                // other 1655 node is tested against token's ancestors in the else branch below.
                if (parentTerminal.AsNonterminal.Tokens.CountIgnoreComments() == 1
                    && tokenTerminal.Symbol.Index == 1746)
                {
                    parentTerminal = tokenTerminal;
                    tokenTerminal = parentTerminal.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                    // The 1746 node's child count picks the variant: exactly one child continues
                    // the descent, more than two hoists the 1746 node itself, and exactly two
                    // matches neither.
                    int childCount = parentTerminal.AsNonterminal.Tokens.CountIgnoreComments();
                    if (tokenTerminal != null
                        && tokenTerminal.Symbol.Index == 2396)
                    {
                        if (childCount == 1)
                        {
                            parentTerminal = tokenTerminal;
                            tokenTerminal = parentTerminal.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                            childCount = parentTerminal.AsNonterminal.Tokens.CountIgnoreComments();
                            // A chain 1655, 1746, 2396, 2457 with one non-comment child at each
                            // level lets the 2457 node stand for the whole parenthesised group.
                            if (childCount == 1
                                && tokenTerminal.Symbol.Index == 2457)
                            {
                                // Becomes true when a comment sits among token's raw children. In
                                // that case token is kept and only its outer terminals are
                                // stripped, so those comments stay in the tree.
                                bool removeTrimComments = false;
                                // Index 0 and the last raw index are skipped, so only comments
                                // between token's first and last raw child count.
                                for(int u = 1; u < token.AsNonterminal.Tokens.Length - 1; u++)
                                {
                                    if(token.AsNonterminal.Tokens[u].IsComment)
                                    {
                                        removeTrimComments = true;
                                    }
                                }

                                if (removeTrimComments == true)
                                {
                                    // tokenTerminal now points at token itself, so the replacement
                                    // call after this block swaps token for itself and the visible
                                    // change is the removal of its leftmost and rightmost
                                    // terminals.
                                    tokenTerminal = token.AsNonterminal;
                                    tokenTerminal.AsNonterminal.RemoveToken(
                                        (Token)tokenTerminal.AsNonterminal.LeftmostTerminal, false);
                                    tokenTerminal.AsNonterminal.RemoveToken(
                                        (Token)tokenTerminal.AsNonterminal.RightmostTerminal, false);
                                }

                                // Without inner comments, the 2457 node takes token's place in its
                                // parent, and the helper carries token's leading whitespace over
                                // to it.
                                RemoveRoundParenthesesReplaceToken(token.AsNonterminal, tokenTerminal);
                                return;
                            }
                            // A 2396 node with two non-comment children that starts with 1061 is
                            // hoisted whole in place of token instead of descending further.
                            if (childCount == 2
                                && tokenTerminal.Symbol.Index == 1061)
                            {
                                RemoveRoundParenthesesReplaceToken(token.AsNonterminal, parentTerminal);
                                return;
                            }
                        }
                        else if (childCount > 2)
                        {
                            // Looks back from both token and its parent. The 1746 node replaces
                            // token only when neither is preceded by a 1061 token, and a missing
                            // predecessor counts as not 1061.
                            Token parentPreviousNonCommentToken = ((Token)token.Parent).PreviousNonComment();
                            Token tokenPreviousNonCommentToken = token.PreviousNonComment();

                            if ((tokenPreviousNonCommentToken == null ||
                                 tokenPreviousNonCommentToken.Symbol.Index != 1061) &&
                                (parentPreviousNonCommentToken == null ||
                                 parentPreviousNonCommentToken.Symbol.Index != 1061))
                            {
                                RemoveRoundParenthesesReplaceToken(token.AsNonterminal, parentTerminal);
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Here the 1655 node is the candidate and the test moves upward: token's
                    // parent must be a 2396 node with a single non-comment child.
                    tokenTerminal = parentTerminal;
                    parentTerminal = token.Parent;
                    if (parentTerminal != null
                        && parentTerminal.AsNonterminal.Tokens.CountIgnoreComments() == 1
                        && parentTerminal.Symbol.Index == 2396)
                    {
                        // Normally the node one level above the 2396 node is checked. When the
                        // node two levels above is 1746, that node is checked instead, skipping
                        // the level between.
                        if (parentTerminal.Parent != null
                            && ((Token)parentTerminal.Parent).Parent != null
                            && ((Token)((Token)parentTerminal.Parent).Parent).Symbol.Index == 1746)
                        {
                            parentTerminal = ((Token)parentTerminal.Parent).Parent;
                        }
                        else parentTerminal = parentTerminal.Parent;
                        // The 1655 node replaces token only when the chosen ancestor is a
                        // single-child 1746 node; otherwise execution falls through to the checks
                        // below.
                        if (parentTerminal != null
                            && parentTerminal.AsNonterminal.Tokens.CountIgnoreComments() == 1
                            && parentTerminal.Symbol.Index == 1746)
                        {
                            RemoveRoundParenthesesReplaceToken(token.AsNonterminal, tokenTerminal);
                            return;
                        }
                    }
                }
            }

            // Looks for a 1650, 1636, 2382, 2207 chain with one non-comment child at each of the
            // first three levels, where the 2207 node itself again starts with symbol 16 followed
            // by 1650.
            tokenTerminal = token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true);
            if (tokenTerminal != null && tokenTerminal.Symbol.Index == 1650)
            {
                Token constraint = tokenTerminal;
                tokenTerminal = tokenTerminal.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                if (constraint.AsNonterminal.Tokens.CountIgnoreComments() == 1
                    && tokenTerminal.Symbol.Index == 1636)
                {
                    constraint = tokenTerminal;
                    tokenTerminal = tokenTerminal.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                    if (constraint.AsNonterminal.Tokens.CountIgnoreComments() == 1
                        && tokenTerminal.Symbol.Index == 2382)
                    {
                        constraint = tokenTerminal;
                        tokenTerminal = tokenTerminal.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                        if (constraint.AsNonterminal.Tokens.CountIgnoreComments() == 1
                            && tokenTerminal.Symbol.Index == 2207)
                        {
                            constraint = tokenTerminal;
                            if (constraint.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true).Symbol.Index == 16
                                && constraint.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true).Symbol.Index == 1650)
                            {
                                // Sized from the inner 2207 node rather than from token, since it
                                // is the inner node's children that get copied.
                                SimpleArray<Token> simpleArray = constraint.AsNonterminal.Tokens;
                                SimpleArray<Token> returnSimpleArray = new SimpleArray<Token>(constraint.AsNonterminal.Tokens.Length - 2);
                                // The tokens on either side of token decide whether the inner
                                // node's own first and last children are kept.
                                Token previousNonterminalToken = token.PreviousNonComment();
                                Token nextNonterminalToken = token.NextNonComment();
                                // When token sits between two tokens whose symbols are each 6 or
                                // 33, every 16 and 17 child of the inner node is dropped;
                                // otherwise its first and last raw children are re-added around
                                // the filtered middle.
                                if (previousNonterminalToken != null
                                    && (previousNonterminalToken.Symbol.Index == 6
                                        || previousNonterminalToken.Symbol.Index == 33)
                                    && nextNonterminalToken != null
                                    && (nextNonterminalToken.Symbol.Index == 6
                                        || nextNonterminalToken.Symbol.Index == 33))
                                {
                                    // Example: inner children [16, 1650, 17] with a 6 or 33 token
                                    // on both sides of token become just [1650].
                                    for(int u = 0; u < simpleArray.Length; u++)
                                    {
                                        // Remove opening and closing parens, if exist
                                        if (simpleArray[u].Symbol.Index != 16
                                            && simpleArray[u].Symbol.Index != 17)
                                        {
                                            returnSimpleArray.Add(simpleArray[u]);
                                        }
                                    }
                                }
                                else
                                {
                                    // Example: inner children [16, 1650, 17] give [16, 1650, 17]
                                    // here. The outer pair of parentheses that token wraps goes
                                    // away while the inner pair stays.
                                    returnSimpleArray.Add(simpleArray[0]);
                                    // Add all inside parens
                                    for (int u = 0; u < simpleArray.Length; u++)
                                    {
                                        // Remove opening and closing parens, if exist
                                        if (simpleArray[u].Symbol.Index != 16
                                            && simpleArray[u].Symbol.Index != 17)
                                        {
                                            returnSimpleArray.Add(simpleArray[u]);
                                        }
                                    }
                                    // This is the raw last child, which may be a comment rather
                                    // than symbol 17.
                                    returnSimpleArray.Add(simpleArray[simpleArray.Length - 1]);
                                }
                                RemoveRoundParenthesesReplaceTokens(returnSimpleArray);
                                // The inner node's children become token's own children. No return
                                // follows, so the checks below read token's rewritten child list.
                                ParsedTreeHelper.ReplaceTokens(token.AsNonterminal, returnSimpleArray);
                            }
                        }
                    }
                }
            }

            // Hoists the inner expression out of a 2207 token when token is the sole content of a
            // single-child 2382/2383, then 1636/1637, then 1650/1651 ancestor chain.
            tokenTerminal = token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true);
            if (tokenTerminal != null)
            {
                if (tokenTerminal.Symbol.Index == 1650
                    || tokenTerminal.Symbol.Index == 1651)
                {
                    Token innerExpression = tokenTerminal;
                    // When the inner expression's leftmost non-comment terminal is symbol 6, 33 or
                    // 32, Format returns at once, which also skips every check after this one.
                    int tokenIndex = ((Token)innerExpression.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index;
                    if (tokenIndex == 6) return;
                    if (tokenIndex == 33) return;
                    if (tokenIndex == 32) return;

                    // Only a 2207 token is considered here; tokens of other symbols go on to the
                    // next check.
                    if (token.Symbol.Index == 2207)
                    {
                        Token parent = token.Parent;
                        if (parent != null &&
                            parent.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                        {
                            if (parent.Symbol.Index == 2382 ||
                                parent.Symbol.Index == 2383)
                            {
                                parent = parent.Parent;
                                if (parent != null &&
                                    parent.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                                {
                                    if (parent.Symbol.Index == 1636 ||
                                        parent.Symbol.Index == 1637)
                                    {
                                        parent = parent.Parent;
                                        if (parent != null &&
                                            parent.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                                        {
                                            if (parent.Symbol.Index == 1650 ||
                                                parent.Symbol.Index == 1651)
                                            {
                                                // expressionList is the outermost wrapper of the
                                                // chain. Swapping it for the inner expression
                                                // removes token and every wrapper above it in one
                                                // step.
                                                Token expressionList = parent;
                                                parent = parent.Parent;
                                                // The wrapper's parent must not carry any of the
                                                // eight chain symbols, so the swap is made only at
                                                // the top of a run of wrappers, not partway up.
                                                if (parent != null &&
                                                    parent.Symbol.Index != 1650
                                                    && parent.Symbol.Index != 1651
                                                    && parent.Symbol.Index != 1636
                                                    && parent.Symbol.Index != 1637
                                                    && parent.Symbol.Index != 2382
                                                    && parent.Symbol.Index != 2383
                                                    && parent.Symbol.Index != 2207
                                                    && parent.Symbol.Index != 2208)
                                                {
                                                    SimpleArray<Token> simpleArray = parent.AsNonterminal.Tokens;
                                                    SimpleArray<Token> simpleArrayNew = new SimpleArray<Token>(simpleArray.Length);
                                                    for (int u = 0; u < simpleArray.Length; u++)
                                                    {
                                                        Token tokenSimpleArray = simpleArray[u];
                                                        // Remove parens
                                                        if (tokenSimpleArray == expressionList)
                                                        {
                                                            // Only the wrapper's slot changes; its siblings are
                                                            // copied in their original order.
                                                            simpleArrayNew.Add(innerExpression);
                                                        }
                                                        else
                                                        {
                                                            simpleArrayNew.Add(tokenSimpleArray);
                                                        }
                                                    }
                                                    RemoveRoundParenthesesReplaceTokens(simpleArrayNew);
                                                    ParsedTreeHelper.ReplaceTokens(parent.AsNonterminal, simpleArrayNew);
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Handles a parenthesised list whose single 1636/1637 child has more than two
            // non-comment children, where token is the sole child of a 2382/2383 node inside a
            // larger 1636/1637 node.
            tokenTerminal = token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true);
            if (tokenTerminal != null)
            {
                if (tokenTerminal.Symbol.Index == 1650
                    || tokenTerminal.Symbol.Index == 1651)
                {
                    Token expression = tokenTerminal;
                    int tokenIndex = ((Token)expression.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index;
                    if (tokenIndex == 6) return;
                    if (tokenIndex == 33) return;
                    if (tokenIndex == 32) return;

                    tokenTerminal = expression.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                    if (expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                    {
                        if (tokenTerminal.Symbol.Index == 1636
                            || tokenTerminal.Symbol.Index == 1637)
                        {
                            expression = tokenTerminal;
                            // More than two non-comment children make the inner 1636/1637 node a
                            // compound, whose children are merged into the outer node rather than
                            // nested inside it.
                            if (expression.AsNonterminal.Tokens.CountIgnoreComments() > 2)
                            {
                                Token tokenDefinition = expression;
                                // The search switches here from token's children to its ancestors.
                                expression = token.Parent;
                                if (expression != null
                                    && expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                                {
                                    if (expression.Symbol.Index == 2382
                                        || expression.Symbol.Index == 2383)
                                    {
                                        Token tokenCallingDefinition = expression;
                                        expression = expression.Parent;
                                        if (expression != null
                                            && expression.AsNonterminal.Tokens.CountIgnoreComments() > 2)
                                        {
                                            if (expression.Symbol.Index == 1636
                                                || expression.Symbol.Index == 1637)
                                            {
                                                SimpleArray<Token> simpleArray = expression.AsNonterminal.Tokens;
                                                // Returns without change when the 2382/2383 wrapper
                                                // is not the outer node's first non-comment child
                                                // and the node before it opens with symbol 6. A
                                                // wrapper in first position is spliced regardless of
                                                // what precedes it.
                                                if (!tokenCallingDefinition.Equals(simpleArray.GetTokenByIndex(0, isTokenNotComment: true))
                                                    && tokenCallingDefinition.PreviousNonComment() != null
                                                    && tokenCallingDefinition.PreviousNonComment().AsNonterminal.Tokens.GetTokenByIndex(0, true).Symbol.Index == 6)
                                                    return;
                                                SimpleArray<Token> simpleArrayNew = new SimpleArray<Token>(simpleArray.Length);
                                                for (int u = 0; u < simpleArray.Length; u++)
                                                {
                                                    Token tokenSimpleArray = simpleArray[u];
                                                    // Remove parens
                                                    if (tokenSimpleArray == tokenCallingDefinition)
                                                    {
                                                        // Splices all raw children of the inner node,
                                                        // comments included, in the wrapper's place; for
                                                        // example outer [A, op, W] with inner [x, op2, y]
                                                        // becomes [A, op, x, op2, y].
                                                        for (int i = 0; i < tokenDefinition.AsNonterminal.Tokens.Length; i++)
                                                        {
                                                            simpleArrayNew.Add(tokenDefinition.AsNonterminal.Tokens[i]);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        simpleArrayNew.Add(tokenSimpleArray);
                                                    }
                                                }
                                                RemoveRoundParenthesesReplaceTokens(simpleArrayNew);
                                                ParsedTreeHelper.ReplaceTokens(expression.AsNonterminal, simpleArrayNew);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Variant of the check above, one level deeper: the 1636/1637 node must hold exactly
            // one raw child, a 2382/2383 node with more than two raw children. These raw Length
            // tests count comments too, unlike the CountIgnoreComments tests around them.
            tokenTerminal = token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true);
            if (tokenTerminal != null)
            {
                if (tokenTerminal.Symbol.Index == 1650
                    || tokenTerminal.Symbol.Index == 1651)
                {
                    Token expression = tokenTerminal;
                    int tokenIndex = ((Token)expression.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index;
                    if (tokenIndex == 6) return;
                    if (tokenIndex == 33) return;
                    if (tokenIndex == 32) return;

                    tokenTerminal = expression.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                    if (expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                    {
                        if (tokenTerminal.Symbol.Index == 1636 
                            || tokenTerminal.Symbol.Index == 1637)
                        {
                            expression = tokenTerminal;
                            tokenTerminal = expression.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                            if (expression.AsNonterminal.Tokens.Length == 1)
                            {
                                if (tokenTerminal.Symbol.Index == 2382
                                    || tokenTerminal.Symbol.Index == 2383)
                                {
                                    expression = tokenTerminal;
                                    if (expression.AsNonterminal.Tokens.Length > 2)
                                    {
                                        Token tokenDefinition = expression;
                                        // expression climbs from token's parent and may end one or
                                        // two levels up, which decides what the fallback after
                                        // this block looks at.
                                        expression = token.Parent;
                                        if (expression != null && expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                                        {
                                            if (expression.Symbol.Index == 2382
                                                || expression.Symbol.Index == 2383)
                                            {
                                                Token tokenCallingDefinition = expression;
                                                expression = expression.Parent;
                                                if (expression != null && expression.AsNonterminal.Tokens.CountIgnoreComments() > 2)
                                                {
                                                    if (expression.Symbol.Index == 1636
                                                        || expression.Symbol.Index == 1637)
                                                    {
                                                        SimpleArray<Token> simpleArray = expression.AsNonterminal.Tokens;
                                                        SimpleArray<Token> simpleArrayNew = new SimpleArray<Token>(simpleArray.Length);
                                                        for (int u = 0; u < simpleArray.Length; u++)
                                                        {
                                                            Token tokenSimpleArray = simpleArray[u];
                                                            // Remove parens
                                                            if (tokenSimpleArray == tokenCallingDefinition)
                                                            {
                                                                // Unlike the splice in the previous check, the inner
                                                                // 2382/2383 node is inserted whole in the wrapper's
                                                                // slot.
                                                                simpleArrayNew.Add(tokenDefinition);
                                                            }
                                                            else
                                                            {
                                                                simpleArrayNew.Add(tokenSimpleArray);
                                                            }
                                                        }
                                                        RemoveRoundParenthesesReplaceTokens(simpleArrayNew);
                                                        ParsedTreeHelper.ReplaceTokens(expression.AsNonterminal, simpleArrayNew);
                                                        return;
                                                    }
                                                }
                                            }
                                        }

                                        // Reached when the first upward match fails. expression is
                                        // token's parent if that parent was not a single-child
                                        // 2382/2383 node, otherwise the grandparent, and it must
                                        // itself be a 2382/2383 node with more than two children.
                                        if (expression != null && expression.AsNonterminal.Tokens.CountIgnoreComments() > 2)
                                        {
                                            if (expression.Symbol.Index == 2382
                                                || expression.Symbol.Index == 2383)
                                            {
                                                SimpleArray<Token> simpleArray = expression.AsNonterminal.Tokens;
                                                Token tokenSimpleArrayDefinition = simpleArray.GetTokenByIndex(0, isTokenNotComment: true);
                                                // Same guard as in the previous check, applied to
                                                // token directly: a token that is not first and
                                                // follows a node opening with symbol 6 is left
                                                // alone.
                                                if (!token.Equals(tokenSimpleArrayDefinition)
                                                    && token.PreviousNonComment() != null
                                                    && token.PreviousNonComment().AsNonterminal.Tokens.GetTokenByIndex(0, true).Symbol.Index == 6)
                                                    return;
                                                SimpleArray<Token> simpleArrayNew = new SimpleArray<Token>(simpleArray.Length);
                                                for (int u = 0; u < simpleArray.Length; u++)
                                                {
                                                    // Only the child equal to token is expanded, and
                                                    // only when its Previous token exists with Text
                                                    // other than "/". Otherwise token is copied
                                                    // unchanged, parentheses and all.
                                                    Token tokenSimpleArray = simpleArray[u];
                                                    // Remove parens
                                                    if (tokenSimpleArray.Equals(token) && tokenSimpleArray.Previous != null && tokenSimpleArray.Previous.Text != "/")
                                                    {
                                                        for (int i = 0; i < tokenDefinition.AsNonterminal.Tokens.Length; i++)
                                                        {
                                                            simpleArrayNew.Add(tokenDefinition.AsNonterminal.Tokens[i]);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        simpleArrayNew.Add(tokenSimpleArray);
                                                    }
                                                }
                                                RemoveRoundParenthesesReplaceTokens(simpleArrayNew);
                                                ParsedTreeHelper.ReplaceTokens(expression.AsNonterminal, simpleArrayNew);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Requires the list's 1636/1637, 2382/2383 and 2207/2208 chain to have one non-comment
            // child at each level; the 2382/2383 node in that chain is the one lifted out.
            tokenTerminal = token.AsNonterminal.Tokens.GetTokenByIndex(1, isTokenNotComment: true);
            if (tokenTerminal != null)
            {
                if (tokenTerminal.Symbol.Index == 1650
                    || tokenTerminal.Symbol.Index == 1651)
                {
                    Token expression = tokenTerminal;
                    int tokenIndex = ((Token)expression.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index;
                    if (tokenIndex == 6) return;
                    if (tokenIndex == 33) return;
                    if (tokenIndex == 32) return;

                    tokenTerminal = expression.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                    if (expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                    {
                        if (tokenTerminal.Symbol.Index == 1636
                            || tokenTerminal.Symbol.Index == 1637)
                        {
                            expression = tokenTerminal;
                            tokenTerminal = expression.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                            if (expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                            {
                                if (tokenTerminal.Symbol.Index == 2382
                                    || tokenTerminal.Symbol.Index == 2383)
                                {
                                    expression = tokenTerminal;
                                    tokenTerminal = expression.AsNonterminal.Tokens.GetTokenByIndex(0, isTokenNotComment: true);
                                    if (expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                                    {
                                        if (tokenTerminal.Symbol.Index == 2207
                                            || tokenTerminal.Symbol.Index == 2208)
                                        {
                                            Token tokenDefinition = expression;
                                            expression = token.Parent;
                                            // When token's parent is a 2382/2383 node with more
                                            // than two children, token's own slot takes the inner
                                            // node; for example parent [a, op, token] becomes [a,
                                            // op, inner].
                                            if (expression != null && expression.AsNonterminal.Tokens.CountIgnoreComments() > 2)
                                            {
                                                if (expression.Symbol.Index == 2382
                                                    || expression.Symbol.Index == 2383)
                                                {
                                                    Token expressionChild = token;
                                                    SimpleArray<Token> simpleArray = expression.AsNonterminal.Tokens;
                                                    SimpleArray<Token> simpleArrayNew = new SimpleArray<Token>(simpleArray.Length);
                                                    for (int u = 0; u < simpleArray.Length; u++)
                                                    {
                                                        Token tokenSimpleArray = simpleArray[u];
                                                        // Remove parens
                                                        if (tokenSimpleArray.Equals(expressionChild))
                                                        {
                                                            simpleArrayNew.Add(tokenDefinition);
                                                        }
                                                        else
                                                        {
                                                            simpleArrayNew.Add(tokenSimpleArray);
                                                        }
                                                    }
                                                    RemoveRoundParenthesesReplaceTokens(simpleArrayNew);
                                                    ParsedTreeHelper.ReplaceTokens(expression.AsNonterminal, simpleArrayNew);
                                                    return;
                                                }
                                            }
                                            // Otherwise, the parent may be a single-child
                                            // 2382/2383 wrapper inside a 1636/1637 node with more
                                            // than two children. In that case the wrapper's slot
                                            // in that grandparent takes the inner node instead.
                                            if (expression != null && expression.AsNonterminal.Tokens.CountIgnoreComments() == 1)
                                            {
                                                if (expression.Symbol.Index == 2382
                                                    || expression.Symbol.Index == 2383)
                                                {
                                                    Token tokenCallingDefinition = expression;
                                                    expression = expression.Parent;
                                                    if (expression != null && expression.AsNonterminal.Tokens.CountIgnoreComments() > 2)
                                                    {
                                                        if (expression.Symbol.Index == 1636
                                                            || expression.Symbol.Index == 1637)
                                                        {
                                                            SimpleArray<Token> simpleArray = expression.AsNonterminal.Tokens;
                                                            SimpleArray<Token> simpleArrayNew = new SimpleArray<Token>(simpleArray.Length);
                                                            for (int u = 0; u < simpleArray.Length; u++)
                                                            {
                                                                Token tokenSimpleArray = simpleArray[u];
                                                                // Remove parens
                                                                if (tokenSimpleArray == tokenCallingDefinition)
                                                                {
                                                                    simpleArrayNew.Add(tokenDefinition);
                                                                }
                                                                else
                                                                {
                                                                    simpleArrayNew.Add(tokenSimpleArray);
                                                                }
                                                            }
                                                            RemoveRoundParenthesesReplaceTokens(simpleArrayNew);
                                                            ParsedTreeHelper.ReplaceTokens(expression.AsNonterminal, simpleArrayNew);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        public override void RunFormat(Token token, FormattingContext formattingContext)
        {
            Format(token, formattingContext);
        }

        /// <summary>
        /// Method for replacing old token (with parentheses) to new one (without parentheses)
        /// With inserting needed whitespaces
        /// </summary>
        /// <param name="oldToken">Old token (with parentheses)</param>
        /// <param name="newToken">New token (without parentheses)</param>
        private void RemoveRoundParenthesesReplaceToken(Token oldToken, Token newToken)
        {
            // Add whitespaces before if there is not present
            char symbolWithParentheses = oldToken.Text.ToCharArray()[0];
            // Both tokens need non-empty Text, since the first character of each is read directly.
            char symbolWithoutParentheses = newToken.Text.ToCharArray()[0];
            if (symbolWithParentheses != symbolWithoutParentheses)
            {
                // Whitespace is set only when the replaced text opened with '(' and the new one
                // does not. For example "x(a)" replaced by a node reading "a" gets a single space,
                // giving "x a" instead of "xa", while an existing gap before "(a)" is copied as
                // is.
                if (symbolWithParentheses == '(')
                {
                    if (oldToken.PrecedingGarbage.Empty)
                    {
                        newToken.PrecedingGarbage.Initialize(" ");
                    }
                    else
                    {
                        newToken.PrecedingGarbage.Initialize(oldToken.PrecedingGarbage);
                    }
                }
            }

            ParsedTreeHelper.ReplaceToken(oldToken, newToken);
        }

        /// <summary>
        /// Method for replacing whole simple array with inserting needed whitespaces
        /// </summary>
        /// <param name="tokens">Changed tokens</param>
        private void RemoveRoundParenthesesReplaceTokens(SimpleArray<Token> tokens)
        {
            // Each token is checked on its own against its current parent, which is why every
            // caller runs this before handing the array to ParsedTreeHelper.ReplaceTokens.
            Token token = null;
            // Going throw every token and check if there is need for inserting whitespace
            for (int u = 0; u < tokens.Length; u++)
            {
                // When the parent's leftmost terminal is symbol 16, each such token receives the
                // parent's leading whitespace; with three tokens from the same parent, all three
                // get it.
                token = tokens[u];
                // Insert whitespace after opening Paren
                if (token.Parent?.LeftmostTerminal != null
                    && ((Token) token.Parent.LeftmostTerminal).Symbol.Index == 16)
                {
                    // A parent with no leading whitespace yields one space, so the lifted content
                    // does not fuse with the token before it.
                    if (((Token)token.Parent).PrecedingGarbageText == "")
                    {
                        token.PrecedingGarbage.Initialize(" ");
                    }
                    else
                    {
                        token.PrecedingGarbage.Initialize(((Token)token.Parent).PrecedingGarbage);
                    }
                }
                // Insert whitespace before closing Paren
                if (token.Parent?.RightmostTerminal != null
                    && ((Token) token.Parent.RightmostTerminal).Symbol.Index == 17)
                {
                    // Mirrors the leading case for trailing whitespace when the parent's rightmost
                    // terminal is symbol 17; one token can receive both.
                    if (((Token)token.Parent).FollowingGarbageText == "")
                    {
                        token.FollowingGarbage.Initialize(" ");
                    }
                    else
                    {
                        token.FollowingGarbage.Initialize(((Token)token.Parent).FollowingGarbage);
                    }
                }
            }
        }
    }
}
