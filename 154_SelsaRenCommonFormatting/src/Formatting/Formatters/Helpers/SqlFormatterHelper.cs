/*
 * Static helpers the SQL formatter uses to read and edit a parsed token tree. They walk parents
 * and children by grammar symbol index, measure columns and lengths from the text and preceding
 * garbage (the whitespace and line breaks stored before each terminal), and rewrite that garbage
 * to move tokens onto new lines or pad them to an indent with spaces or tabs. Decision helpers
 * combine FormattingOptions with token lengths to tell whether a data statement, join or operation
 * gets formatted, and whether a space is needed before a terminal. Most checks rely on fixed
 * symbol index sets held in static arrays and BitSets. InitializeStatementArray must run with the
 * grammar before GetCommonFormatterType is used, since it fills the per-symbol table that method
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Indents;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Helpers
{
    /// <summary>
    /// Holds no instance state. The arrays and BitSets below are shared by every caller, and only
    /// s_isAllStatementsToken and s_allStatements change, when InitializeStatementArray runs.
    /// </summary>
    internal static class SqlFormatterHelper
    {
        /// <summary>
        /// One blank, the garbage put between tokens
        /// </summary>
        internal const string SpaceString = " ";

        /// <summary>
        /// Adds the terminals of the symbol under the token, in text order
        /// </summary>
        internal static void GetTerminalTokensByType(this Token token, int symbolIndex, ICollection<Token> result)
        {
            // A terminal ends the recursion, so the root itself is collected when it is a matching
            // terminal; a terminal that does not match adds nothing.
            if (token.IsTerminal)
            {
                if (token.Symbol.Index == symbolIndex)
                {
                    result.Add(token);
                }

                return;
            }

            // Children are visited left to right and each subtree is searched depth first, which
            // keeps result in text order.
            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token child = token.AsNonterminal.Tokens[i];
                child.GetTerminalTokensByType(symbolIndex, result);
            }
        }

        /// <summary>
        /// Adds the terminals under each nonterminal of the symbol under the token, in text order
        /// </summary>
        internal static void GetTerminalTokensByTypeNested(this Token token, int symbolIndex, ICollection<Token> result)
        {
            // Terminals are skipped, so the token passed in is never tested itself; only its
            // descendants can match.
            if (token.IsTerminal)
            {
                return;
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token child = token.AsNonterminal.Tokens[i];
                // A matching nonterminal child contributes all of its terminals and is not
                // searched further, so a match nested inside another match is not added twice.
                if (!child.IsTerminal && child.Symbol.Index == symbolIndex)
                {
                    AddTerminals(child, result);
                }
                else
                {
                    child.GetTerminalTokensByTypeNested(symbolIndex, result);
                }
            }
        }

        /// <summary>
        /// Collects every terminal under the token, comments included, depth first and left to
        /// right; a terminal token adds only itself.
        /// </summary>
        private static void AddTerminals(Token token, ICollection<Token> result)
        {
            if (token.IsTerminal)
            {
                result.Add(token);
                return;
            }

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                Token child = token.AsNonterminal.Tokens[i];
                AddTerminals(child, result);
            }
        }

        /// <summary>
        /// Operation node symbols per operator kind, returned by GetOperations; GetTopOperation
        /// climbs through parents whose symbol is in the chosen array.
        /// </summary>
        private static readonly int[] s_logicalOperations =
            new int[] { 1655, 1746, };
        /// <summary>
        /// Operator terminal symbols per kind, returned by GetOperators. These arrays are handed
        /// out as they are, so a caller that writes into one changes it for every later call.
        /// </summary>
        private static readonly int[] s_logicalOperators =
           new int[] { 1109, 139, };

        private static readonly int[] s_comparisonOperations =
            new int[] { 2457, };
        private static readonly int[] s_comparisonOperators =
           new int[] { 1889, };

        /// <summary>
        /// s_arithmeticOperators holds the same two symbols that IsArithmeticExpression looks for
        /// as direct children.
        /// </summary>
        private static readonly int[] s_arithmeticOperations =
            new int[] { 1636, 2382, 1637, 2383, };
        private static readonly int[] s_arithmeticOperators =
           new int[] { 1638, 2384 };

        /// <summary>
        /// One flag per grammar symbol index, true for the create_ and alter_ statement symbols
        /// collected by InitializeSchemaStatementArray; null until InitializeStatementArray runs.
        /// </summary>
        private static bool[] s_isAllStatementsToken;

        /// <summary>
        /// Declared as flags, though GetCommonFormatterType returns one value at a time.
        /// </summary>
        [Flags]
        private enum FormatterCommonType
        {
            None = 0,
            Expressions = 1,
            SchemaStatements = 2,
            DataStatements = 4,
        }

        /// <summary>
        /// Line-break characters searched inside terminal text, which can itself span lines, to
        /// find where the current line starts.
        /// </summary>
        internal static char[] ArrayOfCrLf { get; } = new char[] { '\r', '\n' };

        internal static char[] WhitespaceChars { get; } = new char[] { ' ', '\t', '\r', '\n' };

        /// <summary>
        /// The same BitSet as s_jointTypesBitSet; it includes symbol 153, which
        /// JoinedFirstOperators leaves out.
        /// </summary>
        internal static BitSet JoinTypes
        {
            get { return s_jointTypesBitSet; }
        }

        #region Public methods

        /// <summary>
        /// Walks up from the parent of child (child itself is not tested) and returns the nearest
        /// ancestor whose symbol is in the list, found by a linear search; null when none matches.
        /// </summary>
        public static Token FindParent(Token child, params int[] symbolIndex)
        {
            return FindParent(child, symbolIndex, false);
        }

        /// <summary>
        /// Gives each matching content token, or each of its children, a RelativeIndentTag tied to
        /// alignToken, so the content is later indented by indentationValue relative to that token.
        /// A null blockContent or contentTokensType means no work is done.
        /// </summary>
        public static void IndentBlockContent(
            Token blockContent, Token alignToken, int indentationValue, int[] contentTokensType, FormattingOptions options)
        {
            if (blockContent == null || contentTokensType == null)
            {
                return;
            }

            // FindTokensNonRecursive supplies the matches, and the foreach casts each one to
            // NonterminalToken.
            foreach (NonterminalToken content in blockContent.AsNonterminal.FindTokensNonRecursive(contentTokensType))
            {
                // A content with children has each child tagged, except terminals of symbol 234; a
                // content with no children, or no nonterminal view, gets the tag itself.
                if (content.AsNonterminal != null && content.AsNonterminal.Tokens.Length > 0)
                {
                    for (int i = 0; i < content.AsNonterminal.Tokens.Length; i++)
                    {
                        Token child = content.AsNonterminal.Tokens[i];
                        if (!child.IsTerminal || child.AsTerminal.Symbol.Index != 234)
                        {
                            SetTokenIndentTagForBlockContent(child, alignToken, indentationValue, options);
                        }
                    }
                }
                else
                {
                    SetTokenIndentTagForBlockContent(content, alignToken, indentationValue, options);
                }
            }
        }

        /// <summary>
        /// Decides by symbol index. Symbol 1514 always counts. Symbol 829 counts only when
        /// RefactorHelper.IsTableHint accepts its text and TextWithGarbage holds no '['. Any other
        /// symbol must be in TokenNames.AllKeywordsSet2, must not be a function token for
        /// SysObjectNamesHelper, and must have no ancestor of symbol 2616.
        /// </summary>
        public static bool IsKeyword(this Token token)
        {
            if (token.Symbol.Index == 1514)
            {
                return true;
            }

            if (token.Symbol.Index == 829 && RefactorHelper.IsTableHint(token.Text) && !token.TextWithGarbage.Contains("["))
            {
                return true;
            }

            return TokenNames.AllKeywordsSet2.GetBit(token.Symbol.Index) &&
                   !SysObjectNamesHelper.IsFunctionToken(token) &&
                   token.FindParent(2616) == null;
        }

        /// <summary>
        /// Adds a RelativeIndentTag applied before the token; SetIndentTag merges it with any
        /// indent tag already there instead of replacing it.
        /// </summary>
        public static void SetTokenIndentTagForBlockContent(
            Token contentToken, Token alignToken, int indentationValue, FormattingOptions options)
        {
            SetIndentTag(contentToken, new RelativeIndentTag(alignToken, indentationValue, options, IndentApplyType.Before));
        }

        /// <summary>
        /// Unknown OperatorType values get a new empty array, so a search through the result finds
        /// nothing.
        /// </summary>
        internal static int[] GetOperations(
            OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.Arithmetic:
                    return s_arithmeticOperations;

                case OperatorType.Comparison:
                    return s_comparisonOperations;

                case OperatorType.Logical:
                    return s_logicalOperations;
            }
            return new int[0];
        }

        /// <summary>
        /// Same mapping as GetOperations, but for operator terminal symbols instead of operation
        /// nodes.
        /// </summary>
        internal static int[] GetOperators(
            OperatorType operatorType)
        {
            switch (operatorType)
            {
                case OperatorType.Arithmetic:
                    return s_arithmeticOperators;

                case OperatorType.Comparison:
                    return s_comparisonOperators;

                case OperatorType.Logical:
                    return s_logicalOperators;
            }
            return new int[0];
        }

        /// <summary>
        /// Reports a line break before any terminal strictly between left and right; the break
        /// before right itself is not checked. If right never follows left, the walk runs on to the
        /// last terminal.
        /// </summary>
        internal static bool FindEnterBetweenTerminals(
            TerminalToken left, TerminalToken right)
        {
            for (var token = left.NextTerminal; token != null && token != right; token = token.NextTerminal)
            {
                if (IsTokenOnNewLine(token, false))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Follows a fixed path down the tree: a 2343 token, its direct child of symbol 2668 or
        /// 2669, that node's direct child 2341 or 2342, and finally a direct child whose symbol is
        /// in s_joinsType. Any missing step gives null.
        /// </summary>
        internal static Token FindFirstJoinOperator(Token joinedTableToken)
        {
            if (joinedTableToken == null || joinedTableToken.Symbol.Index != 2343)
            {
                return null;
            }

            // The null-conditional stops the chain when the first child is absent, leaving
            // joinPart null.
            Token joinPart = joinedTableToken.AsNonterminal.FindTokenNonRecursive(new int[] { 2668, 2669 })?
                .AsNonterminal.FindTokenNonRecursive(new int[] { 2341, 2342 });
            if (joinPart == null)
            {
                return null;
            }

            return joinPart.AsNonterminal.FindTokenNonRecursive(s_joinsType);
        }

        /// <summary>
        /// Returns the nearest ancestor of child that is not in notParent and, when parents is
        /// non-null, is in parents. Ancestors in notParent are skipped, not treated as stops, and
        /// notParent must not be null. Example: with parents {A}, notParent {B} and the chain
        /// child, B, A, the result is A; with parents null it is also A, since B is skipped.
        /// </summary>
        internal static NonterminalToken FindTokenParentFromSortedSource(Token child, BitSet parents, BitSet notParent)
        {
            NonterminalToken parent = child.Parent;
            while (parent != null)
            {
                if (notParent.GetBit(parent.Symbol.Index))
                {
                    parent = parent.Parent;
                    continue;
                }

                if (parents == null || parents.GetBit(parent.Symbol.Index))
                {
                    return parent;
                }

                parent = parent.Parent;
            }

            return null;
        }

        /// <summary>
        /// Uses one column of required room when deciding whether the token still fits after a
        /// preceding comment.
        /// </summary>
        internal static void AlignTerminalTo(
            TerminalToken terminalToken, int indent)
        {
            AlignTerminalTo(terminalToken, indent, 1);
        }

        /// <summary>
        /// Moves the terminal to column indent. When it shares a line with a comment just before
        /// it, its garbage is cleared first, and if its column plus requiredSpaceGarbage would pass
        /// indent it is pushed to a new line; AlignTo then pads with spaces. A null token or
        /// negative indent does nothing.
        /// </summary>
        internal static void AlignTerminalTo(
            TerminalToken terminalToken, int indent, int requiredSpaceGarbage)
        {
            if (terminalToken == null || indent < 0)
            {
                return;
            }

            bool commentAhead = terminalToken.PreviousTerminal != null && terminalToken.PreviousTerminal.IsComment;
            // IsTokenOnNewLine already treats a token after a single-line comment as a line start,
            // so this branch runs only after a comment that is not single-line. Example: indent 8,
            // the token at column 10 after clearing, required 1: 10 + 1 > 8, so it moves down.
            if (!IsTokenOnNewLine(terminalToken, true) && commentAhead)
            {
                terminalToken.GarbageClear();

                if (GetLengthFromBeginString(terminalToken) + requiredSpaceGarbage > indent)
                {
                    ShiftTokenOnNewLine(terminalToken);
                }
            }

            AlignTo(terminalToken, indent);
        }

        /// <summary>
        /// Only appends spaces: a terminal already at or past indent is left as it is. Example:
        /// column 3 and indent 10 add a run of 7 spaces to the preceding garbage.
        /// </summary>
        internal static void AlignTo(TerminalToken terminalToken, int indent)
        {
            if (terminalToken == null || indent < 0)
            {
                return;
            }

            int length = GetLengthFromBeginString(terminalToken);
            if (length < indent)
            {
                terminalToken.PrecedingGarbage.Garbages.Add(
                    new GarbageCharSequence(' ', indent - length));
            }
        }

        internal static void AlignWithComment(NonterminalToken token, int indent)
        {
            // This variable holds the leftmost terminal, comments included. The
            // first non-comment terminal is aligned with the comment check, then the very first
            // terminal, which may be a comment, is padded to the same indent.
            TerminalToken leftmostTerminal = token.LeftmostTerminal;
            AlignTerminalTo(token.LeftmostTerminalNonComment, indent);
            // With no leading comment both variables name the same terminal, and this second call
            // adds nothing because the terminal already reached indent.
            AlignTo(leftmostTerminal, indent);
        }

        /// <summary>
        /// Tab version of AlignTerminalTo with one column of required room.
        /// </summary>
        internal static void AlignByTabsTerminalTo(
            TerminalToken terminalToken, int indent, int tabSize)
        {
            AlignByTabsTerminalTo(terminalToken, indent, 1, tabSize);
        }

        /// <summary>
        /// Same flow as AlignTerminalTo, but columns are measured with tab stops of tabSize and
        /// padding is done by AlignByTabsTo.
        /// </summary>
        internal static void AlignByTabsTerminalTo(
            TerminalToken terminalToken, int indent, int requiredSpaceGarbage, int tabSize)
        {
            if (terminalToken == null || indent < 0)
            {
                return;
            }

            bool commentAhead = terminalToken.PreviousTerminal != null && terminalToken.PreviousTerminal.IsComment;
            if (!IsTokenOnNewLine(terminalToken, true) && commentAhead)
            {
                terminalToken.GarbageClear();

                if (GetLengthFromBeginStringWithTab(terminalToken, tabSize) + requiredSpaceGarbage > indent)
                {
                    ShiftTokenOnNewLine(terminalToken);
                }
            }

            AlignByTabsTo(terminalToken, indent, tabSize);
        }

        /// <summary>
        /// Rebuilds the terminal's preceding garbage from tabs: the garbage is cleared except for
        /// line breaks, indent is rounded up to a multiple of tabSize, and enough tabs are added to
        /// reach it from the current column. If the garbage is then empty, the saved original is
        /// put back.
        /// </summary>
        internal static void AlignByTabsTo(TerminalToken terminalToken, int indent, int tabSize)
        {
            if (terminalToken == null || indent < 0)
            {
                return;
            }

            // Saved before the clear, for the restore at the end.
            var storePrecedGarbage = terminalToken.PrecedingGarbage.Text;

            terminalToken.PrecedingGarbage.ClearExceptLineBreak();
            int length = GetLengthFromBeginStringWithTab(terminalToken, tabSize);
            // Example: indent 10 and tabSize 4 give 10 % 4 = 2, so indent becomes 12.
            if (indent > 0)
            {
                int len = indent % tabSize;
                if (len > 0)
                {
                    indent += tabSize - len;
                }
            }

            // Counts whole tab stops. With indent 12 and tabSize 4, tails is 3; from column 5,
            // exist is (5 - 1) / 4 = 1, so 2 tabs are added, the first reaching column 8 and the
            // second 12.
            if (length < indent)
            {
                int len = indent % tabSize;
                int tails = (indent - len) / tabSize;
                if (len > 0)
                {
                    tails++;
                }

                len = length % tabSize;
                int exist = (length - len) / tabSize;
                int requared = tails - exist;

                terminalToken.PrecedingGarbage.Garbages.Add(
                    new GarbageCharSequence(GarbageType.Tab, requared));
            }

            // Reached when no tabs were added and the clear left nothing, for example when the
            // token already sits past indent.
            if (terminalToken.PrecedingGarbageText.Length <= 0)
            {
                terminalToken.PrecedingGarbage.Initialize(storePrecedGarbage);
            }
        }

        /// <summary>
        /// Tab counterpart of AlignWithComment, with the same two steps in the same order, so a
        /// leading comment and the first real terminal end on the same tab stop.
        /// </summary>
        internal static void AlignByTabsWithComment(NonterminalToken token, int indent, int tabSize)
        {
            TerminalToken leftmostTerminal = token.LeftmostTerminal;
            AlignByTabsTerminalTo(token.LeftmostTerminalNonComment, indent, tabSize);
            AlignByTabsTo(leftmostTerminal, indent, tabSize);
        }

        /// <summary>
        /// Comment terminals keep their garbage unless clearCommentGarbage is set; every other
        /// terminal has its garbage cleared.
        /// </summary>
        internal static void ClearTerminalGarbage(TerminalToken token, bool clearCommentGarbage)
        {
            if (token.IsComment && !clearCommentGarbage)
            {
                return;
            }

            token.GarbageClear();
        }

        /// <summary>
        /// Same rule for comments as ClearTerminalGarbage, but the line breaks in the garbage
        /// survive.
        /// </summary>
        internal static void ClearTerminalGarbageExceptLineBreak(TerminalToken token, bool clearCommentGarbage)
        {
            if (token.IsComment && !clearCommentGarbage)
            {
                return;
            }

            token.GarbageClearExceptLineBreak();
        }

        /// <summary>
        /// Example: a comment between two other tokens gives 2 for three tokens.
        /// </summary>
        internal static int CountIgnoreComments(this SimpleArray<Token> tokens)
        {
            int count = 0;
            for (int i = 0; i < tokens.Length; ++i)
            {
                if (!tokens[i].IsComment)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// With isTokenNotComment, index counts only non-comment tokens. A comment at a counted
        /// position can still be returned when it comes before the next real token. null means the
        /// index is past the end.
        /// </summary>
        internal static Token GetTokenByIndex(this SimpleArray<Token> tokens, int index, bool isTokenNotComment)
        {
            // Without the flag, index goes straight to the array indexer.
            if (!isTokenNotComment)
            {
                return tokens[index];
            }

            // Example: tokens [comment, a, b] and index 1 return b: the comment is passed without
            // counting, a raises count to 1, and the check at i = 2 matches.
            int count = 0;
            for (int i = 0; i < tokens.Length; ++i)
            {
                if (index == count)
                {
                    return tokens[i];
                }

                if (!tokens[i].IsComment)
                {
                    count++;
                }
            }

            return null;
        }

        /// <summary>
        /// The loop stops after it adds the rightmost terminal, so the rightmost terminal is
        /// included. A single-terminal nonterminal gives just that terminal, since the exit check
        /// comes right after each add.
        /// </summary>
        internal static List<Token> GetAllNonTerminalTokens(Token token)
        {
            var tokens = new List<Token>();
            if (token == null)
            {
                return tokens;
            }

            // A terminal token gives an empty list, since only nonterminals are expanded; comments
            // inside the nonterminal are included.
            NonterminalToken nonterminal = token.AsNonterminal;
            if (nonterminal != null)
            {
                TerminalToken last = nonterminal.RightmostTerminal;
                TerminalToken terminal = nonterminal.LeftmostTerminal;
                do
                {
                    tokens.Add(terminal);
                    if (terminal == last)
                    {
                        break;
                    }
                    terminal = terminal.NextTerminal;
                }
                while (terminal != null);
            }

            return tokens;
        }

        /// <summary>
        /// A token also counts as on a new line when it follows a single-line comment. A single-line
        /// comment ends with its own line break, so the token after it starts a new line.
        /// </summary>
        internal static bool IsTerminalOnNewLine(TerminalToken token)
        {
            if (token.PrecedingGarbage.IsContainLineBreak())
            {
                return true;
            }

            var previous = token.PreviousTerminal;
            return previous != null && previous.IsComment &&
                    previous.AsComment.IsSingleline;
        }

        /// <summary>
        /// The token's own PrecedingGarbage is checked first; otherwise its first terminal decides,
        /// skipping leading comments when nonComment is set. A nonterminal with no such terminal
        /// counts as not on a new line.
        /// </summary>
        internal static bool IsTokenOnNewLine(Token token, bool nonComment)
        {
            if (token.PrecedingGarbage.IsContainLineBreak())
            {
                return true;
            }

            TerminalToken terminal;
            if (token.IsTerminal)
            {
                terminal = token.AsTerminal;
            }
            else if (nonComment)
            {
                terminal = token.AsNonterminal.LeftmostTerminalNonComment;
            }
            else
            {
                terminal = token.AsNonterminal.LeftmostTerminal;
            }

            return terminal != null && IsTerminalOnNewLine(terminal);
        }

        /// <summary>
        /// With usePreviousComment, a token that does not start a line still counts as first when
        /// the run of comments right before it starts the line. Example: a block comment at the
        /// start of a line, followed on that line by the token, gives true.
        /// </summary>
        internal static bool TokenIsFirstInString(Token token, bool usePreviousComment)
        {
            bool onNewLine = IsTokenOnNewLine(token, false);
            if (onNewLine || !usePreviousComment)
            {
                return onNewLine;
            }

            // With nonComment false this is the leftmost terminal, which may itself be a comment;
            // the loop then climbs over any comments before it.
            TerminalToken first = GetFirstTerminal(token, false);
            TerminalToken previous = first.PreviousTerminal;
            while (previous != null && previous.IsComment)
            {
                first = previous;
                previous = first.PreviousTerminal;
            }

            return IsTokenOnNewLine(first, false);
        }

        /// <summary>
        /// Looks for line breaks inside a nonterminal: only terminals strictly between its leftmost
        /// and rightmost are tested, so breaks before the first and before the last terminal do not
        /// count. The token must be a nonterminal.
        /// </summary>
        internal static bool NewLineCharactersInToken(Token token)
        {
            TerminalToken left = token.AsNonterminal.LeftmostTerminal;
            TerminalToken right = token.AsNonterminal.RightmostTerminal;
            for (var terminal = left.NextTerminal; terminal != null && terminal != right; terminal = terminal.NextTerminal)
            {
                if (terminal.PrecedingGarbage.IsContainLineBreak())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces all preceding garbage with one Environment.NewLine, so any spaces there are
        /// lost. A token already on a new line, counting a single-line comment before it, is left
        /// alone.
        /// </summary>
        internal static void ShiftTokenOnNewLine(this Token token)
        {
            if (!IsTokenOnNewLine(token, true))
            {
                token.PrecedingGarbage.Initialize(Environment.NewLine);
            }
        }

        /// <summary>
        /// Unlike ShiftTokenOnNewLine, keeps the existing garbage and appends the line break after
        /// it, so spaces already there end up before the break.
        /// </summary>
        internal static void ShiftTokenOnNewLineSaveGarbage(Token token)
        {
            if (!IsTokenOnNewLine(token, true))
            {
                var lineBreak = new GarbageContainer(Environment.NewLine);
                token.PrecedingGarbage.Garbages.Add(lineBreak.Garbages);
            }
        }

        /// <summary>
        /// Works on the first non-comment terminal, not the token's own garbage; for a comment
        /// terminal that is the next non-comment terminal, which lies after the token. With none
        /// found nothing changes.
        /// </summary>
        internal static void ShiftFirstNonCommentTokenOnNewLine(Token token)
        {
            TerminalToken first = GetFirstTerminal(token, true);
            if (first == null)
            {
                return;
            }

            if (!IsTokenOnNewLine(first, true))
            {
                first.PrecedingGarbage.Initialize(Environment.NewLine);
            }
        }

        /// <summary>
        /// For each direct child of symbol 20, the sibling after it is moved with ShiftToNewLine,
        /// so the first element stays where it is; a symbol 20 child with no next sibling is
        /// skipped.
        /// </summary>
        internal static void ShiftListElementByComma(this NonterminalToken listToken)
        {
            for (int i = 0; i < listToken.Tokens.Length; i++)
            {
                Token element = listToken.Tokens[i];
                if (element.Symbol.Index == 20)
                {
                    element.Next?.ShiftToNewLine();
                }
            }
        }

        /// <summary>
        /// Indent tags accumulate: the first is stored as is, a second wraps both in a
        /// MultiIndentTag, and later ones are added to that MultiIndentTag. A null tag, or a
        /// TagObject that is not an IndentTagBase, leads to a plain overwrite, so passing null
        /// removes the indent tags. A null token is ignored.
        /// </summary>
        internal static void SetIndentTag(this Token token, IndentTagBase tag)
        {
            if (token == null)
            {
                return;
            }

            var existing = token.TagObject as IndentTagBase;
            if (tag != null && existing != null)
            {
                var multiTag = existing as MultiIndentTag;
                if (multiTag == null)
                {
                    token.TagObject = new MultiIndentTag(existing, tag);
                    return;
                }

                multiTag.Add(tag);
                return;
            }

            token.TagObject = tag;
        }

        /// <summary>
        /// For a comment terminal with nonComment set, the next non-comment terminal is returned
        /// even though it lies outside the token. For a nonterminal the choice is between its
        /// leftmost terminal and its leftmost non-comment terminal.
        /// </summary>
        internal static TerminalToken GetFirstTerminal(Token token, bool nonComment)
        {
            if (token.IsTerminal)
            {
                if (token.IsComment && nonComment)
                {
                    return token.AsTerminal.NextTerminalNonComment;
                }
                return token.AsTerminal;
            }

            if (nonComment)
            {
                return token.AsNonterminal.LeftmostTerminalNonComment;
            }

            return token.AsNonterminal.LeftmostTerminal;
        }

        /// <summary>
        /// Mirror of GetFirstTerminal, looking backwards from the end of the token.
        /// </summary>
        internal static TerminalToken GetLastTerminal(Token token, bool nonComment)
        {
            if (token.IsTerminal)
            {
                if (token.IsComment && nonComment)
                {
                    return token.AsTerminal.PreviousTerminalNonComment;
                }
                return token.AsTerminal;
            }

            if (nonComment)
            {
                return token.AsNonterminal.RightmostTerminalNonComment;
            }

            return token.AsNonterminal.RightmostTerminal;
        }

        internal static int GetExpressionLength(Token operatorToken)
        {
            int length = GetLengthWithoutGarbage(operatorToken);

            for (var token = operatorToken.Previous; token != null; token = token.Previous)
            {
                length += GetLengthWithoutGarbage(token);
                if (!(token is CommentToken))
                {
                    break;
                }
            }

            for (var token = operatorToken.Next; token != null; token = token.Next)
            {
                length += GetLengthWithoutGarbage(token);
                if (!(token is CommentToken))
                {
                    break;
                }
            }

            return length;
        }

        /// <summary>
        /// Sums the text of non-comment terminals from the first to the last; spaces and line
        /// breaks live in garbage and are left out. Example: 'a + b' gives 3. A nonterminal must
        /// hold at least one non-comment terminal, since the first one is read directly.
        /// </summary>
        internal static int GetLengthWithoutGarbage(Token token)
        {
            if (token.IsTerminal)
            {
                return token.Text.Length;
            }

            TerminalToken terminal = token.AsNonterminal.LeftmostTerminalNonComment;
            TerminalToken last = token.AsNonterminal.RightmostTerminalNonComment;
            int length = 0;
            while (true)
            {
                length += terminal.Text.Length;
                if (terminal == last)
                {
                    break;
                }

                terminal = terminal.NextTerminalNonComment;
            }

            return length;
        }

        /// <summary>
        /// Walks back over the comments directly before token and returns the earliest of them;
        /// with no comment before it, token itself is returned.
        /// </summary>
        internal static TerminalToken GetFirstCommentOrToken(TerminalToken token)
        {
            for (var previous = token.PreviousTerminal;
                previous != null && previous.IsComment;
                previous = token.PreviousTerminal)
            {
                token = previous;
            }

            return token;
        }

        /// <summary>
        /// Returns the 0-based column where the token's text starts. It finds the first terminal of
        /// the line and takes its StringIndent length when that terminal follows a line break,
        /// otherwise the text after the last break in the previous terminal plus the terminal's own
        /// garbage; then it adds text and garbage of each terminal up to token. Example: line '
        /// SELECT a' with a StringIndent of length 2 gives 2 + 6 + 1 = 9 for a.
        /// </summary>
        internal static int GetLengthFromBeginString(TerminalToken token)
        {
            if (token == null)
            {
                return 0;
            }

            int length = 0;
            var terminal = GetFirstTerminalInString(token);
            if (terminal.PrecedingGarbage.IsContainLineBreak())
            {
                length = terminal.StringIndent.Length;
            }
            else
            {
                var previous = terminal.PreviousTerminal;
                // At the start of the text previous is null; the lifted comparison with null is
                // false, so only the garbage is counted.
                int? lastEnterIndex = previous?.Text.LastIndexOfAny(ArrayOfCrLf);
                if (lastEnterIndex >= 0)
                {
                    length += previous.Text.Substring(lastEnterIndex.Value + 1).Length;
                }
                length += terminal.PrecedingGarbage.Length;
            }

            while (terminal != token)
            {
                length += terminal.Text.Length;
                terminal = terminal.NextTerminal;
                length += terminal.PrecedingGarbage.Length;
            }

            return length;
        }

        /// <summary>
        /// With onlyComment the line start is searched only across comments and the listed skip
        /// symbols; meeting anything else gives null and so 0.
        /// </summary>
        internal static int GetIndentOfString(TerminalToken token, bool onlyComment, params int[] skipTerminals)
        {
            TerminalToken terminal = onlyComment ?
                GetFirstTerminalInStringByComments(token, skipTerminals) :
                GetFirstTerminalInString(token);

            return (terminal == null) ? 0 : GetLengthFromBeginString(terminal);
        }

        /// <summary>
        /// Column of the first terminal of the nearest ancestor of symbol 2486 or 2478 when that
        /// terminal's IsFirstInString is set, 0 when it is not, and -1 when there is no such
        /// ancestor.
        /// </summary>
        internal static int GetIndentOfStatement(Token token)
        {
            TerminalToken first = ParsedTreeHelper.FindParent(token, new int[] { 2486, 2478 })?.AsNonterminal.LeftmostTerminal;
            if (first != null)
            {
                return first.IsFirstInString ? GetLengthFromBeginString(first) : 0;
            }

            return -1;
        }

        /// <summary>
        /// Column just after the token's text, with tab stops. Text that spans lines is measured
        /// from its last line break, so only its final line counts, starting from column 0.
        /// </summary>
        internal static int GetPositionAfterTokenWithTab(TerminalToken token, int tabSize)
        {
            int lastEnterIndex = token.Text.LastIndexOfAny(ArrayOfCrLf);
            if (lastEnterIndex < 0)
            {
                return LengthStringWithTab(token.Text, GetLengthFromBeginStringWithTab(token, tabSize), tabSize);
            }

            return LengthStringWithTab(token.Text.Substring(lastEnterIndex + 1), 0, tabSize);
        }

        /// <summary>
        /// Counts symbol 2486 nodes from the token upward, the token included, until symbol 2550 or
        /// a node with no parent, which counts as -1. Example: 2486, X, 2486, 2550 from the bottom
        /// gives -1 at 2550, 0 at the upper 2486, 0 at X and 1 at the start. A null token gives 0,
        /// and a parentless 2486 gives -1.
        /// </summary>
        internal static int GetDepthSubRequest(Token token)
        {
            if (token == null)
            {
                return 0;
            }

            if (token.Symbol.Index == 2550)
            {
                return -1;
            }

            if (token.Parent == null)
            {
                return -1;
            }

            if (token.Symbol.Index == 2486)
            {
                return GetDepthSubRequest(token.Parent) + 1;
            }
            else
            {
                return GetDepthSubRequest(token.Parent);
            }
        }

        /// <summary>
        /// Climbs until the parent has symbol 2478 and returns the child directly under it, which
        /// may be the token itself. A 2478 ancestor must exist above the token.
        /// </summary>
        internal static Token GetRootQueryToken(Token token)
        {
            if (token.Parent.Symbol.Index != 2478)
            {
                return GetRootQueryToken(token.Parent);
            }

            return token;
        }

        /// <summary>
        /// Walks back until a terminal has a line break in its garbage, the previous terminal's
        /// text contains a line break, or there is no previous terminal, and returns the terminal
        /// reached.
        /// </summary>
        internal static TerminalToken GetFirstTerminalInString(TerminalToken token)
        {
            var terminal = token;
            while (true)
            {
                if (terminal.PrecedingGarbage.IsContainLineBreak())
                {
                    return terminal;
                }

                var previous = terminal.PreviousTerminal;
                if (previous == null || previous.Text.IndexOfAny(ArrayOfCrLf) >= 0)
                {
                    return terminal;
                }

                terminal = previous;
            }
        }

        /// <summary>
        /// Like GetFirstTerminalInString, but every terminal passed on the way, the starting one
        /// included, must be a comment or a skipTerminals symbol; any other terminal gives null.
        /// </summary>
        internal static TerminalToken GetFirstTerminalInStringByComments(TerminalToken token, int[] skipTerminals)
        {
            var terminal = token;

            while (true)
            {
                if (!terminal.IsComment && !skipTerminals.Contains(terminal.Symbol.Index))
                {
                    return null;
                }

                if (terminal.PrecedingGarbage.IsContainLineBreak())
                {
                    return terminal;
                }

                var previous = terminal.PreviousTerminal;
                if (previous == null || previous.Text.IndexOfAny(ArrayOfCrLf) >= 0)
                {
                    return terminal;
                }

                terminal = previous;
            }
        }

        /// <summary>
        /// Collects the terminals that start a line among token and the first terminal after
        /// previousNonComment, the latter taken only when it is a comment. The list holds zero, one
        /// or two entries, and previousNonComment must have a next terminal.
        /// </summary>
        internal static List<TerminalToken> GetIndentTerminal(
            TerminalToken previousNonComment, TerminalToken token)
        {
            var terminals = new List<TerminalToken>();
            if (TokenIsFirstInString(token, false))
            {
                terminals.Add(token);
            }

            var first = previousNonComment.NextTerminal;
            if (first.IsComment && TokenIsFirstInString(first, false))
            {
                terminals.Add(first);
            }

            return terminals;
        }

        /// <summary>
        /// Same walk as GetLengthFromBeginString, but every character goes through
        /// LengthStringWithTab, so a tab jumps to the next multiple of tabSize. Example: tabSize 4
        /// and a StringIndent of a tab and one space give column 5 for the first terminal.
        /// </summary>
        internal static int GetLengthFromBeginStringWithTab(TerminalToken token, int tabSize)
        {
            if (token == null)
            {
                return 0;
            }

            int length = 0;
            var terminal = GetFirstTerminalInString(token);
            if (terminal.PrecedingGarbage.IsContainLineBreak())
            {
                length = LengthStringWithTab(terminal.StringIndent, 0, tabSize);
            }
            else
            {
                var previous = terminal.PreviousTerminal;
                int? lastEnterIndex = previous?.Text.LastIndexOfAny(ArrayOfCrLf);
                if (lastEnterIndex >= 0)
                {
                    length = LengthStringWithTab(previous.Text.Substring(lastEnterIndex.Value + 1), 0, tabSize);
                }

                length = LengthStringWithTab(terminal.PrecedingGarbage.Text, length, tabSize);
            }

            while (terminal != token)
            {
                length = LengthStringWithTab(terminal.Text, length, tabSize);
                terminal = terminal.NextTerminal;
                length = LengthStringWithTab(terminal.PrecedingGarbage.Text, length, tabSize);
            }

            return length;
        }

        /// <summary>
        /// Tells whether the terminal opens a statement. Its parent, or for symbols 693 and 695 the
        /// grandparent when the parent is 2206, must be in s_statements or be 2486, and the
        /// terminal must be leftmost in its direct parent. Symbol 25 and parentless terminals give
        /// false.
        /// </summary>
        internal static bool IsFirstTerminalInStatement(TerminalToken token)
        {
            if (token.Symbol.Index == 25)
            {
                return false;
            }

            if (token.Parent == null)
            {
                return false;
            }

            var parent = token.Parent;
            if (token.Symbol.Index == 693 || token.Symbol.Index == 695)
            {
                if (parent != null && parent.Symbol.Index == 2206 && parent.Parent != null)
                {
                    parent = parent.Parent;
                }
            }

            if (!s_statements.GetBit(parent.Symbol.Index) && parent.Symbol.Index != 2486)
            {
                return false;
            }

            // Symbols 1341 and 16 with something before them count only when their nearest 2568
            // ancestor is missing, has no parent, or sits directly under one of the listed
            // parents; any other parent gives false.
            if (token.Symbol.Index == 1341 || token.Symbol.Index == 16)
            {
                if (token.PreviousTerminalNonComment != null)
                {
                    var query = token.FindParent(2568);
                    var queryParent = query?.Parent;
                    if (queryParent != null &&
                      queryParent.Symbol.Index != 2478 &&
                      queryParent.Symbol.Index != 2264 &&
                      queryParent.Symbol.Index != 2271 &&
                      queryParent.Symbol.Index != 2005 &&
                      queryParent.Symbol.Index != 1743)

                    {
                        return false;
                    }
                }
            }

            // Tested against the direct parent even when the statement check used the grandparent;
            // a terminal after a leading comment still counts through LeftmostTerminalNonComment.
            if (token.Parent.LeftmostTerminal == token || token.Parent.LeftmostTerminalNonComment == token)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Counts '\r\n' as one break and a lone '\r' or '\n' as one each. Example: '\r\n\n' gives
        /// 2: the '\r' adds one, the '\n' after it adds one and takes it back, and the last '\n'
        /// adds one.
        /// </summary>
        internal static int GetLineBreakCount(this GarbageContainer garbage)
        {
            int count = 0;
            String text = garbage.Text;
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                switch (c)
                {
                    case '\n':
                        ++count;
                        if (i > 0 && text[i - 1] == '\r')
                        {
                            --count;
                        }
                        break;

                    case '\r':
                        ++count;
                        break;
                }
            }

            return count;
        }

        /// <summary>
        /// Keeps only what ClearExceptLineBreak leaves of the garbage, then puts initialStr before
        /// it when before is set and after it otherwise. A null garbage skips both calls through
        /// the null-conditional operator.
        /// </summary>
        internal static void InitializeGarbageExceptLine(
            GarbageContainer garbage, string initialStr, bool before)
        {
            garbage?.ClearExceptLineBreak();

            garbage?.Initialize(
                before ?
                    $"{initialStr}{garbage.Text}" :
                    $"{garbage.Text}{initialStr}");
        }

        /// <summary>
        /// Adds Environment.NewLine before the existing garbage; garbage that already starts with a
        /// break gets a second one.
        /// </summary>
        internal static void InsertLeadingLineBreak(GarbageContainer garbage)
        {
            garbage.Initialize(
                $"{Environment.NewLine}{garbage.Text}");
        }

        /// <summary>
        /// Drops exactly one line break from the front: '\r\n', a lone '\r' or a lone '\n'. Empty
        /// garbage, or garbage starting with anything else, is left as it is.
        /// </summary>
        internal static void RemoveLeadingLineBreak(GarbageContainer garbage)
        {
            string text = garbage.Text;
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            int count;
            switch (text[0])
            {
                case '\n':
                    count = 1;
                    break;

                case '\r':
                    count = 1;
                    if (text.Length > 1 && text[1] == '\n')
                    {
                        count++;
                    }
                    break;

                default:
                    return;
            }

            garbage.Initialize(text.Substring(count));
        }

        /// <summary>
        /// Removes the spacing inside an object name. Every non-comment terminal from the first to
        /// the last non-comment terminal loses its garbage while comments keep theirs, and then the
        /// first terminal gets back the garbage it had. Example: 'a . b' becomes 'a.b' with the
        /// spacing before a kept. ProcessObjectNameInCreate then adjusts names in create
        /// statements.
        /// </summary>
        internal static void ProcessTokenObjectName(Token token)
        {
            var preceding = token.AsNonterminal.LeftmostTerminalNonComment;
            var terminal = preceding;
            var last = token.AsNonterminal.RightmostTerminalNonComment;
            var containerPreceding = preceding.PrecedingGarbage.Text;
            while (terminal != null)
            {
                ClearTerminalGarbage(terminal, false);
                if (terminal == last)
                {
                    break;
                }
                terminal = terminal.NextTerminal;
            }
            // Restores the first terminal's original garbage, so only the spacing inside the name
            // is removed, not the spacing before it.
            preceding.PrecedingGarbage.Initialize(containerPreceding);

            ProcessObjectNameInCreate(token);
        }

        /// <summary>
        /// Acts only on symbol 2398 whose parent is 2653, or whose parent is not 1921 and has a
        /// grammar name containing both 'create_' and '_statement'; such a name gets exactly one
        /// space before it.
        /// </summary>
        private static void ProcessObjectNameInCreate(Token token)
        {
            if (token.Symbol.Index != 2398)
            {
                return;
            }
            if (token.Parent == null)
            {
                return;
            }
            if (token.Parent.Symbol.Index == 1921)
            {
                return;
            }
            // string.Contains with a string argument compares ordinally, so the name match is
            // case-sensitive.
            if ((token.Parent.Symbol.Name.Contains("create_") && token.Parent.Symbol.Name.Contains("_statement")) ||
                token.Parent.Symbol.Index == 2653)

            {
                token.AsNonterminal.LeftmostTerminalNonComment.PrecedingGarbage.Initialize(" ");
                // Both leftmost terminals get one space; without a leading comment they are the
                // same terminal and the second call sets the same value.
                token.AsNonterminal.LeftmostTerminal.PrecedingGarbage.Initialize(" ");
            }
        }

        #endregion

        /// <summary>
        /// Builds the indentation text of a terminal. When its garbage holds no line break but the
        /// previous terminal's text spans lines, it starts with one space per character after that
        /// text's last break, then appends the terminal's StringIndent. Example: a previous text
        /// ending in a break and 4 more characters gives 4 spaces plus StringIndent.
        /// </summary>
        internal static string GetStringIndentOfFirstTerminal(TerminalToken firstToken)
        {
            StringBuilder result = new StringBuilder();

            if (!firstToken.PrecedingGarbage.IsContainLineBreak())
            {
                var previous = firstToken.PreviousTerminal;
                int? lastEnterIndex = previous?.Text.LastIndexOfAny(ArrayOfCrLf);
                if (lastEnterIndex >= 0)
                {
                    result.Append(' ', previous.Text.Length - lastEnterIndex.Value - 1);
                }
            }

            result.Append(firstToken.StringIndent);

            return result.ToString();
        }

        /// <summary>
        /// Must run once with the grammar before GetCommonFormatterType. The schema list is built
        /// first because the lookup below searches it, and the table is sized by the symbol table,
        /// so each symbol index must be below its length.
        /// </summary>
        internal static void InitializeStatementArray(Grammar grammar)
        {
            InitializeSchemaStatementArray(grammar);

            s_isAllStatementsToken = new bool[grammar.GetSymbolTable().Length];
            foreach (var symbol in grammar.GetSymbolTable())
            {
                // Array.BinarySearch needs s_allStatements sorted, which
                // InitializeSchemaStatementArray does.
                s_isAllStatementsToken[symbol.Index] =
                    Array.BinarySearch(s_allStatements, symbol.Index) >= 0;
            }
        }

        /// <summary>
        /// Sorted indexes of the create_ and alter_ statement symbols; empty until
        /// InitializeStatementArray runs.
        /// </summary>
        private static int[] s_allStatements = new int[0];

        /// <summary>
        /// Collects the indexes of grammar symbols whose names start with 'create_' or 'alter_' and
        /// pass the '_statement' ending test, using ordinal comparison.
        /// </summary>
        private static void InitializeSchemaStatementArray(Grammar grammar)
        {
            List<int> tokenIdsList = new List<int>();
            foreach (var symbol in grammar.GetSymbolTable())
            {
                if (symbol.Name.IndexOf("create_", StringComparison.Ordinal) == 0 ||
                    symbol.Name.IndexOf("alter_", StringComparison.Ordinal) == 0)
                {
                    // The name is kept when IndexOf of '_statement' equals the name length minus
                    // the length of '_statement', which holds when that text first appears as the
                    // name's ending.
                    if (symbol.Name.IndexOf("_statement", StringComparison.Ordinal) ==
                        symbol.Name.Length - "_statement".Length)
                    {
                        tokenIdsList.Add(symbol.Index);
                    }
                }
            }

            // Sorted so that Array.BinarySearch in InitializeStatementArray gives correct results.
            tokenIdsList.Sort();
            s_allStatements = tokenIdsList.ToArray();
        }

        /// <summary>
        /// Symbols where GetParentStatement stops. It matches s_statements except that it adds 2478
        /// and lacks 2204 and 2205.
        /// </summary>
        private static readonly SelsaRen.Common.GrammarParser.BitSet s_parentStatementsIds = new SelsaRen.Common.GrammarParser.BitSet(new int[]
        {
            1647, 1658, 1660, 1663, 1665, 1667, 1668, 1670, 1671, 1674, 1676, 1679, 1680, 1681, 1685, 1688, 1692, 1693, 1694, 1695,
            1697, 1698, 1699, 1700, 1701, 1702, 1703, 1704, 1707, 1710, 1711, 1712, 1713, 1714, 1715, 1726, 1727, 1731, 1732, 1733,
            1739, 1742, 1743, 1744, 1745, 1778, 1779, 1786, 1787, 1796, 1805, 1806, 1812, 1813, 1821, 1849, 1850, 1851, 1852, 1886,
            1921, 1922, 1923, 1924, 1926, 1927, 1931, 1932, 1933, 1936, 1937, 1939, 1940, 1941, 1942, 1946, 1947, 1948, 1954, 1955,
            1956, 1957, 1959, 1962, 1963, 1964, 1965, 1972, 1973, 1970, 1974, 1975, 1978, 1979, 1980, 1981, 1982, 1983, 1994, 1995,
            1997, 1998, 1999, 2000, 2001, 2002, 2003, 2004, 2005, 2006, 2007, 2008, 2083, 2084, 2085, 2087, 2088, 2089, 2090, 2091,
            2092, 2093, 2094, 2095, 2096, 2097, 2098, 2099, 2101, 2102, 2105, 2108, 2109, 2111, 2112, 2113, 2114, 2115, 2116, 2118,
            2119, 2120, 2124, 2127, 2128, 2131, 2132, 2134, 2139, 2140, 2145, 2146, 2152, 2153, 2154, 2155, 2158, 2159, 2195, 2203,
            2232, 2271, 2277, 2278, 2279, 2280, 2283, 2310, 2330, 2346, 2370, 2381, 2411, 2412, 2413, 2460, 2495, 2499, 2502, 2504,
            2515, 2519, 2521, 2522, 2524, 2527, 2531, 2532, 2533, 2545, 2546, 2547, 2549, 2557, 2568, 2575, 2595, 2599, 2600, 2702,
            2706, 2713, 2714, 2715, 2720, 2729, 2731, 2741, 2745, 2478
        });

        /// <summary>
        /// Statement symbols used by IsFirstTerminalInStatement and by GetParentOfTryCatchBlock and
        /// GetParentOfBeginEndBlock.
        /// </summary>
        private static readonly BitSet s_statements = new BitSet(new int[]
        {
            1647, 1658, 1660, 1663, 1665, 1667, 1668, 1670, 1671, 1674, 1676, 1679, 1680, 1681, 1685, 1688, 1692, 1693, 1694, 1695,
            1697, 1698, 1699, 1700, 1701, 1702, 1703, 1704, 1707, 1710, 1711, 1712, 1713, 1714, 1715, 1726, 1727, 1731, 1732, 1733,
            1739, 1742, 1743, 1744, 1745, 1778, 1779, 1786, 1787, 1796, 1805, 1806, 1812, 1813, 1821, 1849, 1850, 1851, 1852, 1886,
            1921, 1922, 1923, 1924, 1926, 1927, 1931, 1932, 1933, 1936, 1937, 1939, 1940, 1941, 1942, 1946, 1947, 1948, 1954, 1955,
            1956, 1957, 1959, 1962, 1963, 1964, 1965, 1972, 1973, 1970, 1974, 1975, 1978, 1979, 1980, 1981, 1982, 1983, 1994, 1995,
            1997, 1998, 1999, 2000, 2001, 2002, 2003, 2004, 2005, 2006, 2007, 2008, 2083, 2084, 2085, 2087, 2088, 2089, 2090, 2091,
            2092, 2093, 2094, 2095, 2096, 2097, 2098, 2099, 2101, 2102, 2105, 2108, 2109, 2111, 2112, 2113, 2114, 2115, 2116, 2118,
            2119, 2120, 2124, 2127, 2128, 2131, 2132, 2134, 2139, 2140, 2145, 2146, 2152, 2153, 2154, 2155, 2158, 2159, 2195, 2205,
            2204, 2203, 2232, 2271, 2277, 2278, 2279, 2280, 2283, 2310, 2330, 2346, 2370, 2381, 2411, 2412, 2413, 2460, 2495, 2499,
            2502, 2504, 2515, 2519, 2521, 2522, 2524, 2527, 2531, 2532, 2533, 2545, 2546, 2547, 2549, 2557, 2568, 2575, 2595, 2599,
            2600, 2702, 2706, 2713, 2714, 2715, 2720, 2729, 2731, 2741, 2745
        });

        /// <summary>
        /// Parent symbols IsExpressionBracket accepts, searched linearly.
        /// </summary>
        private static readonly int[] s_expressionBracketParents =
             new int[]
            {
                2207,
                2208,
                2457,
            };

        /// <summary>
        /// Checked by IsCreateStatement; IsEditGarbageAfterComment refuses to edit garbage after a
        /// comment whose governing parent is in this set.
        /// </summary>
        private static readonly BitSet s_createStatements = new BitSet(new int[]
            {
                1921, 1922, 1923, 1924, 1926, 1927, 1931, 1932, 1933, 1936, 1937, 1939, 1940, 1941, 1942, 1946, 1947, 1948,
                1954, 1955, 1956, 1957, 1959, 1960, 1961, 1962, 1963, 1964, 1965, 1972, 1973, 1970, 1974, 1975, 1978, 1979,
                1980, 1981, 1982, 1983, 1994, 1995, 1997, 1998, 1999, 2000, 2001, 2002, 2003, 2004, 2005, 2006, 2007, 2008,
                2653
            });

        /// <summary>
        /// In IsEditGarbageAfterComment, a governing parent in this set means the garbage after the
        /// comment is not edited.
        /// </summary>
        private static readonly BitSet s_notDeleteGarbageAfterCommentsIn = new BitSet(new int[]
            {
                2343, 2341, 2668, 2334, 2333, 1896, 2653, 2618
            });

        /// <summary>
        /// Passed to FindTokenParentFromSortedSource as the set to skip, so the search for a
        /// comment's governing parent climbs past these nodes.
        /// </summary>
        private static readonly BitSet s_parentsOfCommentForEditOfGarbage = new BitSet(new int[]
            {
                1904, 1748, 2399, 2398, 2207, 2382, 1636, 1650
            });

        /// <summary>
        /// Symbols FindFirstJoinOperator accepts as the first join operator; s_jointTypesBitSet
        /// below is built from this array.
        /// </summary>
        internal static readonly int[] s_joinsType = new[]
            {
                876, 857, 905, 1289, 779, 416, 1114, 939, 806, 986, 1244, 153
            };
        /// <summary>
        /// Must stay below s_joinsType: static field initializers run in text order, and moving
        /// this line above it would build the set from a null array.
        /// </summary>
        internal static readonly BitSet s_jointTypesBitSet = new BitSet(s_joinsType);

        /// <summary>
        /// s_joinsType without 153, so in GetJoinOperationLength a 153 terminal does not count as
        /// the start of a join.
        /// </summary>
        internal static BitSet JoinedFirstOperators { get; } = new BitSet(
            new[]
            {
                876, 857, 905, 1289, 779, 416, 1114, 939, 806, 986, 1244
            });

        /// <summary>
        /// A nonterminal is arithmetic when it has a direct child of symbol 1638 or 2384. A 2207 or
        /// 2208 node whose first non-comment terminal is symbol 16 also counts when FindToken finds
        /// one of those symbols below it, given the listed unary symbols as its second argument.
        /// Terminals and all other nodes give false.
        /// </summary>
        private static bool IsArithmeticExpression(Token token)
        {
            NonterminalToken expression = token as NonterminalToken;

            if (expression != null)
            {
                int[] subExpressions = new int[]
                {
                    1638, 2384,
                };

                if (expression.FindTokenNonRecursive(subExpressions) != null)
                {
                    return true;
                }

                if (token.Symbol.Index == 2207 ||
                    token.Symbol.Index == 2208)
                {
                    if (expression.LeftmostTerminalNonComment != null &&
                        expression.LeftmostTerminalNonComment.Symbol.Index == 16)
                    {
                        int[] unaryParentSymbols = new int[]
                        {
                            1650, 1636, 2382, 2207, 1651, 1637, 2383, 2208,
                        };

                        if (expression.FindToken(subExpressions, unaryParentSymbols, null) != null)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True for an arithmetic node that no enclosing arithmetic node covers. The climb passes
        /// only through parents whose symbol is listed; the first unlisted parent ends it with
        /// true, and a listed parent that is arithmetic itself gives false, so only the outermost
        /// node of a nested chain gives true.
        /// </summary>
        internal static bool IsTopArithmeticExpression(Token token)
        {
            if (IsArithmeticExpression(token))
            {
                int[] unaryExpressions =
                {
                    1650, 1636, 2382, 2207, 1651, 1637, 2383, 2208,
                };

                for (Token parent = token.Parent; parent != null; parent = parent.Parent)
                {
                    if (Array.IndexOf(unaryExpressions, parent.Symbol.Index) < 0)
                    {
                        break;
                    }

                    if (IsArithmeticExpression(parent))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Both this and GetParentOfBeginEndBlock return the nearest ancestor in s_statements; the
        /// empty BitSet means no ancestor is skipped.
        /// </summary>
        internal static Token GetParentOfTryCatchBlock(Token token)
        {
            return FindTokenParentFromSortedSource(token, s_statements, new BitSet(new int[] { }));
        }

        internal static Token GetParentOfBeginEndBlock(Token token)
        {
            return FindTokenParentFromSortedSource(token, s_statements, new BitSet(new int[] { }));
        }

        /// <summary>
        /// Nearest ancestor in s_parentStatementsIds, not counting the token itself; null when
        /// there is none.
        /// </summary>
        internal static Token GetParentStatement(this Token token)
        {
            return FindParent(token, s_parentStatementsIds);
        }

        internal static bool IsExpressionBracket(Token token)
        {
            // Only a terminal of symbol 16 whose parent is listed in s_expressionBracketParents
            // qualifies.
            TerminalToken rParen = token.AsTerminal;

            // Some times left bracket hasn't parent (reject it!).
            return ((rParen != null) && (rParen.Symbol.Index == 16) && (rParen.Parent != null) &&
                             (Array.IndexOf(s_expressionBracketParents, rParen.Parent.Symbol.Index) >= 0));
        }

        /// <summary>
        /// Symbols treated as delimiters by the two garbage checks below.
        /// </summary>
        private static readonly BitSet s_delimiters = new BitSet(new int[]
        {
            7, 12, 13, 14, 15, 16, 17, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 6
        });

        /// <summary>
        /// Decides whether a space must come before the terminal, judged against the previous
        /// terminal, skipping comments when nonComment is set. A delimiter needs one only in the
        /// listed cases and never at the start; other terminals follow the rules after the
        /// delimiter block.
        /// </summary>
        internal static bool IsRequiredGarbageBeforeTerminal(TerminalToken token, bool nonComment)
        {
            TerminalToken previous = nonComment ? token.PreviousTerminalNonComment : token.PreviousTerminal;

            if (s_delimiters.GetBit(token.Symbol.Index))
            {
                if (previous == null)
                {
                    return false;
                }

                // Symbol 6 needs a space after another 6 or after 1281.
                if (token.Symbol.Index == 6)
                {
                    if (previous.Symbol.Index == 6 || previous.Symbol.Index == 1281)
                    {
                        return true;
                    }
                }

                // Symbol 16 needs a space after 1493 before any other test. After 16, 20 or any
                // listed symbol it gets none; otherwise it needs one unless its parent is in the
                // excluded list, or the parent is 1887 and the previous non-comment token is 2399.
                // A parentless 16 falls through to false.
                if (token.Symbol.Index == 16)
                {
                    if (previous.Symbol.Index == 1493)
                    {
                        return true;
                    }

                    if (previous.Symbol.Index == 16 || previous.Symbol.Index == 20)
                    {
                        return false;
                    }

                    if (previous.Symbol.Index == 266
                            || previous.Symbol.Index == 265
                            || previous.Symbol.Index == 346
                            || previous.Symbol.Index == 39
                            || previous.Symbol.Index == 35
                            || previous.Symbol.Index == 36
                            || previous.Symbol.Index == 33
                            || previous.Symbol.Index == 6
                            || previous.Symbol.Index == 29
                            || previous.Symbol.Index == 26
                            || previous.Symbol.Index == 18
                            || previous.Symbol.Index == 14
                            || previous.Symbol.Index == 12
                            || previous.Symbol.Index == 22)
                    {
                        return false;
                    }

                    if (token.Parent != null)
                    {
                        if (token.Parent.Symbol.Index == 1887)
                        {
                            Token _precedingParent = token.PreviousNonComment();
                            if (_precedingParent != null && _precedingParent.Symbol.Index == 2399)
                            {
                                // no space before "("
                                return false;
                            }
                        }
                        if (token.Parent.Symbol.Index != 2212 &&
                            token.Parent.Symbol.Index != 2616 &&
                            token.Parent.Symbol.Index != 2618 &&
                            token.Parent.Symbol.Index != 2711 &&
                            token.Parent.Symbol.Index != 2646 &&
                            token.Parent.Symbol.Index != 2291 &&
                            token.Parent.Symbol.Index != 2290 &&
                            token.Parent.Symbol.Index != 2242 &&
                            token.Parent.Symbol.Index != 1856)
                        {
                            return true;
                        }
                    }
                }

                // Symbol 24 always needs a space when something comes before it; every other
                // delimiter gets none.
                if (token.Symbol.Index == 24)
                {
                    return true;
                }

                return false;
            }

            // With no previous terminal the answer is true.
            if (previous != null)
            {
                // Symbol 18 under parent 2384 on either side, or a comment just before, needs no
                // space. The && operators bind tighter than ||, so each symbol and parent test is
                // read as one pair.
                if (token.Symbol.Index == 18 && token.Parent.Symbol.Index == 2384 ||
                    previous.Symbol.Index == 18 && previous.Parent.Symbol.Index == 2384 ||
                    previous.IsComment)
                {
                    return false;
                }

                // After a delimiter only 17 asks for a space.
                if (s_delimiters.GetBit(previous.Symbol.Index))
                {
                    return previous.Symbol.Index == 17;
                }

                if (previous.Symbol.Index == 24)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Stricter variant for delimiters: only 24 always needs a space, and 6 needs one after 6,
        /// 1281, 1485 or 1589. For other terminals the tests come in a different order, but each
        /// returns false, so the results match IsRequiredGarbageBeforeTerminal.
        /// </summary>
        internal static bool IsRequiredGarbageBeforeTerminal2(TerminalToken token, bool nonComment)
        {
            TerminalToken previous = nonComment ? token.PreviousTerminalNonComment : token.PreviousTerminal;

            if (s_delimiters.GetBit(token.Symbol.Index))
            {
                if (token.Symbol.Index == 24)
                {
                    return true;
                }

                return token.Symbol.Index == 6
                    && previous != null
                    && (previous.Symbol.Index == 6
                        || previous.Symbol.Index == 1281
                        || previous.Symbol.Index == 1485
                        || previous.Symbol.Index == 1589);
            }

            if (previous != null)
            {
                if (s_delimiters.GetBit(previous.Symbol.Index) && previous.Symbol.Index != 17)
                {
                    return false;
                }

                if (token.Symbol.Index == 18 && token.Parent.Symbol.Index == 2384 ||
                    previous.Symbol.Index == 18 && previous.Parent.Symbol.Index == 2384 ||
                    previous.IsComment)
                {
                    return false;
                }

                if (previous.Symbol.Index == 24)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Linear scan that returns true on the first match.
        /// </summary>
        internal static bool IsTokenSybolInList(Token token, int[] tokenSybols)
        {
            foreach (int tokenSybol in tokenSybols)
            {
                if (token.Symbol.Index == tokenSybol)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true whatever the arguments; IsNotAppliedDefaultFormat below is its
        /// constant-false counterpart.
        /// </summary>
        internal static bool IsAppliedDefaultFormat(Token token, FormattingOptions options)
        {
            return true;
        }

        internal static bool IsNotAppliedDefaultFormat(Token token, FormattingOptions options)
        {
            return false;
        }

        /// <summary>
        /// Only the direct parent is tested.
        /// </summary>
        internal static bool IsCollationIdentifier(Token token)
        {
            return token.Parent != null && token.Parent.Symbol.Index == 1854;
        }

        /// <summary>
        /// The whole Text of the direct parent is compared, ignoring case, so a parent with any
        /// other text gives false.
        /// </summary>
        internal static bool IsNoexpandIdentifier(Token token)
        {
            return token.Parent != null &&
                   string.Equals(token.Parent.Text, "noexpand", StringComparison.OrdinalIgnoreCase);
        }

        internal static bool IsNoLockIdentifier(Token token)
        {
            return token.Parent != null &&
                   string.Equals(token.Parent.Text, "nolock", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Either of two texts matches, compared the same way as in IsNoLockIdentifier.
        /// </summary>
        internal static bool IsXLockIdentifier(Token token)
        {
            return token.Parent != null &&
                   (string.Equals(token.Parent.Text, "xlock", StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(token.Parent.Text, "rowlock", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A token counts as inside a subquery when its nearest 2568 ancestor sits directly under
        /// 2740 or 2010, or has another 2568 above it. Without any 2568 ancestor the answer is
        /// false.
        /// </summary>
        internal static bool IsInSubQuery(Token token)
        {
            Token query = token.FindParent(2568);
            if (query == null)
            {
                return false;
            }

            if (query.Parent != null &&
                (query.Parent.Symbol.Index == 2740 || query.Parent.Symbol.Index == 2010))
            {
                return true;
            }

            return FindParent(query, new int[] { 2568 }) != null;
        }

        /// <summary>
        /// Tells whether garbage after a comment may be edited. The governing parent is the nearest
        /// ancestor not in s_parentsOfCommentForEditOfGarbage, and with none editing is allowed.
        /// Create statements forbid it, as do a previous non-comment 1090 under 2668 and a previous
        /// terminal under 1889, 1638 or 2384 inside a 2457 or 2567 parent; otherwise the parent
        /// must be outside s_notDeleteGarbageAfterCommentsIn.
        /// </summary>
        internal static bool IsEditGarbageAfterComment(TerminalToken terminal)
        {
            NonterminalToken parent = FindTokenParentFromSortedSource(terminal, null, s_parentsOfCommentForEditOfGarbage);
            if (parent == null)
            {
                return true;
            }

            if (IsCreateStatement(parent))
            {
                return false;
            }

            TerminalToken previous = terminal.PreviousTerminalNonComment;
            // The null-conditional comparison is false when previous is null, so Parent is only
            // read from a real terminal.
            if (previous?.Symbol.Index == 1090 && previous.Parent.Symbol.Index == 2668)
            {
                return false;
            }

            if (previous?.Parent != null)
            {
                if (previous.Parent.Symbol.Index == 1889 ||
                    previous.Parent.Symbol.Index == 1638 ||
                    previous.Parent.Symbol.Index == 2384)
                {
                    if (parent.Symbol.Index == 2457 || parent.Symbol.Index == 2567)
                    {
                        return false;
                    }
                }
            }

            return !s_notDeleteGarbageAfterCommentsIn.GetBit(parent.Symbol.Index);
        }

        /// <summary>
        /// Reads the three settings for the operator kind. Formatting must be on, and when the
        /// length exception is on, the whole operation, measured from its top without garbage,
        /// needs at least minLength characters. Example: minLength 20 and a 15-character operation
        /// give false. Unknown kinds give false.
        /// </summary>
        internal static bool IsFormatOperationEnabled(
            NonterminalToken operationToken, OperatorType operatorType, FormattingOptions options)
        {
            bool format;
            bool exceptIfLengthIsLess;
            int minLength;
            switch (operatorType)
            {
                case OperatorType.Arithmetic:
                    format = options.OperationsArithmeticFormat;
                    exceptIfLengthIsLess = options.OperationsArithmeticExceptIfOperationLengthIsLess;
                    minLength = options.OperationsArithmeticExceptCharactersCount;
                    break;

                case OperatorType.Comparison:
                    format = options.OperationsComparisonFormat;
                    exceptIfLengthIsLess = options.OperationsComparisonExceptIfOperationLengthIsLess;
                    minLength = options.OperationsComparisonExceptCharactersCount;
                    break;

                case OperatorType.Logical:
                    format = options.OperationsLogicalFormat;
                    exceptIfLengthIsLess = options.OperationsLogicalExceptIfOperationLengthIsLess;
                    minLength = options.OperationsLogicalExceptCharactersCount;
                    break;

                default:
                    return false;
            }

            return format && (!exceptIfLengthIsLess || GetOperationLength(operationToken, operatorType) >= minLength);
        }

        /// <summary>
        /// Formatting must be enabled. With the length exception, the nearest data statement, the
        /// token itself when its symbol is listed, must reach QueriesFormatDataStatementsMinLength
        /// characters without garbage. A token outside any listed statement counts as length 0.
        /// Example: minimum 30 and a 25-character statement give false.
        /// </summary>
        internal static bool IsAllowFormatDataStatement(Token token, FormattingOptions options)
        {
            if (!options.QueriesFormatDataStatements)
            {
                return false;
            }

            if (options.QueriesFormatDataStatementsExceptWithLength)
            {
                int[] dataStatements = new int[] { 2330, 2713, 2370, 2131, 2741, 2568 };
                Token statement = token;
                if (Array.IndexOf(dataStatements, token.Symbol.Index) < 0)
                {
                    statement = ParsedTreeHelper.FindParent(token, dataStatements);
                }

                int length = (statement == null) ? 0 : GetLengthWithoutGarbage(statement);
                return length >= options.QueriesFormatDataStatementsMinLength;
            }

            return true;
        }

        /// <summary>
        /// Join formatting must be on. With the length exception, only the first join clause of the
        /// nearest 2343 node, as measured by GetJoinOperationLength, is compared with the minimum;
        /// a token outside any 2343 node passes.
        /// </summary>
        internal static bool IsAllowFormatJoinStatement(Token token, FormattingOptions options)
        {
            if (options.JoinsFormatJoinStatements == false)
            {
                return false;
            }

            if (options.JoinsExceptFormatJoinsStatementWithLength)
            {
                var joinedTable = (token.Symbol.Index == 2343) ? token : token.FindParent(2343);
                if (joinedTable != null && GetJoinOperationLength(joinedTable) < options.JoinsExceptFormatJoinsStatementMinLength)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// isSorted picks Array.BinarySearch, which needs symbolIndex sorted ascending; the public
        /// overload passes false and searches linearly. The child itself is not tested.
        /// </summary>
        private static Token FindParent(Token child, int[] symbolIndex, bool isSorted)
        {
            for (Token parent = child.Parent; parent != null; parent = parent.Parent)
            {
                int position = isSorted ?
                    Array.BinarySearch(symbolIndex, parent.Symbol.Index) :
                    Array.IndexOf(symbolIndex, parent.Symbol.Index);
                if (position >= 0)
                {
                    return parent;
                }
            }

            return null;
        }

        /// <summary>
        /// BitSet version used by GetParentStatement; the child itself is not tested.
        /// </summary>
        private static Token FindParent(Token child, BitSet bitSet)
        {
            for (Token parent = child.Parent; parent != null; parent = parent.Parent)
            {
                if (bitSet.GetBit(parent.Symbol.Index))
                {
                    return parent;
                }
            }

            return null;
        }

        /// <summary>
        /// Classifies the token in fixed order: expression symbols first, then data statements,
        /// then the grammar-derived create_ and alter_ table, which needs InitializeStatementArray
        /// to have run. An expression whose single child is a data statement is reported as
        /// DataStatements.
        /// </summary>
        private static FormatterCommonType GetCommonFormatterType(Token token)
        {
            if (Expressions.GetBit(token.Symbol.Index))
            {
                if (token.IsNonterminal &&
                    token.AsNonterminal.Tokens.Length == 1 &&
                    DataStatements.GetBit(token.AsNonterminal.Tokens[0].Symbol.Index))
                {
                    return FormatterCommonType.DataStatements;
                }

                return FormatterCommonType.Expressions;
            }

            if (DataStatements.GetBit(token.Symbol.Index))
            {
                return FormatterCommonType.DataStatements;
            }

            if (s_isAllStatementsToken[token.Symbol.Index])
            {
                return FormatterCommonType.SchemaStatements;
            }

            return FormatterCommonType.None;
        }

        /// <summary>
        /// Sums the text of non-comment terminals from the first join operator: the opening run of
        /// JoinedFirstOperators terminals, then the terminals after it, stopping before the next
        /// JoinedFirstOperators terminal or after the table's last non-comment terminal. Example:
        /// operators of 5 and 4 characters, then terminals of 1, 2 and 1, then another operator
        /// give 13. No first operator gives 0.
        /// </summary>
        private static int GetJoinOperationLength(Token joinedTable)
        {
            int result = 0;

            bool notStartJoin = false;
            var firstOperator = FindFirstJoinOperator(joinedTable) as TerminalToken;
            var lastTerminal = joinedTable.AsNonterminal.RightmostTerminalNonComment;
            while (firstOperator != null)
            {
                bool isJoinOperator = JoinedFirstOperators.GetBit(firstOperator.Symbol.Index);

                if (notStartJoin)
                {
                    if (isJoinOperator)
                    {
                        break;
                    }
                }
                else
                {
                    if (!isJoinOperator)
                    {
                        notStartJoin = true;
                    }
                }
                result += firstOperator.Text.Length;
                if (firstOperator == lastTerminal)
                {
                    break;
                }

                firstOperator = firstOperator.NextTerminalNonComment;
            }

            return result;
        }

        /// <summary>
        /// Length without garbage of the highest enclosing operation of the same kind; 0 when
        /// operationToken is null.
        /// </summary>
        private static int GetOperationLength(NonterminalToken operationToken, OperatorType operatorType)
        {
            Token topOperation = GetTopOperation(operationToken, operatorType);
            return (topOperation != null) ? GetLengthWithoutGarbage(topOperation) : 0;
        }

        /// <summary>
        /// Climbs while each parent's symbol is in GetOperations(operatorType), so a chain of
        /// nested operations of one kind is measured as a whole. Example: with parent P1 and
        /// grandparent P2 both listed and P2's parent not, P2 is returned.
        /// </summary>
        private static Token GetTopOperation(NonterminalToken operationToken, OperatorType operatorType)
        {
            NonterminalToken top = operationToken;
            if (top == null)
            {
                return null;
            }

            for (NonterminalToken parent = top.Parent;
                parent != null && Array.IndexOf(GetOperations(operatorType), parent.Symbol.Index) >= 0;
                parent = parent.Parent)
            {
                top = parent;
            }

            return top;
        }

        private static bool IsCreateStatement(Token token)
        {
            return s_createStatements.GetBit(token.Symbol.Index);
        }

        /// <summary>
        /// Advances column start over str: a tab jumps to the next multiple of tabSize and any
        /// other character adds 1. Example: start 3, tabSize 4 and a tab then two letters give 4,
        /// then 5, then 6.
        /// </summary>
        private static int LengthStringWithTab(string str, int start, int tabSize)
        {
            foreach (char c in str)
            {
                if (c == '\t')
                {
                    start += tabSize - start % tabSize;
                }
                else
                {
                    start++;
                }
            }

            return start;
        }

        /// <summary>
        /// Symbols GetCommonFormatterType treats as expressions; one holding a single data
        /// statement child is reported as a data statement.
        /// </summary>
        internal static readonly BitSet Expressions = new BitSet(new int[] { 2207, 2457 });
        /// <summary>
        /// Data statement symbols for GetCommonFormatterType; IsAllowFormatDataStatement measures
        /// the same five plus 2741.
        /// </summary>
        internal static readonly BitSet DataStatements =
            new BitSet(
                new int[]
                {
                    2131, 2330, 2568, 2713, 2370
                }
            );

        /// <summary>
        /// A fixed list of symbol indexes, kept apart from the grammar-derived s_allStatements.
        /// </summary>
        internal static int[] SchemaStatements { get; } =
            {
                1970, 1974, 1957, 1940, 1942, 1963, 1704, 1695, 1680, 1681, 1699, 2005, 1743, 2002, 1739, 1983, 1921
            };
    }
}
