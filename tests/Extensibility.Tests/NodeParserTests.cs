using SelsaRen.Common.Extensibility.Utils;
using Xunit;

namespace Extensibility.Tests
{
    public class NodeParserTests
    {
        private sealed class ExplorerNode
        {
            public ExplorerNode(string context)
            {
                Context = context;
            }

            public string Context { get; }
        }

        [Fact]
        public void ATableNodeGivesItsDatabaseSchemaAndNameEvenWithASlashInTheName()
        {
            var parser = new NodeInformationParser(new ExplorerNode(
                "Server[@Name='SRV01']/Database[@Name='Sales''Q1']/Table[@Name='Order/Lines' and @Schema='dbo']"));

            Assert.True(parser.ExtractBasicNodeData());

            Assert.Equal("Table", parser.NodeType);
            Assert.Equal("Sales'Q1", parser.Database);
            Assert.Equal("dbo", parser.Schema);
            Assert.Equal("Order/Lines", parser.Name);
        }

        [Fact]
        public void AFolderNodeIsTypedByItsParentAndFolderType()
        {
            Assert.Equal("Database_Folder_StoredProcedures",
                NodeInformationParser.GetNodeType("Server[@Name='S']/Database[@Name='D']/Folder[@Name='Programmability' and @Type='StoredProcedures']"));
        }

        [Fact]
        public void AnAggregateNodeGivesItsName()
        {
            var parser = new NodeInformationParser(new ExplorerNode(
                "Server[@Name='S']/Database[@Name='D']/UserDefinedAggregate[@Name='Concat' and @Schema='dbo']"));

            Assert.True(parser.ExtractBasicNodeData());

            Assert.Equal("Concat", parser.Name);
        }
    }
}
