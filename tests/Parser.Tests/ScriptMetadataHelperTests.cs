using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.ScriptMetadata.Internal;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using Xunit;
using TreeHelper = SelsaRen.Common.ScriptMetadata.Helpers.ParsedTreeHelper;

namespace Parser.Tests
{
    /// <summary>
    /// 050's helpers below the parser: type names as the loaders read them, the usage counts the
    /// DROP loader checks, and the token search the loaders walk their trees with.
    /// </summary>
    public class ScriptMetadataHelperTests
    {
        [Fact]
        public void GetSqlDataType_FloatUpTo24IsReal_AndFloat53StaysFloat()
        {
            var source = new MetadataSource("");

            Assert.Equal("real", SqlDataType.GetSqlDataType("float(24)", source).Name);
            Assert.Equal("float", SqlDataType.GetSqlDataType("float(53)", source).Name);
        }

        [Fact]
        public void ObjectUsageStore_CaseInsensitiveSource_CountsNamesThatDifferOnlyInCase_AsOne()
        {
            var store = new DataObjectsStore(new MetadataSource(""));
            var usages = new ObjectUsageStore(store);

            usages.AddUsage(SqlTypes.Table, "dbo", "Orders");
            usages.AddUsage(SqlTypes.Table, "dbo", "orders");

            // the first use counts 0, so a second use of the same table counts 1
            Assert.Equal(1, usages.GetUsageCount(SqlTypes.Table, "dbo", "ORDERS"));
        }

        [Fact]
        public void FindTokens_WithSubItems_GivesAMatchingChildOnce()
        {
            var inner = new NonterminalToken(new Symbol(8, "inner", SymbolType.Nonterminal));
            var children = new SimpleArray<Token>();
            children.Add(inner);
            var match = new NonterminalToken(new Symbol(7, "match", SymbolType.Nonterminal), children);
            var top = new SimpleArray<Token>();
            top.Add(match);
            var root = new NonterminalToken(new Symbol(1, "root", SymbolType.Nonterminal), top);

            var found = TreeHelper.FindTokens(root, 7, true);

            Assert.Single(found);
            Assert.Same(match, found[0]);
        }
    }
}
