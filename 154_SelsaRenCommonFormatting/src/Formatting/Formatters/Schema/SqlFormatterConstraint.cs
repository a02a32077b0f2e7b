/*
 * Formats constraint nonterminals of a parsed SQL tree by deciding whether a constraint's first
 * terminal moves onto a new line and how the constraint is indented. Format dispatches on the
 * token's symbol index to one of four Process methods. Each fills in, by reference, a root token,
 * an optional token to shift, an indent token and a prefix flag. Any value left unset falls back
 * to the token itself or to its leftmost non-comment terminal. CanBeShifted then weighs the
 * shifting token's symbol against the prefix flag and the root's body shape. ProcessIndents aligns
 * the indent token with a terminal taken from the preceding sibling.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.GrammarParser.Tokens;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Schema
{
    /// <summary>
    /// CONSTRAINT statement formatter
    /// </summary>
    internal class SqlFormatterConstraint : Formatter
    {
        #region Constructor

        public SqlFormatterConstraint(FormattingOptions options, FormattingLogger logger) :
            base(options, logger)
        {
        }

        #endregion //Constructor

        #region Public methods

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Terminal tokens have no children to search, so they are skipped; every AsNonterminal
            // call below relies on this check.
            if (!token.IsNonterminal)
            {
                return;
            }

            Token rootToken = null;
            Token shiftingToken = null;
            Token indentToken = null;
            bool hasPrefix = false;

            // Any symbol index not listed leaves the token untouched. Each branch sets only the
            // values it knows about; the rest keep the defaults declared above.
            switch (token.Symbol.Index)
            {
                case 1896:
                    ProcessComputedColumnDefinition(token, ref shiftingToken, ref rootToken,
                        ref indentToken, ref hasPrefix);
                    break;
                case 2652:
                    ProcessTableConstraint(token, ref rootToken, ref indentToken, ref hasPrefix);
                    break;
                case 1856:
                    ProcessColumnConstraint(token, ref rootToken, ref indentToken, ref hasPrefix);
                    break;
                case 2646:
                    ProcessTableColumnDefinition(token, ref rootToken, ref indentToken, ref hasPrefix);
                    break;
                default:
                    return;
            }

            // Only the computed column branch can supply its own shifting token. Every other
            // branch shifts the first non-comment terminal of the formatted token.
            if (shiftingToken == null)
            {
                shiftingToken = token.AsNonterminal.LeftmostTerminalNonComment;
            }
            // The column constraint and table constraint branches always set a root, so they reach
            // the else branch. The table column definition branch leaves the root null when its
            // nested child is missing, and then the token itself becomes the root.
            if (rootToken == null)
            {
                rootToken = token;
            }
            else
            {
                // Sets a single trailing space after the 1853 token nested in the root's 2658
                // child. A null at either lookup skips this step.
                Token referencesToken = rootToken.AsNonterminal.FindTokenNonRecursive(
                    2658)?.AsNonterminal.FindTokenNonRecursive(
                        1853);
                if (referencesToken != null)
                {
                    referencesToken.FollowingGarbage.Initialize(" ");
                }
            }

            //Possible line wrap only for column constraint and table constraint if
            //it has prefix
            if ((shiftingToken != null) && CanBeShifted(shiftingToken, rootToken, hasPrefix))
            {
                SqlFormatterHelper.ShiftTokenOnNewLine(shiftingToken);
            }

            //Indents
            if (indentToken != null)
            {
                // For a computed column, indentToken is the 1894 child and may be null, in which
                // case no indent tags are set.
                ProcessIndents(indentToken.AsNonterminal);
            }
        }

        /// <summary>
        /// Decides wether the given token can be shifted on new line
        /// </summary>
        /// <param name="token">Token that needs to be checked</param>
        /// <param name="root">Root token of the constraint</param>
        /// <param name="hasPrefix">Whether constraint has prefix</param>
        /// <returns>True if token can be shifted, false otherwise</returns>
        private static bool CanBeShifted(Token token, Token root, bool hasPrefix)
        {
            // Symbols 1165 and 1535 shift when there is no prefix, or when the root has a
            // column-list body. Symbol 330 shifts with a prefix, or when HasBodiedToken holds.
            // Symbols 830, 1061 and 1069 never shift, and any other symbol shifts only with a
            // prefix. Example: symbol 1165 with hasPrefix true and a 1856 root whose 1858 child
            // holds a 1876 child gives true.
            switch (token.Symbol.Index)
            {
                case 1165:
                case 1535:
                    return !hasPrefix || HasPrimaryOrUniqueBody(root);
                case 330:
                    return hasPrefix || HasBodiedToken(root);
                case 830:
                case 1061:
                case 1069:
                    return false;
                default:
                    return hasPrefix;
            }
        }

        private static Token CountColumnConstraintIndent(NonterminalToken token)
        {
            // Returns a token only when the constraint starts with 1165 or 1535. In that case it
            // is the first terminal of the 1858 child, and it is null when that child is absent; a
            // null result makes the caller fall back.
            Token leftmostTerminal = token.LeftmostTerminalNonComment;
            if ((leftmostTerminal.Symbol.Index == 1165) ||
                (leftmostTerminal.Symbol.Index == 1535))
            {
                return token.FindTokenNonRecursive(1858)?.AsNonterminal.LeftmostTerminalNonComment;
            }
            return null;
        }

        /// <summary>
        /// Counts the indent for constraints
        /// </summary>
        /// <param name="token">Constraint token</param>
        /// <returns>Token whose indent will be taken into account</returns>
        private static Token CountConstraintIndent(Token token)
        {
            // A constraint with no preceding non-comment token, or a null token, gets no indent
            // root and therefore no indent tags.
            Token previousToken = token?.PreviousNonComment();
            if (previousToken == null)
            {
                return null;
            }
            Token indentToken = null;

            // Symbols 1894 and 2652 share the table constraint rule, and 1856 uses the column
            // constraint rule. Any other symbol goes straight to the fallback.
            switch (token.Symbol.Index)
            {
                case 1894:
                    indentToken = CountTableConstraintIndent(previousToken.AsNonterminal);
                    break;
                case 1856:
                    indentToken = CountColumnConstraintIndent(previousToken.AsNonterminal);
                    break;
                case 2652:
                    indentToken = CountTableConstraintIndent(previousToken.AsNonterminal);
                    break;
            }
            // Fallback: the first non-comment terminal of the preceding sibling, which is treated
            // as a nonterminal.
            return indentToken ?? previousToken.AsNonterminal.LeftmostTerminalNonComment;
        }

        private static Token CountTableConstraintIndent(NonterminalToken token)
        {
            Token indentToken = null;
            // For a 2644 sibling the indent comes from the last of its direct 1856 children. For a
            // 1895 sibling the indent comes from its prefix. Any other sibling yields null.
            if (token.Symbol.Index == 2644)
            {
                List<Token> columnConstraints = token.FindTokensNonRecursive(1856);
                if (columnConstraints.Count > 0)
                {
                    indentToken = CountColumnConstraintIndent(columnConstraints[columnConstraints.Count - 1].AsNonterminal);
                }
            }
            else if (token.Symbol.Index == 1895)
            {
                Token prefix = FindConstraintPrefix(token);
                if (prefix != null)
                {
                    indentToken = prefix.AsTerminal;
                }
            }

            return indentToken;
        }

        private static Token FindConstraintPrefix(NonterminalToken token)
        {
            // A direct 1149 child wins. Otherwise the last 1854 found by FindTokens supplies its
            // first non-comment terminal, and with no 1854 there is no prefix.
            Token prefix = token.FindTokenNonRecursive(1149);
            if (prefix != null)
            {
                return prefix;
            }

            List<Token> nameDefinitions = token.FindTokens(1854);
            if (nameDefinitions.Count == 0)
            {
                return null;
            }
            return nameDefinitions[nameDefinitions.Count - 1].AsNonterminal.LeftmostTerminalNonComment;
        }

        private static bool HasBodiedToken(Token token)
        {
            if (token == null)
            {
                return false;
            }
            // Requires exactly one direct child matching 1165 or 1535 (zero or two fails) plus a
            // column-list body on the same token.
            return (token.AsNonterminal.FindTokensNonRecursive(
                1165,
                1535).Count == 1)
                && HasPrimaryOrUniqueBody(token);
        }

        private static bool HasColumnsListInBody(Token root, int bodyId, int columnsListId)
        {
            // True only when both the body child and the column-list child inside it are found.
            return (root.AsNonterminal.FindTokenNonRecursive(bodyId)?.AsNonterminal.FindTokenNonRecursive(columnsListId)) != null;
        }

        private static bool HasConstraintPrefix(NonterminalToken token)
        {
            // A 1895 token counts as prefixed with a direct 1149 child, or with more than one 1854
            // found; a single 1854 is not enough. A 2644 token counts as prefixed with a direct
            // 1857 child. Every other symbol has no prefix.
            switch (token.Symbol.Index)
            {
                case 1895:
                    if (token.FindTokenNonRecursive(1149) != null)
                    {
                        return true;
                    }
                    return token.FindTokens(1854).Count > 1;
                case 2644:
                    return token.FindTokenNonRecursive(1857) != null;
                default:
                    return false;
            }
        }

        private static bool HasPrimaryOrUniqueBody(Token root)
        {
            if (root == null)
            {
                return false;
            }
            // Each root symbol has its own body symbol. 1894 pairs with column-list symbol 1877,
            // while the other three roots use 1876.
            switch (root.Symbol.Index)
            {
                case 1894:
                    return HasColumnsListInBody(root, 1897,
                        1877);
                case 2651:
                    return HasColumnsListInBody(root, 2658,
                        1876);
                case 1856:
                    return HasColumnsListInBody(root, 1858,
                        1876);
                case 2652:
                    return HasColumnsListInBody(root, 2657,
                        1876);
                default:
                    return false;
            }
        }

        private static void ProcessColumnConstraint(Token token, ref Token rootToken, ref Token indentToken,
            ref bool hasPrefix)
        {
            rootToken = token;
            indentToken = token;
            // For a column constraint, any preceding non-comment token counts as a prefix.
            hasPrefix = token.PreviousNonComment() != null;
        }

        private static void ProcessComputedColumnDefinition(Token token, ref Token shiftingToken, ref Token rootToken,
            ref Token indentToken, ref bool hasPrefix)
        {
            // Root and indent token are both the 1894 child, which may be null.
            rootToken = token.AsNonterminal.FindTokenNonRecursive(1894);
            indentToken = rootToken;
            // A direct 330 child is preferred as the shifting token. Without it, the root's first
            // terminal is used when a root exists.
            shiftingToken = token.AsNonterminal.FindTokenNonRecursive(330);
            if ((shiftingToken == null) && (rootToken != null))
            {
                shiftingToken = rootToken.AsNonterminal.LeftmostTerminalNonComment;
            }
            // The prefix flag is computed only when something can be shifted and a 1895 child
            // exists; otherwise it stays false.
            if (shiftingToken != null)
            {
                Token constraintToken = token.AsNonterminal.FindTokenNonRecursive(1895);
                if (constraintToken != null)
                {
                    hasPrefix = HasConstraintPrefix(constraintToken.AsNonterminal);
                }
            }
        }

        /// <summary>
        /// Processes indents for given constraint token
        /// </summary>
        /// <param name="token">Constraint token</param>
        private void ProcessIndents(NonterminalToken token)
        {
            // Constraints with a direct 1165 or 1535 child and a column-list body keep their
            // current indent.
            if ((token != null) && (token.FindTokenNonRecursive(1165, 1535) != null) &&
                HasPrimaryOrUniqueBody(token))
            {
                return;
            }

            Token indentRootToken = CountConstraintIndent(token);
            if (indentRootToken == null)
            {
                return;
            }
            // The relative tag (offset 0 from the indent root) applies before the token, and the
            // decrement applies after it. Together they limit the extra indent to this token's
            // span.
            SqlFormatterHelper.SetIndentTag(token, new RelativeIndentTag(indentRootToken, 0, m_options,
                IndentApplyType.Before));
            SqlFormatterHelper.SetIndentTag(token, new DecrementIndentTag(IndentApplyType.After));
        }

        private static void ProcessTableColumnDefinition(Token token, ref Token rootToken, ref Token indentToken, ref bool hasPrefix)
        {
            // The root is the 2651 child inside the 2653 child. Without the 2653 child the root
            // stays null, and Format then uses the token itself.
            Token definitionToken = token.AsNonterminal.FindTokenNonRecursive(2653);
            if (definitionToken != null)
            {
                rootToken = definitionToken.AsNonterminal
                    .FindTokenNonRecursive(2651);
            }
            indentToken = token;
            hasPrefix = token.PreviousNonComment() != null;
        }

        private static void ProcessTableConstraint(Token token, ref Token rootToken, ref Token indentToken, ref bool hasPrefix)
        {
            rootToken = token;
            indentToken = token;
            if (token.PreviousNonComment() != null)
            {
                // Unlike a column constraint, a table constraint counts as prefixed only when
                // HasConstraintPrefix accepts the preceding sibling's shape.
                hasPrefix = HasConstraintPrefix(token.PreviousNonComment().AsNonterminal);
            }
        }

        #endregion //Private methods
    }
}
