using System.Linq;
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

            NonterminalToken statement = Nonterminal(2271, Nonterminal(2478,
                Nonterminal(2001,
                    Terminal(1, "CREATE", 0), Terminal(2, "SYNONYM", 7),
                    Nonterminal(2398, Terminal(829, "sales", 15), Terminal(3, ".", 20, ""), Terminal(829, "Orders2", 21, "")),
                    Terminal(4, "FOR", 29),
                    Nonterminal(2398, Terminal(829, "sales", 33), Terminal(3, ".", 38, ""), Terminal(829, "Orders", 39, "")))));
            TokenHelper.Bind(statement, null, null);

            finder.FindDependency(statement);

            ParsedObject synonym = db.TempParsedObjectList.Cast<ParsedObject>().Single();
            Assert.Equal(ItemClass.Synonym, synonym.ObjectType);
            Assert.Equal("sales", synonym.SchemaName);
            Assert.Equal("Orders2", synonym.ObjectName);
            Dependency target = synonym.Dependencies.Single();
            Assert.Equal("sales", target.SchemaName);
            Assert.Equal("Orders", target.ObjectName);
        }

        static TerminalToken Terminal(int index, string text, int position, string precedingGarbage = " ")
        {
            return new TerminalToken(new Symbol(index, text, SymbolType.Terminal), text, new Location(position, 0, position), new GarbageContainer(position == 0 ? "" : precedingGarbage));
        }

        static NonterminalToken Nonterminal(int index, params Token[] children)
        {
            var token = new NonterminalToken(new Symbol(index, "n" + index, SymbolType.Nonterminal));
            token.Tokens.Add(children);
            return token;
        }
    }
}
