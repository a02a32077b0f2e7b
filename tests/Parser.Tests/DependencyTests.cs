using System.Linq;
using System.Text;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Dependency.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using Xunit;

namespace Parser.Tests
{
    /// <summary>
    /// The grammar tables are missing, so no script can be parsed here. These tests hand the dependency
    /// finder the statement trees that the parser builds, with the grammar's symbol numbers that the
    /// finder reads (2271 script, 2478 statement, 2001 CREATE SYNONYM, 2398 object name).
    /// </summary>
    public class DependencyTests
    {
        [Fact]
        public void FindDependency_CreateSynonym_RecordsTheSynonymAndItsTarget()
        {
            var db = new DatabaseInfo("srv", "db1", "dbo", false);
            var finder = new DependenciesFinder(db, false, false);

            NonterminalToken statement = CreateSynonym("sales", "Orders2", "Orders", line: 0);

            finder.FindDependency(statement);

            ParsedObject synonym = db.TempParsedObjectList.Cast<ParsedObject>().Single();
            Assert.Equal(ItemClass.Synonym, synonym.ObjectType);
            Assert.Equal("sales", synonym.SchemaName);
            Assert.Equal("Orders2", synonym.ObjectName);
            Dependency target = synonym.Dependencies.Single();
            Assert.Equal("sales", target.SchemaName);
            Assert.Equal("Orders", target.ObjectName);
        }

        [Fact]
        public void FindDependency_OwnerCommentBeforeTheCreate_GivesTheObjectItsRealName()
        {
            var db = new DatabaseInfo("srv", "db1", "dbo", false);
            var finder = new DependenciesFinder(db, false, false);
            // The scripter writes the owner comment above each CREATE; the parser hands block comments to the finder.
            finder.TechnicalComments.AddComments("/*@@objectName:[sales].[Orders Archive]*/", new Location(0, 0, 0));

            finder.FindDependency(CreateSynonym("sales", "Orders2", "Orders", line: 1));

            ParsedObject synonym = db.TempParsedObjectList.Cast<ParsedObject>().Single();
            Assert.Equal("sales", synonym.SchemaName);
            Assert.Equal("Orders Archive", synonym.ObjectName);
        }

        [Fact]
        public void FunctionCallsWithMoreParameters_AreNotEqual()
        {
            var one = new FunctionNode("dbo.f", new[] { new ConstantNode("1", ExpressionConstantType.Integer) }, null);
            var two = new FunctionNode("dbo.f", new[] { new ConstantNode("1", ExpressionConstantType.Integer), new ConstantNode("2", ExpressionConstantType.Integer) }, null);

            Assert.False(one.Equals(two));
        }

        [Fact]
        public void XmlTypeWithSchemaCollection_WritesTheKeywordAndTheCollectionApart()
        {
            Assert.Equal("[XML](CONTENT [dbo].[Orders])", SqlTypeNode.CreateXMLSqlTypeNode("content", "dbo.Orders").Expression);
        }

        [Fact]
        public void ExcludedSchema_OfADatabaseQualifiedCreatedTable_LeavesTwoDots()
        {
            var create = new NonterminalToken(new Symbol(2000, "create_table", SymbolType.Nonterminal));
            create.Tokens.Add(new Token[] { Terminal(1, "CREATE", 0), Terminal(2, "TABLE", 7),
                Nonterminal(2398, Terminal(829, "db1", 13), Terminal(21, ".", 16, ""), Terminal(829, "sales", 17, ""), Terminal(21, ".", 22, ""), Terminal(829, "Orders", 23, "")) });
            NonterminalToken script = Nonterminal(2271, create);
            TokenHelper.Bind(script, null, null);
            var result = new StringBuilder();
            bool allowProcess = true;

            HandlingObjectNameHelper.ProcessQuery(ref result, script, new ObjectNameHandlingParameters { Including = IncludingType.Exclude }, ref allowProcess);

            Assert.Equal("CREATE TABLE db1..Orders", result.ToString());
        }

        static NonterminalToken CreateSynonym(string schema, string name, string target, int line)
        {
            NonterminalToken statement = Nonterminal(2271, Nonterminal(2478,
                Nonterminal(2001,
                    Terminal(1, "CREATE", 0, "", line), Terminal(2, "SYNONYM", 7, " ", line),
                    Nonterminal(2398, Terminal(829, schema, 15, " ", line), Terminal(3, ".", 20, "", line), Terminal(829, name, 21, "", line)),
                    Terminal(4, "FOR", 29, " ", line),
                    Nonterminal(2398, Terminal(829, schema, 33, " ", line), Terminal(3, ".", 38, "", line), Terminal(829, target, 39, "", line)))));
            TokenHelper.Bind(statement, null, null);
            return statement;
        }

        static TerminalToken Terminal(int index, string text, int position, string precedingGarbage = " ", int line = 0)
        {
            return new TerminalToken(new Symbol(index, text, SymbolType.Terminal), text, new Location(position, line, position), new GarbageContainer(position == 0 ? "" : precedingGarbage));
        }

        static NonterminalToken Nonterminal(int index, params Token[] children)
        {
            var token = new NonterminalToken(new Symbol(index, "n" + index, SymbolType.Nonterminal));
            token.Tokens.Add(children);
            return token;
        }
    }
}
