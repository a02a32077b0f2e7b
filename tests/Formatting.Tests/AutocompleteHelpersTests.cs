using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Formatting.Tests
{
    public class AutocompleteHelpersTests
    {
        [Fact]
        public void ObjectNameTypedAtTextStart_KeepsItsSchema()
        {
            var helper = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.ObjectNameHelper", true);
            var args = new object[] { "dbo.Ta", 6, null, null };
            helper.GetMethod("GetObjectName", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);

            Assert.Equal("Ta", args[3]);
            Assert.Equal("dbo", args[2].GetType().GetProperty("SchemaName").GetValue(args[2], null));
        }

        [Fact]
        public void DataTypeMethodsOfA2012Server_IncludeTheEarlierVersions()
        {
            var helper = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.DataTypesObjectMethodsHelper", true);
            var methods = (List<string>)helper.GetMethod("GetAllMethods").Invoke(null, new object[] { new DbDescription { ServerVersion = 110 } });

            Assert.Contains("Query", methods);
            Assert.Contains("STArea", methods);
            Assert.Contains("STCurveN", methods);
        }

        [Fact]
        public void NestedRecoveryPointCommittedThenOuterRolledBack_ReplaysEachTerminalOnce()
        {
            // the enumerator replays A, B, C, D from its buffer (the tokenizer behind it is not reached)
            var type = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.TerminalEnumerator", true);
            object enumerator = FormatterServices.GetUninitializedObject(type);
            var buffer = new LinkedList<TerminalToken>();
            foreach (string text in new[] { "A", "B", "C", "D" })
                buffer.AddLast(new TerminalToken(new Symbol(1, text, SymbolType.Terminal), text, new Location(0, 0, 0), new GarbageContainer()));
            type.BaseType.GetField("m_buffer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(enumerator, buffer);
            type.BaseType.GetField("m_recoveryPoints", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(enumerator, new Stack<LinkedList<TerminalToken>>());
            var e = (IEnumerator<TerminalToken>)enumerator;
            System.Action<string> call = name => type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(enumerator, null);

            e.MoveNext();
            call("AddRecoveryPoint");
            e.MoveNext();
            call("AddRecoveryPoint");
            e.MoveNext();
            call("CommitToRecoveryPoint");
            call("RollbackToRecoveryPoint");

            var read = new List<string> { e.Current.Text };
            for (int i = 0; i < 3; i++)
            {
                e.MoveNext();
                read.Add(e.Current.Text);
            }
            Assert.Equal(new[] { "A", "B", "C", "D" }, read);
        }

        [Fact]
        public void TerminalAfterTwoStatementBegins_GoesToTheLaterStatement()
        {
            // statements begin at 0, 10 and 12; the terminal at 15 belongs to the one at 12
            var asm = typeof(FormattingOptions).Assembly;
            var statementType = asm.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement.Statement", true);
            var goType = asm.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement.SplitByGoResult", true);
            var create = statementType.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { goType, typeof(Location) }, null);
            var statements = (System.Collections.IList)System.Activator.CreateInstance(typeof(List<>).MakeGenericType(statementType));
            foreach (int position in new[] { 0, 10, 12 })
                statements.Add(create.Invoke(new object[] { null, new Location(position, 0, position) }));
            var terminals = new List<TerminalToken>();
            foreach (int position in new[] { 0, 15 })
                terminals.Add(new TerminalToken(new Symbol(1, "x", SymbolType.Terminal), "x", new Location(position, 0, position), new GarbageContainer()));

            goType.GetMethod("ProcessStatements", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { statements, terminals });

            var last = (List<TerminalToken>)statementType.GetProperty("Terminals").GetValue(statements[2], null);
            Assert.Equal(new[] { terminals[1] }, last);
        }

        [Fact]
        public void LinesReadPastTheEnd_GiveMinusOne()
        {
            var type = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Types.StringSplitter", true);
            object splitter = System.Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { "a\nb" }, null);
            var readLine = type.GetMethod("ReadLine", BindingFlags.Instance | BindingFlags.NonPublic);

            var read = new List<int>();
            for (int i = 0; i < 3; i++)
                read.Add((int)readLine.Invoke(splitter, null));
            Assert.Equal(new[] { 2, 3, -1 }, read);
        }

        [Fact]
        public void SystemTypesHiddenForAnOlderServer_ShowAgainForANewerOne()
        {
            var assembly = typeof(FormattingOptions).Assembly;
            object types = System.Activator.CreateInstance(assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.CustomHintDataSource", true), true);
            var hints = (System.Collections.IList)types.GetType().GetProperty("Hints", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(types, null);
            hints.Add(System.Activator.CreateInstance(assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Types.Hints.SystemTypeHint", true), "xml", types));
            object source = System.Activator.CreateInstance(assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Types.DataSources.SystemTypeHintDataSource", true),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 90, types }, null);
            var change = source.GetType().GetMethod("ChangeDbDescription");

            change.Invoke(source, new object[] { new DbDescription { ServerVersion = 80 } });
            change.Invoke(source, new object[] { new DbDescription { ServerVersion = 100 } });

            Assert.Single((IEnumerable<object>)source.GetType().GetMethod("GetHints").Invoke(source, null));
        }
    }
}
