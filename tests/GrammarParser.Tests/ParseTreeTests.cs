using System;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using Xunit;

namespace GrammarParser.Tests
{
    /// <summary>
    /// The grammar tables (MsSql.cgt, Expression.cgt) are not in the repository, so no text can be
    /// tokenized or parsed here. These tests build the trees the parser builds from its reductions
    /// (children added in source order, comments before the child they precede, then Bind) and
    /// run the engine's own code on them.
    /// </summary>
    public class ParseTreeTests
    {
        const string Source = "SELECT a, /*c*/ b\r\n  FROM t  ";

        readonly TerminalToken m_select, m_a, m_comma, m_b, m_from, m_t;
        readonly CommentToken m_comment;
        readonly NonterminalToken m_root, m_list, m_itemA, m_itemB, m_empty;

        public ParseTreeTests()
        {
            m_select = Terminal(10, "SELECT", "", 0);
            m_a = Terminal(829, "a", " ", 7);
            m_comma = Terminal(4, ",", "", 8);
            m_comment = new CommentToken(new Symbol(5, "Comment Start", SymbolType.CommentBlock), "/*c*/", new Location(10, 0, 10), new GarbageContainer(" "));
            m_b = Terminal(829, "b", " ", 16);
            m_from = Terminal(20, "FROM", "\r\n  ", 21);
            m_t = new TerminalToken(new Symbol(829, "identifier", SymbolType.Terminal), "t", new Location(26, 1, 7), new GarbageContainer(" "), new GarbageContainer("  "));

            m_itemA = Nonterminal(102, m_a);
            m_itemB = Nonterminal(102, m_b);
            m_list = Nonterminal(101, m_itemA, m_comma, m_comment, m_itemB);
            m_empty = Nonterminal(103);
            m_root = Nonterminal(100, m_select, m_list, m_from, m_t, m_empty);

            TokenHelper.Bind(m_root, null, null);
        }

        [Fact]
        public void Bind_TreeFromReductions_RebuildsSourceAndLinksTheTerminals()
        {
            Assert.Equal(Source, m_root.TextWithGarbage);

            TerminalToken[] chain = { m_select, m_a, m_comma, m_comment, m_b, m_from, m_t };
            for (int i = 0; i < chain.Length; i++)
            {
                Assert.Same(i > 0 ? chain[i - 1] : null, chain[i].PreviousTerminal);
                Assert.Same(i < chain.Length - 1 ? chain[i + 1] : null, chain[i].NextTerminal);
            }

            Assert.Same(m_root, m_list.Parent);
            Assert.Same(m_from, m_list.Next);
            Assert.Same(m_select, m_list.Previous);
            Assert.Same(m_itemB, m_comma.NextNonComment());
            Assert.Same(m_root, m_a.FindParent(100));

            // The empty last child has no terminals, so the rightmost terminal is the one before it.
            Assert.Same(m_select, m_root.LeftmostTerminal);
            Assert.Same(m_t, m_root.RightmostTerminal);
            Assert.Same(m_b, m_list.RightmostTerminalNonComment);
            Assert.Equal("  ", m_t.FollowingGarbage.Text);
            Assert.Same(m_b.PrecedingGarbage, m_comment.FollowingGarbage);

            Assert.Equal("a, /*c*/ b", m_list.Text);
            Assert.Equal("a,b", m_list.TextNonGarbageNonComment);
            Assert.Equal(" a, b", m_list.TextWithGarbageNonComment);
            Assert.Equal(7, m_list.Location.Position);
        }

        [Fact]
        public void FindTokens_SearchesDepthFirstWithinTheEnterLimits()
        {
            Assert.Equal(new Token[] { m_itemA, m_itemB }, m_root.FindTokens(102));
            Assert.Null(m_root.FindTokenNonRecursive(102));
            Assert.Same(m_list, m_root.FindTokenNonRecursive(103, 101));
            Assert.Same(m_a, m_root.FindToken(829));
            Assert.Empty(m_root.FindTokens(new[] { 102 }, null, new[] { 101 }));
            Assert.Equal(new Token[] { m_a, m_b, m_t }, m_root.FindTokens(new[] { 829 }, new[] { 101, 102 }, null));
            Assert.Equal(new[] { m_select, m_a, m_comma, m_comment, m_b, m_from, m_t }, m_root.FindTerminals());
        }

        [Fact]
        public void IsFirstInString_AfterLineBreakCommaOrNothing()
        {
            Assert.True(m_select.IsFirstInString);
            Assert.False(m_a.IsFirstInString);
            Assert.True(m_comment.IsFirstInString);
            Assert.False(m_b.IsFirstInString);
            Assert.True(m_from.IsFirstInString);
            Assert.False(m_list.IsFirstInString);
        }

        [Fact]
        public void EditingTheTree_KeepsTheTextAndTheTerminalChain()
        {
            m_list.RemoveToken(m_comment, true);

            Assert.Equal("SELECT a,  b\r\n  FROM t  ", m_root.TextWithGarbage);
            Assert.Same(m_b, m_comma.NextTerminal);
            Assert.Same(m_comma, m_b.PreviousTerminal);
            Assert.Null(m_comment.Parent);

            var clone = (CommentToken)m_comment.Clone();
            m_list.InsertToken(m_comma, clone, true);
            Assert.Equal("SELECT a, /*c*/  b\r\n  FROM t  ", m_root.TextWithGarbage);
            Assert.Same(clone, m_comma.NextTerminal);
            Assert.Same(m_b, clone.NextTerminal);

            // Removing the last terminal hands its trailing garbage to the one before it.
            m_root.RemoveToken(m_t, false);
            Assert.Equal("SELECT a, /*c*/  b\r\n  FROM  ", m_root.TextWithGarbage);
            Assert.Same(m_from, m_root.RightmostTerminal);
            Assert.True(m_from.IsLastToken);
        }

        [Fact]
        public void ReplaceTokens_FillingTheEmptyLastChild_LinksAfterTheLastTerminal()
        {
            var u = Terminal(829, "u", " ", 29);
            var tokens = new SimpleArray<Token>();
            tokens.Add(u);
            m_empty.ReplaceTokens(tokens);

            Assert.Same(m_t, u.PreviousTerminal);
            Assert.Null(u.NextTerminal);
            Assert.Null(m_select.PreviousTerminal);
        }

        [Fact]
        public void Garbage_RunsOfWhitespaceOnly()
        {
            var garbage = new GarbageContainer("\r\n\t  ");
            Assert.True(garbage.IsContainLineBreak());
            Assert.Equal("  ", m_from.StringIndent);

            garbage.ClearExceptLineBreak();
            Assert.Equal("\r\n", garbage.Text);
            Assert.Equal(2, garbage.Garbages.Length);

            garbage.Garbages.Add(new GarbageCharSequence(GarbageType.Whitespace, 4));
            Assert.Equal("\r\n    ", garbage.Text);

            var exception = Assert.Throws<InvalidArgumentException>(() => new GarbageCharSequence('x', 1));
            Assert.Equal("Wrong character in FA-Table with index: x", exception.Message);
        }

        [Fact]
        public void Grammar_WithoutItsEmbeddedTables_FailsToLoad()
        {
            Assert.Throws<ArgumentNullException>(() => new Grammar(GrammarType.MsSql, false));
            Assert.Throws<ArgumentNullException>(() => new Grammar(GrammarType.Expression, false));
        }

        static TerminalToken Terminal(int index, string text, string precedingGarbage, int position)
        {
            return new TerminalToken(new Symbol(index, text, SymbolType.Terminal), text, new Location(position, 0, position), new GarbageContainer(precedingGarbage));
        }

        static NonterminalToken Nonterminal(int index, params Token[] children)
        {
            var token = new NonterminalToken(new Symbol(index, "n" + index, SymbolType.Nonterminal));
            token.Tokens.Add(children);
            return token;
        }
    }
}
