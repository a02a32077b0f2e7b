/*
 * Static helpers that read and rewrite the parsed SQL token tree. They find tokens by symbol
 * index, pull out object names and their text without comments, and build replacement subtrees
 * such as dotted object names, AS aliases and select-list columns. Rewriting methods either build
 * a new NonterminalToken from a SimpleArray<Token> and hand it to the parent's ReplaceToken, or
 * edit a parent's token list directly. After a direct edit they relink the terminals with
 * ClearMostBinding and Bind, using neighbours captured before the edit. Generated columns follow a
 * fixed symbol chain from expression up to select_body, which is the chain IsTopColumn and
 * ObjectNameIsTopColumnName test for. Comments and whitespace garbage around a replaced name are
 * carried over, so the surrounding layout survives a rewrite.
 */
using SelsaRen.Common.Formatting.Refactoring;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using StringHelper = SelsaRen.Common.Formatting.Refactoring.Helpers.StringHelper;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal static class ParsedTreeHelper
    {
        /// <summary>
        /// Raw symbol indexes used instead of SymbolIndex members. GetObjectNameStartIndex and
        /// GetTypePrefixForObject compare against TypePrefixSeparatorSymbolIndex to find the
        /// separator after a type prefix. AddAliasIntoTableSource searches for the other two,
        /// together with all_expression.
        /// </summary>
        private const int TypePrefixSeparatorSymbolIndex = 24;
        private const int TableReferenceSymbolIndex = 2423;
        private const int TableNameSymbolIndex = 17;

        /// <summary>
        /// Builds a column_alias node holding "AS alias"; CreateAliasToken describes the generated
        /// layout.
        /// </summary>
        public static NonterminalToken CreateColumnAliasToken(string alias)
        {
            return CreateAliasToken(alias, true);
        }

        /// <summary>
        /// Same shape as CreateColumnAliasToken, but rooted in a table_alias node.
        /// </summary>
        public static NonterminalToken CreateTableAliasToken(string alias)
        {
            return CreateAliasToken(alias, false);
        }

        /// <summary>
        /// Calls the parent directly, so oldToken must have a parent, unlike RemoveToken and
        /// ReplaceToken below, which do nothing for a parentless token.
        /// </summary>
        public static void InsertToken(Token oldToken, Token newToken, bool insertAfter = false)
        {
            oldToken.Parent.InsertToken(oldToken, newToken, insertAfter);
        }

        /// <summary>
        /// Only the rightmost non-comment terminal changes, so in a dotted name such as t.col only
        /// col is rewritten and the qualifier stays.
        /// </summary>
        public static void ModifyColumnName(Token objectNameToken, string newColumnName)
        {
            objectNameToken.AsNonterminal.RightmostTerminalNonComment.SetText(newColumnName);
        }

        public static void ModifyTerminalText(TerminalToken terminalToken, string newText)
        {
            terminalToken.SetText(newText);
        }

        /// <summary>
        /// Passes an empty default schema to the four-argument overload.
        /// </summary>
        public static void QualifyObjectName(NonterminalToken token, SqlTypes types, MetadataHelper metadata)
        {
            QualifyObjectName(token, types, metadata, string.Empty);
        }

        /// <summary>
        /// When QualifyName returns null the token is left untouched. Otherwise the whole name node
        /// is replaced by a quoted one that keeps the comment terminals found at either end of the
        /// old name.
        /// </summary>
        public static void QualifyObjectName(NonterminalToken token, SqlTypes types, MetadataHelper metadata, string defaultSchemaName)
        {
            ObjectName qualifiedObjectName = metadata.QualifyName(ObjectName.GetObjectName(token), types, defaultSchemaName);
            if (qualifiedObjectName != null)
            {
                ReplaceName(token, qualifiedObjectName);
            }
        }

        /// <summary>
        /// keepPrecedingGarbage goes to the parent, which decides what happens to whitespace and
        /// comments before the removed token; a token without a parent is ignored.
        /// </summary>
        public static void RemoveToken(Token token, bool keepPrecedingGarbage)
        {
            token.Parent?.RemoveToken(token, keepPrecedingGarbage);
        }

        /// <summary>
        /// When the name is a direct column of a select body that has no alias yet, "AS oldName" is
        /// appended first, so the result column keeps its old heading: column a renamed to b
        /// becomes "b AS a". Names nested deeper in expressions, or in an already aliased item, are
        /// only renamed.
        /// </summary>
        public static void RenameColumn(Token objectNameToken, string oldName, string newName)
        {
            NonterminalToken selectBody = objectNameToken.FindParent((int)SymbolIndex.select_body) as NonterminalToken;
            if (selectBody != null && ObjectNameIsTopColumnName(objectNameToken))
            {
                if (!ExistColumnAlias(selectBody))
                {
                    // The select body is not grown in place. A copy with one extra slot receives
                    // the existing children plus the alias and replaces the old node in its
                    // parent.
                    SimpleArray<Token> newTokens = new SimpleArray<Token>(selectBody.Tokens.Length + 1);
                    newTokens.Add(selectBody.Tokens);
                    newTokens.Add(CreateColumnAliasToken(oldName));
                    selectBody.Parent.ReplaceToken(selectBody, new NonterminalToken(selectBody.Symbol, newTokens, false));
                }
            }
            // The terminal being renamed is reused by the new select body, so the rename is also
            // seen there.
            ModifyColumnName(objectNameToken, newName);
        }

        /// <summary>
        /// Quotes name parts that need it, through the three-argument overload.
        /// </summary>
        public static void ReplaceName(NonterminalToken currentToken, ObjectName name)
        {
            ReplaceName(currentToken, name, true);
        }

        /// <summary>
        /// The replacement keeps comment terminals found at both ends of the old name; the
        /// three-argument CreateObjectName counts them.
        /// </summary>
        public static void ReplaceName(NonterminalToken currentToken, ObjectName name, bool quoteObjectName)
        {
            currentToken.Parent.ReplaceToken(currentToken, CreateObjectName(name, currentToken, quoteObjectName));
        }

        /// <summary>
        /// The first startNameIndex terminals of the old name, such as a prefix counted by
        /// ParseObject, are kept in front of the new name. Trailing comments are not kept.
        /// </summary>
        public static void ReplaceName(NonterminalToken currentToken, ObjectName name, int startNameIndex)
        {
            currentToken.Parent.ReplaceToken(currentToken, CreateObjectName(name, currentToken, true, startNameIndex, 0));
        }

        /// <summary>
        /// A token without a parent is left as it is.
        /// </summary>
        public static void ReplaceToken(Token oldToken, Token newToken)
        {
            oldToken.Parent?.ReplaceToken(oldToken, newToken);
        }

        /// <summary>
        /// Creates "AS alias" as a table_alias and inserts it after the table reference inside the
        /// table source. Nothing changes when no such reference is found.
        /// </summary>
        internal static void AddAliasIntoTableSource(NonterminalToken tableSourceToken, string alias)
        {
            NonterminalToken aliasToken = CreateTableAliasToken(alias);
            AddAliasIntoTableSource(tableSourceToken, aliasToken);
        }

        /// <summary>
        /// Inserts previous directly before token inside token's parent. The neighbours outside the
        /// grandparent are read before the edit through its leftmost and rightmost terminals. After
        /// the list is rebuilt, the grandparent's bindings are cleared and relinked between those
        /// same neighbours, so the new token joins the terminal chain. token needs both a parent
        /// and a grandparent.
        /// </summary>
        internal static void AddPreviousToken(Token token, Token previous)
        {
            NonterminalToken statementToken = token.Parent;
            TerminalToken preToken = statementToken.Parent.LeftmostTerminal.PreviousTerminal;
            TerminalToken nextToken = statementToken.Parent.RightmostTerminal.NextTerminal;
            SimpleArray<Token> tokens = statementToken.Tokens;
            SimpleArray<Token> newTokens = new SimpleArray<Token>(statementToken.Tokens.Length + 1);
            // Allocated with one extra slot; if token is not among the children, nothing is
            // inserted and the list is rebuilt unchanged.
            for (int i = 0; i < tokens.Length; i++)
            {
                Token item = tokens[i];
                if (item == token)
                {
                    newTokens.Add(previous);
                }
                newTokens.Add(item);
            }
            statementToken.Tokens.Initialize(newTokens);
            statementToken.Parent.ClearMostBinding();
            statementToken.Parent.Bind(preToken, nextToken);
        }

        /// <summary>
        /// Forwards to the IEnumerable overload.
        /// </summary>
        internal static bool CheckParent(Token columnToken, params int[] validTokenSymbol)
        {
            return CheckParent(columnToken, (IEnumerable<int>)validTokenSymbol);
        }

        /// <summary>
        /// Each listed symbol must match the next ancestor in turn: the first is the direct parent,
        /// the second the grandparent, and so on. A missing ancestor compares as null and fails. An
        /// empty list returns true. Example: with {expression, mult_expression}, a token whose
        /// parent is expression and grandparent is mult_expression passes, and any other order
        /// fails.
        /// </summary>
        internal static bool CheckParent(Token columnToken, IEnumerable<int> validTokenSymbol)
        {
            Token parent = columnToken.Parent;
            foreach (int i in validTokenSymbol)
            {
                if (parent?.Symbol.Index != i)
                {
                    return false;
                }
                parent = parent.Parent;
            }
            return true;
        }

        /// <summary>
        /// Strips the garbage on the token's own line, meaning every sequence after the last '\n'
        /// in its preceding garbage. Example: a newline followed by a run of spaces loses the run
        /// and keeps the newline. Without any '\n', all preceding garbage is removed. Nothing
        /// happens unless IsFirstInString is true.
        /// </summary>
        internal static void ClearLastLineGarbage(TerminalToken token)
        {
            if (!token.IsFirstInString)
            {
                return;
            }
            // Walks backwards so that RemoveAt does not shift the indexes still to be visited.
            for (int i = token.PrecedingGarbage.Garbages.Length - 1; i >= 0; i--)
            {
                if (token.PrecedingGarbage.Garbages[i].CharSymbol == '\n')
                {
                    break;
                }
                token.PrecedingGarbage.Garbages.RemoveAt(i);
            }
        }

        internal static NonterminalToken CreateObjectName(ObjectName objectName, NonterminalToken sourceName, bool quoteObjectName)
        {
            int nameIndex = 0;
            TerminalToken current = sourceName.LeftmostTerminal;
            while (current != null)
            {
                if (!(current is CommentToken))
                {
                    break;
                }
                nameIndex++;
                current = current.NextTerminal;
            }

            int indexFromEnd = 0;
            current = sourceName.RightmostTerminal;
            while (current != null)
            {
                if (!(current is CommentToken))
                {
                    break;
                }
                indexFromEnd++;
                current = current.PreviousTerminal;
            }

            return CreateObjectName(objectName, sourceName, quoteObjectName, nameIndex, indexFromEnd);
        }

        /// <summary>
        /// Builds a standalone object name with no surrounding comments or copied garbage. Bind
        /// gets null neighbours because the node does not sit in a tree yet.
        /// </summary>
        internal static NonterminalToken CreateObjectName(ObjectName objectName)
        {
            NonterminalToken ret = CreateObjectName(objectName, true, null, null, null);
            ret.Bind(null, null);
            return ret;
        }

        /// <summary>
        /// Wraps the single index in an array for the params overload.
        /// </summary>
        internal static Token FindParent(Token child, int symbolIndex)
        {
            return FindParent(child, new int[] { symbolIndex });
        }

        /// <summary>
        /// Returns the nearest ancestor whose symbol index is in the list, or null; child itself is
        /// not tested. FindUpperParent returns the outermost match instead.
        /// </summary>
        internal static Token FindParent(Token child, params int[] symbolIndex)
        {
            for (Token parent = child.Parent; parent != null; parent = parent.Parent)
            {
                if (Array.IndexOf(symbolIndex, parent.Symbol.Index) >= 0)
                {
                    return parent;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the whole subtree.
        /// </summary>
        internal static Token FindToken(NonterminalToken root, int symbolId)
        {
            return FindToken(root, symbolId, true);
        }

        /// <summary>
        /// Depth-first: each child is tested before its own subtree, and a subtree is searched
        /// fully before the next sibling, so the first match in source order wins. With recursive
        /// false only direct children are tested.
        /// </summary>
        internal static Token FindToken(NonterminalToken root, int symbolId, bool recursive)
        {
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token token = root.Tokens[i];
                if (token.Symbol.Index == symbolId)
                {
                    return token;
                }
                if (token.IsNonterminal)
                {
                    if (recursive)
                    {
                        Token current = FindToken(token.AsNonterminal, symbolId, true);
                        if (current != null)
                        {
                            return current;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Direct children only; see the IList overload.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, int symbolId)
        {
            return FindTokens(root, new List<int> { symbolId });
        }

        /// <summary>
        /// Only the direct children of root are examined, so nested tokens are never returned by
        /// this overload.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, IList<int> symbolIds)
        {
            List<Token> result = new List<Token>();
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token current = root.Tokens[i];
                if (symbolIds.Contains(current.Symbol.Index))
                {
                    result.Add(current);
                }
            }

            return result;
        }

        /// <summary>
        /// Forwards to the IList overload with the same includeSubitems meaning.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, int symbolId, bool includeSubitems)
        {
            return FindTokens(root, new[] { symbolId }, includeSubitems);
        }

        /// <summary>
        /// Non-matching nonterminals are always searched. A matching nonterminal is added, and its
        /// subtree is searched only when includeSubitems is true, so with false a match hides
        /// matches nested under it. Example: for X containing Y containing X, searching for X with
        /// false returns only the outer X, and with true both. Terminals are just tested.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, IList<int> symbolIds, bool includeSubitems)
        {
            List<Token> result = new List<Token>();
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                Token current = root.Tokens[i];
                if (current.IsNonterminal)
                {
                    if (symbolIds.Contains(current.Symbol.Index))
                    {
                        result.Add(current);
                        if (includeSubitems)
                        {
                            result.AddRange(FindTokens(current.AsNonterminal, symbolIds, true));
                        }
                    }
                    else
                    {
                        result.AddRange(FindTokens(current.AsNonterminal, symbolIds, includeSubitems));
                    }
                }
                else
                {
                    if (symbolIds.Contains(current.Symbol.Index))
                    {
                        result.Add(current);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// No exclusion set: every nonterminal in enter is walked into.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, int symbolId, IList<int> enter)
        {
            return FindTokens(root, new List<int> { symbolId }, enter, null);
        }

        internal static List<Token> FindTokens(NonterminalToken root, int symbolId, IList<int> enter, IList<int> notEnter)
        {
            return FindTokens(root, new List<int> { symbolId }, enter, notEnter);
        }

        /// <summary>
        /// Collects tokens at any depth whose symbol is in symbolIds. The walk enters a nonterminal
        /// only when enter is null or contains its symbol, and notEnter is null or lacks it. A
        /// matching nonterminal is added even when it is not entered.
        /// </summary>
        internal static List<Token> FindTokens(NonterminalToken root, IList<int> symbolIds, IList<int> enter, IList<int> notEnter)
        {
            List<Token> ret = new List<Token>();
            FindTokens(root, symbolIds, enter, notEnter, ret);

            return ret;
        }

        /// <summary>
        /// Unlike FindParent, this keeps overwriting the result while walking up to the root, so
        /// the outermost matching ancestor wins; the result is null if none matches.
        /// </summary>
        internal static Token FindUpperParent(Token child, int[] symbolIndex)
        {
            Token ret = null;

            for (Token parent = child.Parent; parent != null; parent = parent.Parent)
            {
                if (Array.IndexOf(symbolIndex, parent.Symbol.Index) >= 0)
                {
                    ret = parent;
                }
            }
            return ret;
        }

        internal static void GenerateTodoAsComment(Token token, string todoMessage)
        {
            SimpleArray<GarbageCharSequence> newGarbage = new SimpleArray<GarbageCharSequence>(2);
            newGarbage.Add(new GarbageCharSequence(GarbageType.CarriageReturn, 1));
            newGarbage.Add(new GarbageCharSequence(GarbageType.LineBreak, 1));
            GarbageContainer preceding = token.PrecedingGarbage.IsContainLineBreak() || !token.IsFirstInString ? 
                new GarbageContainer(newGarbage, false) : new GarbageContainer();
            string lineBreak = token.PrecedingGarbage.IsContainLineBreak() ? string.Empty : Environment.NewLine;
            // Example: message "check" with no line break before the token gives "--check"
            // followed by Environment.NewLine.
            string comment = string.Format(CultureInfo.InvariantCulture, "--{0}{1}", todoMessage, lineBreak);
            CommentToken commentToken = new CommentToken(
                new Symbol((int)SymbolIndex.internal_Comment_Line, "internal_Comment_Line", SymbolType.CommentLine),
                comment,
                new Location(), preceding, new GarbageContainer());
            // AddPreviousToken also relinks the grandparent, so the comment becomes part of the
            // terminal chain.
            AddPreviousToken(token, commentToken);            
        }

        /// <summary>
        /// Uses the terminal itself or a nonterminal's leftmost terminal; returns null when a
        /// nonterminal has no terminals.
        /// </summary>
        internal static Location GetBeginLocation(Token token)
        {
            Token firstToken = token as TerminalToken;
            if (!(token is TerminalToken))
            {
                firstToken = (token as NonterminalToken).LeftmostTerminal;
            }
            if (firstToken == null)
            {
                return null;
            }
            return firstToken.Location;
        }

        /// <summary>
        /// Takes a new Location built from the last terminal's location and advances it through
        /// that terminal's text, giving the position just after the token. The following garbage is
        /// added only when the terminal's IsLastToken is true and ignoreFollowingGarbage is false.
        /// Returns null when there is no terminal.
        /// </summary>
        internal static Location GetEndLocation(this Token token, bool ignoreFollowingGarbage = false)
        {
            TerminalToken last = (token as TerminalToken) ?? (token as NonterminalToken).RightmostTerminal;
            if (last != null)
            {
                Location ret = new Location(last.Location);
                ret.ProcessText(last.Text);
                if (!ignoreFollowingGarbage && last.IsLastToken && last.FollowingGarbage != null)
                {
                    ret.ProcessText(last.FollowingGarbageText);
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Returns the first direct child that is not a comment. It returns null for a null parent
        /// or when every child is a comment.
        /// </summary>
        internal static Token GetFirstChildSkipComments(NonterminalToken parentToken)
        {
            if (parentToken != null)
            {
                for (int i = 0; i < parentToken.Tokens.Length; i++)
                {
                    if (!parentToken.Tokens[i].IsComment)
                    {
                        return parentToken.Tokens[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Joins the text of all non-comment terminals in order. Identifiers pass through
        /// UnquoteObjectName, and other terminals such as dots are kept as written.
        /// </summary>
        internal static string GetLongObjectName(this Token objectName)
        {
            StringBuilder result = new StringBuilder();
            foreach (TerminalToken token in objectName.AsNonterminal.FindTerminals())
            {
                if (!(token is CommentToken))
                {
                    if (token.Symbol.Index == (int)SymbolIndex.identifier)
                    {
                        result.Append(token.Text.UnquoteObjectName());
                    }
                    else
                    {
                        result.Append(token.Text);
                    }
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Counts dots: a name with two separator_dot tokens, such as db.dbo.t, has three parts.
        /// </summary>
        internal static int GetObjectNamePartCount(this Token objectNameToken)
        {
            return objectNameToken.AsNonterminal.FindTokens((int)SymbolIndex.separator_dot).Count + 1;
        }

        internal static int GetObjectNameStartIndex(NonterminalToken nameToken)
        {
            TerminalToken current = nameToken.LeftmostTerminal;
            TerminalToken right = nameToken.RightmostTerminal;
            int index = 0;
            while (current != null)
            {
                index++;
                if (current.Symbol.Index == (int)SymbolIndex.identifier)
                {
                    TerminalToken dotSearch = current.PreviousTerminal;
                    while (dotSearch != null)
                    {
                        if (!dotSearch.IsComment)
                        {
                            if (dotSearch.Symbol.Index == TypePrefixSeparatorSymbolIndex)
                            {
                                break;
                            }
                        }

                        dotSearch = dotSearch.PreviousTerminal;
                    }
                }
                if (current == right)
                {
                    break;
                }
                current = current.NextTerminal;
            }
            while (current is CommentToken)
            {
                index++;
                current = current.NextTerminal;
            }
            return index;
        }

        /// <summary>
        /// Null gives an empty string and a plain terminal gives its own text. Anything else goes
        /// through the terminal walk below, starting at index 0.
        /// </summary>
        internal static string GetTextWithoutComment(Token token)
        {
            if (token == null)
            {
                return string.Empty;
            }
            if (token.IsTerminal && !token.IsComment)
            {
                return token.Text;
            }
            return GetTextWithoutComment(token.AsNonterminal, 0);
        }

        internal static string GetTextWithoutComment(NonterminalToken token, int startWithIndex)
        {
            if (token?.IsNonterminal ?? true)
            {
                StringBuilder result = new StringBuilder();
                TerminalToken current = token.AsNonterminal.LeftmostTerminal;
                TerminalToken right = token.AsNonterminal.RightmostTerminal;
                while (current != null)
                {
                    if (!current.IsComment && startWithIndex == 0)
                    {
                        result.Append(current.Text);
                    }

                    if (startWithIndex > 0)
                    {
                        startWithIndex--;
                    }
                    if (current == right)
                    {
                        break;
                    }
                    current = current.NextTerminal;
                }
                return result.ToString();
            }
            else
            {
                if ((token?.IsTerminal ?? true) && !token.IsComment)
                {
                    return token.Text;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Starting at the name's leftmost terminal and walking backwards, it returns the text of
        /// the first non-comment terminal whose next terminal is the type-prefix separator. It
        /// returns an empty string if none is found.
        /// </summary>
        internal static string GetTypePrefixForObject(NonterminalToken token, int startNameIndex)
        {
            if (token == null)
            {
                return string.Empty;
            }

            StringBuilder typeName = new StringBuilder();

            TerminalToken currentToken = token.LeftmostTerminal;
            while (currentToken != null)
            {
                if (!(currentToken is CommentToken))
                {
                    if (currentToken.NextTerminal.Symbol.Index == TypePrefixSeparatorSymbolIndex)
                    {
                        typeName.Append(currentToken.Text);
                        break;
                    }
                }

                currentToken = currentToken.PreviousTerminal;
            }

            return typeName.ToString();
        }

        /// <summary>
        /// True when the ancestors from the parent upward are exactly expression, mult_expression,
        /// add_expression, all_expression and select_source, the chain that CreateColumnWithAlias
        /// builds. ObjectNameIsTopColumnName also requires select_body above them.
        /// </summary>
        internal static bool IsTopColumn(this Token columnToken)
        {
            List<int> validTokenSymbol = new List<int>() { (int)SymbolIndex.expression, (int)SymbolIndex.mult_expression,
                (int)SymbolIndex.add_expression, (int)SymbolIndex.all_expression, (int)SymbolIndex.select_source};
            return CheckParent(columnToken, validTokenSymbol);
        }

        /// <summary>
        /// Renames the second-to-last identifier found while entering only object_name and
        /// object_name_base nodes, and leaves the last one. Example: for identifiers a, b, c, only
        /// b changes. Names with fewer than two identifiers are left as they are.
        /// </summary>
        internal static void ModifyNameOfColumnWithMethod(Token objectNameToken, string newColumnName)
        {
            List<Token> tokens = objectNameToken.AsNonterminal.FindTokens(new int[] { (int)SymbolIndex.identifier },
                new[] { (int)SymbolIndex.object_name, (int)SymbolIndex.object_name_base }, null);
            if (tokens.Count < 2)
            {
                return;
            }
            if (tokens[tokens.Count - 2] is TerminalToken terminalToken)
            {
                terminalToken.SetText(newColumnName);
            }
        }

        /// <summary>
        /// Reads an optional type prefix before the name, maps it to objType, and returns the name
        /// text after the skipped terminals. startNameIndex receives how many leading terminals
        /// were skipped, and the ReplaceName overload taking it keeps exactly those terminals.
        /// </summary>
        internal static ObjectName ParseObject(NonterminalToken nameToken, out SqlTypes objType, out int startNameIndex)
        {
            objType = SqlTypes.Object;
            int typeIndex = GetObjectNameStartIndex(nameToken);
            if (typeIndex > 0)
            {
                // The prefix is upper-cased with the invariant culture, so matching ignores case.
                // A prefix not listed here leaves objType as SqlTypes.Object.
                switch (GetTypePrefixForObject(nameToken, typeIndex).ToUpper(CultureInfo.InvariantCulture))
                {
                    case "OBJECT":
                        {
                            objType = SqlTypes.Object;
                            break;
                        }
                    case "TYPE":
                        {
                            objType = SqlTypes.DataType;
                            // TYPE becomes MessageType when the non-comment terminal just before
                            // the name is the MESSAGE keyword.
                            if (nameToken.LeftmostTerminal?.PreviousTerminalNonComment?.Symbol.Index == (int)SymbolIndex.keyword_Message)
                            {
                                objType = SqlTypes.MessageType;
                            }
                            break;
                        }
                    case "COLLECTION":
                        {
                            objType = SqlTypes.XmlSchemaCollection;
                            break;
                        }
                    case "CATALOG::":
                        {
                            objType = SqlTypes.FulltextCatalog;
                            break;
                        }
                    case "STOPLIST":
                        {
                            objType = SqlTypes.FulltextStoplist;
                            break;
                        }
                    case "SCHEMA":
                        {
                            objType = SqlTypes.Schema;
                            break;
                        }
                    case "ASSEMBLY":
                        {
                            objType = SqlTypes.Assembly;
                            break;
                        }
                    case "ROLE":
                        {
                            objType = SqlTypes.User;
                            break;
                        }
                    case "CONTRACT":
                        {
                            objType = SqlTypes.Contract;
                            break;
                        }
                    case "SERVICE":
                        {
                            objType = SqlTypes.Service;
                            break;
                        }
                    case "BINDING":
                        {
                            objType = SqlTypes.RemoteServiceBinding;
                            break;
                        }
                    case "ROUTE":
                        {
                            objType = SqlTypes.Route;
                            break;
                        }
                    case "KEY":
                        {
                            objType = SqlTypes.SymmetricKey;
                            break;
                        }
                    case "ENDPOINT":
                        {
                            objType = SqlTypes.Endpoint;
                            break;
                        }
                    case "CERTIFICATE":
                        {
                            objType = SqlTypes.Certificate;
                            break;
                        }
                }
            }
            // A positive count is reduced by one to give the number of leading terminals to skip;
            // 0 stays 0.
            if (typeIndex > 0)
            {
                typeIndex--;
            }
            startNameIndex = typeIndex;
            return new ObjectName(GetTextWithoutComment(nameToken, typeIndex));
        }

        /// <summary>
        /// Replaces the select_body containing the star with one select item per column. Here
        /// selectBody is that select_body's parent: its children are rebuilt and the parent itself
        /// is replaced by a new select_list node. The first column takes over the star's leading
        /// and trailing comments and its preceding garbage, and each later column is preceded by a
        /// comma and one space. aliases, when given, is read at the same index as columns.
        /// </summary>
        internal static void ReplaceStarOnListColumns(this Token starToken, List<ObjectName> columns, List<string> aliases = null)
        {
            starToken = starToken.FindParent((int)SymbolIndex.select_body);
            if (starToken == null)
            {
                return;
            }
            NonterminalToken selectBody = starToken.Parent;
            // Capacity allows one comma and one item per column. Example: three columns in the
            // star's place add two commas and three items.
            SimpleArray<Token> tokens = new SimpleArray<Token>(selectBody.Tokens.Length + columns.Count * 2);
            for (int i = 0; i < selectBody.Tokens.Length; i++)
            {
                if (selectBody.Tokens[i] == starToken)
                {
                    bool skipCommaForFirst = true;
                    for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                    {
                        ObjectName column = columns[columnIndex];
                        string alias = aliases == null ? null : aliases[columnIndex];

                        Token columnToken;
                        if (skipCommaForFirst)
                        {
                            columnToken = CreateObjectName(column, true, GetStartComments(starToken.AsNonterminal),
                                GetEndComments(starToken.AsNonterminal), null);
                            // The first column keeps the star's leading whitespace, so the select
                            // list's layout before it is unchanged.
                            columnToken.PrecedingGarbage.Initialize(starToken.AsNonterminal.LeftmostTerminal.PrecedingGarbage);
                            skipCommaForFirst = false;
                        }
                        else
                        {
                            tokens.Add(new TerminalToken(
                                new Symbol((int)SymbolIndex.separator_comma, ",", SymbolType.Terminal), 
                                ",", new Location(), new GarbageContainer()));
                            columnToken = CreateObjectName(column, true, null, null, null);
                            SimpleArray<GarbageCharSequence> garbage = new SimpleArray<GarbageCharSequence>();
                            garbage.Add(new GarbageCharSequence(GarbageType.Space, 1));
                            columnToken.PrecedingGarbage.Initialize(new GarbageContainer(garbage, true));
                        }
                        // Each column is wrapped up to select_body, optionally with an alias, so
                        // it has the same shape as a parsed select item.
                        columnToken = CreateColumnWithAlias(columnToken, alias);
                        tokens.Add(columnToken);
                    }
                }
                else
                {
                    tokens.Add(selectBody.Tokens[i]);
                }
            }
            // If columns is empty, the star's select_body is left out of the new list.
            NonterminalToken newSelectBody = new NonterminalToken(
                new Symbol((int)SymbolIndex.select_list, "select_list", SymbolType.Nonterminal),
                tokens,
                false);
            selectBody.Parent.ReplaceToken(selectBody, newSelectBody);
        }

        internal static void ReplaceTokens(NonterminalToken parent, SimpleArray<Token> newTokens)
        {
            parent.ReplaceTokens(newTokens);
        }

        /// <summary>
        /// The first symbol becomes the innermost wrapper. Example: X wrapped with [expression,
        /// mult_expression] gives mult_expression(expression(X)).
        /// </summary>
        internal static Token WrapToken(Token token, IEnumerable<Symbol> wrapperTokens)
        {
            Token current = token;
            foreach (var symbol in wrapperTokens)
            {
                SimpleArray<Token> tokens = new SimpleArray<Token>();
                tokens.Add(current);
                current = new NonterminalToken(symbol, tokens, false);
            }

            return current;
        }
        #region Private Methods

        /// <summary>
        /// Inserts aliasToken right after the first table reference found by FindTokenNonRecursive,
        /// and returns without change if there is none.
        /// </summary>
        private static void AddAliasIntoTableSource(NonterminalToken tableSourceToken, Token aliasToken)
        {
            Token search = tableSourceToken.FindTokenNonRecursive((int)SymbolIndex.all_expression,
                TableReferenceSymbolIndex, TableNameSymbolIndex);
            if (search == null)
            {
                return;
            }
            // Neighbours are captured before the rebuild, because Bind needs the terminals that
            // lie outside the parent.
            TerminalToken prevToken = tableSourceToken.Parent.LeftmostTerminal.PreviousTerminal;
            TerminalToken nextToken = tableSourceToken.Parent.RightmostTerminal.NextTerminal;
            SimpleArray<Token> newTokens = new SimpleArray<Token>(tableSourceToken.Tokens.Length + 1);
            for (int i = 0; i < tableSourceToken.Tokens.Length; i++)
            {
                newTokens.Add(tableSourceToken.Tokens[i]);
                if (tableSourceToken.Tokens[i] == search)
                {
                    newTokens.Add(aliasToken);
                }
            }
            for (int i = 0; i < tableSourceToken.Parent.Tokens.Length; i++)
            {
                if (tableSourceToken.Parent.Tokens[i] == tableSourceToken)
                {
                    // The table source is swapped directly inside the parent's Tokens array,
                    // without the parent's ReplaceToken. For that reason the parent's bindings are
                    // cleared and relinked afterwards.
                    tableSourceToken.Parent.Tokens[i] = new NonterminalToken(tableSourceToken.Symbol, newTokens, false);
                    break;
                }
            }

            tableSourceToken.Parent.ClearMostBinding();
            tableSourceToken.Parent.Bind(prevToken, nextToken);
        }

        /// <summary>
        /// Builds quoted parts from server down to name. Once a higher part is present, every lower
        /// part is emitted even when empty, so positions stay fixed: database db, an empty schema
        /// and name t give three parts. A part whose quote type is None gets square brackets when
        /// NeedQuoteSqlName or IsKeyword is true, and this choice is written back into objectName.
        /// The Name part is only bracketed automatically when quoteObjectName is true.
        /// </summary>
        private static IEnumerable<string> ConvertObjectNameToList(ObjectName objectName, bool quoteObjectName)
        {
            List<string> result = new List<string>();
            bool containsPrevious = false;

            string name;
            if (!string.IsNullOrEmpty(objectName.ServerName))
            {
                name = objectName.ServerName;
                if (objectName.QuoteServer == StringHelper.QuoteType.None)
                {
                    if (name.NeedQuoteSqlName() || name.IsKeyword())
                    {
                        objectName.QuoteServer = StringHelper.QuoteType.SquareBracket;
                    }
                }
                name = StringHelper.QuoteString(name, objectName.QuoteServer);
                result.Add(name);
                containsPrevious = true;
            }

            if (!string.IsNullOrEmpty(objectName.DatabaseName) || containsPrevious)
            {
                name = objectName.DatabaseName;
                if (objectName.QuoteDatabase == StringHelper.QuoteType.None)
                {
                    if (name.NeedQuoteSqlName() || name.IsKeyword())
                    {
                        objectName.QuoteDatabase = StringHelper.QuoteType.SquareBracket;
                    }
                }
                name = StringHelper.QuoteString(name, objectName.QuoteDatabase);
                result.Add(name);
                containsPrevious = true;
            }

            if (!string.IsNullOrEmpty(objectName.SchemaName) || containsPrevious)
            {
                name = objectName.SchemaName;
                if (objectName.QuoteSchema == StringHelper.QuoteType.None)
                {
                    if (name.NeedQuoteSqlName() || name.IsKeyword())
                    {
                        objectName.QuoteSchema = StringHelper.QuoteType.SquareBracket;
                    }
                }
                name = StringHelper.QuoteString(name, objectName.QuoteSchema);
                result.Add(name);
                containsPrevious = true;
            }

            if (!string.IsNullOrEmpty(objectName.Name) || containsPrevious)
            {
                name = objectName.Name;
                if (quoteObjectName)
                {
                    if (objectName.QuoteName == StringHelper.QuoteType.None)
                    {
                        if (name.NeedQuoteSqlName() || name.IsKeyword())
                        {
                            objectName.QuoteName = StringHelper.QuoteType.SquareBracket;
                        }
                    }
                }
                name = StringHelper.QuoteString(name, objectName.QuoteName);
                result.Add(name);
            }

            return result;
        }

        /// <summary>
        /// Builds table_alias or column_alias over two children: the AS keyword, then object_name
        /// wrapping object_name_base wrapping the alias identifier. Both terminals get a preceding
        /// garbage container built from the same one-space garbage array.
        /// </summary>
        private static NonterminalToken CreateAliasToken(string alias, bool isColumnAlias)
        {
            SimpleArray<Token> symbols = new SimpleArray<Token>(2);
            SimpleArray<GarbageCharSequence> garbage = new SimpleArray<GarbageCharSequence>(1);
            garbage.Add(new GarbageCharSequence(' ', 1));
            GarbageContainer container = new GarbageContainer(garbage, true);
            symbols.Add(new TerminalToken(
                new Symbol((int)SymbolIndex.keyword_AS, "AS", SymbolType.Terminal),
                "AS", new Location(), container));

            SimpleArray<Token> objectNameBaseToken = new SimpleArray<Token>(1);
            container = new GarbageContainer(garbage, true);
            Token token = new TerminalToken(
                new Symbol((int)SymbolIndex.identifier, "identifier", SymbolType.Terminal),
                alias, new Location(), container);

            objectNameBaseToken.Add(token);
            token = new NonterminalToken(
                new Symbol((int)SymbolIndex.object_name_base, "object_name_base", SymbolType.Nonterminal),
                objectNameBaseToken,
                false);

            objectNameBaseToken = new SimpleArray<Token>(1);
            objectNameBaseToken.Add(token);
            symbols.Add(new NonterminalToken(
                new Symbol((int)SymbolIndex.object_name, "object_name", SymbolType.Nonterminal),
                objectNameBaseToken,
                false));


            if (!isColumnAlias)
            {
                return new NonterminalToken(new Symbol((int)SymbolIndex.table_alias, "table_alias", SymbolType.Nonterminal),symbols, false);
            }
            return new NonterminalToken(
                new Symbol((int)SymbolIndex.column_alias, "column_alias", SymbolType.Nonterminal),
                symbols, false);
        }

        /// <summary>
        /// Wraps the name in expression, mult_expression, add_expression, all_expression and
        /// select_source. Without an alias, select_body wraps select_source directly. With an
        /// alias, select_body holds select_source followed by a column_alias. Either way the name
        /// satisfies ObjectNameIsTopColumnName.
        /// </summary>
        private static Token CreateColumnWithAlias(Token objectNameToken, string alias)
        {
            List<Symbol> wrappers = new List<Symbol>();
            wrappers.Add(new Symbol((int)SymbolIndex.expression, "expression", SymbolType.Nonterminal));
            wrappers.Add(new Symbol((int)SymbolIndex.mult_expression, "mult_expression", SymbolType.Nonterminal));
            wrappers.Add(new Symbol((int)SymbolIndex.add_expression, "add_expression", SymbolType.Nonterminal));
            wrappers.Add(new Symbol((int)SymbolIndex.all_expression, "all_expression", SymbolType.Nonterminal));
            wrappers.Add(new Symbol((int)SymbolIndex.select_source, "select_source", SymbolType.Nonterminal));
            if (alias == null)
            {
                wrappers.Add(new Symbol((int)SymbolIndex.select_body, "select_body", SymbolType.Nonterminal));
                return WrapToken(objectNameToken, wrappers);
            }
            else
            {
                Token wrapper = WrapToken(objectNameToken, wrappers);
                SimpleArray<Token> newTokens = new SimpleArray<Token>(2);
                newTokens.Add(wrapper);
                newTokens.Add(CreateColumnAliasToken(alias));
                return new NonterminalToken(new Symbol((int)SymbolIndex.select_body, "select_body", SymbolType.Nonterminal), newTokens, false);
            }
        }

        /// <summary>
        /// The first startNameIndex and the last indexFromEnd terminals of sourceName are reused as
        /// they are; inserting at index 0 keeps the trailing ones in source order. The preceding
        /// garbage of the first terminal after the leading ones moves to the new first identifier,
        /// so whitespace before the name survives. Both counts must not exceed the number of
        /// terminals walked.
        /// </summary>
        private static NonterminalToken CreateObjectName(ObjectName objectName, NonterminalToken sourceName,
            bool quoteObjectName, int startNameIndex, int indexFromEnd)
        {
            List<Token> before = new List<Token>();
            TerminalToken current = sourceName.LeftmostTerminal;
            while (startNameIndex > 0)
            {
                before.Add(current);
                startNameIndex--;
                current = current.NextTerminal;
            }
            GarbageContainer beginGarbage = current.PrecedingGarbage;

            List<Token> after = new List<Token>();
            current = sourceName.RightmostTerminal;
            while (indexFromEnd > 0)
            {
                after.Insert(0, current);
                indexFromEnd--;
                current = current.PreviousTerminal;
            }

            return CreateObjectName(objectName, quoteObjectName, before, after, beginGarbage);
        }

        /// <summary>
        /// Layout under one object_name node: the preceded tokens, then one object_name_base per
        /// name part separated by "." terminals, then the following tokens. Example: parts dbo and
        /// t give base(dbo), ".", base(t). garbageContainer is applied to the first identifier
        /// only.
        /// </summary>
        private static NonterminalToken CreateObjectName(ObjectName objectName, bool quoteObjectName, 
            IEnumerable<Token> precededTokens, IEnumerable<Token> followingTokens, GarbageContainer garbageContainer)
        {
            IEnumerable<string> nameParts = ConvertObjectNameToList(objectName, quoteObjectName);
            SimpleArray<Token> tokens = new SimpleArray<Token>();
            if (precededTokens != null)
            {
                foreach (Token precededToken in precededTokens)
                {
                    tokens.Add(precededToken);
                }
            }

            bool addDot = false;
            foreach (string part in nameParts)
            {
                Token token = new TerminalToken(
                    new Symbol((int)SymbolIndex.identifier, "identifier", SymbolType.Terminal),
                    part, new Location(),
                    new GarbageContainer());
                if (garbageContainer != null)
                {
                    token.PrecedingGarbage.Initialize(garbageContainer);
                    // Cleared after first use, so later parts start with empty garbage.
                    garbageContainer = null;
                }

                SimpleArray<Token> nameToken = new SimpleArray<Token>();
                nameToken.Add(token);
                Token objectToken = new NonterminalToken(new Symbol((int)SymbolIndex.object_name_base, "object_name_base", SymbolType.Nonterminal),
                    nameToken, false);
                if (addDot)
                {
                    tokens.Add(new TerminalToken(
                        new Symbol((int)SymbolIndex.separator_dot, ".", SymbolType.Terminal),
                        ".", new Location(),
                        new GarbageContainer()));
                }
                else
                {
                    addDot = true;
                }
                tokens.Add(objectToken);
            }

            if (followingTokens != null)
            {
                foreach (Token followingToken in followingTokens)
                {
                    tokens.Add(followingToken);
                }
            }

            return new NonterminalToken(
                new Symbol((int)SymbolIndex.object_name, "object_name", SymbolType.Nonterminal),
                tokens,
                false);
        }

        /// <summary>
        /// True when the select body already has a column_alias child. It is also true when its
        /// select_source has either assignment token among the tokens found by
        /// FindTokensNonRecursive. In both cases RenameColumn adds no alias.
        /// </summary>
        private static bool ExistColumnAlias(NonterminalToken selectBody)
        {
            if (selectBody.FindTokenNonRecursive((int)SymbolIndex.column_alias) != null)
            {
                return true;
            }

            List<Token> tokenLeftValues = (selectBody.FindTokenNonRecursive((int)SymbolIndex.select_source) as NonterminalToken)?.FindTokensNonRecursive((int)SymbolIndex.separator_assignment,
                    (int)SymbolIndex.symbol_assignment);
            if (tokenLeftValues?.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks the tree without recursion, using the parents and indexes arrays as an explicit
        /// stack; TokenHelper.PushLevel and PopLevel move currentRoot and currentIndex through
        /// their ref arguments.
        /// </summary>
        private static void FindTokens(NonterminalToken root, ICollection<int> symbolIds,
            ICollection<int> enter, ICollection<int> notEnter, ICollection<Token> result)
        {
            SimpleArray<NonterminalToken> parents = new SimpleArray<NonterminalToken>();
            SimpleArray<int> indexes = new SimpleArray<int>();
            NonterminalToken currentRoot = root;
            int currentIndex = 0;
            while (true)
            {
                if (currentIndex < currentRoot.Tokens.Length)
                {
                    Token token = currentRoot.Tokens[currentIndex];
                    // Matching happens before the decision to descend, so a nonterminal can be
                    // returned and also searched.
                    if (symbolIds.Contains(token.Symbol.Index))
                    {
                        result.Add(token);
                    }

                    if (token.IsNonterminal)
                    {
                        if (enter == null || enter.Contains(token.Symbol.Index))
                        {
                            if ((notEnter == null || !notEnter.Contains(token.Symbol.Index)) &&
                                TokenHelper.PushLevel(ref currentRoot, ref currentIndex, parents, indexes, TreeWalkingType.WalkAsIs))
                            {
                                continue;
                            }
                        }
                    }
                }

                // The walk ends once the current level is exhausted and no saved parent level
                // remains.
                if (currentIndex >= currentRoot.Tokens.Length && parents.Length == 0)
                {
                    return;
                }
                else
                {
                    if (!TokenHelper.PopLevel(ref currentRoot, ref currentIndex, parents, indexes, TreeWalkingType.WalkAsIs))
                    {
                        currentIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// Collects comment terminals from the right end inward, nearest the end first, stopping at
        /// the first non-comment or at the leftmost terminal. Returns null when there are none,
        /// which CreateObjectName treats as nothing to add.
        /// </summary>
        private static IEnumerable<Token> GetEndComments(NonterminalToken token)
        {
            List<Token> result = new List<Token>();
            TerminalToken current = token.RightmostTerminal;
            TerminalToken left = token.LeftmostTerminal;
            while (current != null)
            {
                if (!(current is CommentToken))
                {
                    break;
                }
                result.Add(current);
                if (current == left)
                {
                    break;
                }
                current = current.PreviousTerminal;
            }

            if (result.Count == 0)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Collects comment terminals from the left end in source order, stopping at the first
        /// non-comment or at the rightmost terminal. Returns null when there are none.
        /// </summary>
        private static IEnumerable<Token> GetStartComments(NonterminalToken token)
        {
            List<Token> result = new List<Token>();
            TerminalToken current = token.LeftmostTerminal;
            TerminalToken right = token.RightmostTerminal;
            while (current != null)
            {
                if (!(current is CommentToken))
                {
                    break;
                }
                result.Add(current);
                if (current == right)
                {
                    break;
                }
                current = current.NextTerminal;
            }

            if (result.Count == 0)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Requires the six-level chain ending in select_body, one level more than IsTopColumn;
        /// RenameColumn uses it to decide whether an alias is needed.
        /// </summary>
        private static bool ObjectNameIsTopColumnName(Token objectToken)
        {
            return CheckParent(objectToken, new int[]
            {
                (int)SymbolIndex.expression, (int)SymbolIndex.mult_expression, (int)SymbolIndex.add_expression,
                (int)SymbolIndex.all_expression, (int)SymbolIndex.select_source, (int)SymbolIndex.select_body
            });
        }
        #endregion

    }
}
