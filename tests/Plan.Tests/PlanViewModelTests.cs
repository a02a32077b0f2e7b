using System.Linq;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.DataReader;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using Xunit;

namespace Plan.Tests
{
    public class PlanViewModelTests
    {
        static BaseStmtInfoViewModel Build(ExecutionPlanMode mode)
        {
            var plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(ShowPlanTests.Plan);
            return new BaseStmtInfoViewModel(plan.Items[0], new ExecutionPlanOptions { Mode = mode });
        }

        [Fact]
        public void Statement_view_model_lists_operators_costs_warnings_and_missing_indexes()
        {
            var vm = Build(ExecutionPlanMode.Actual);

            var stmt = Assert.IsType<StmtSimpleViewModel>(vm.Root.FirstChild);
            Assert.Equal("SELECT", stmt.Name);
            Assert.True(stmt.HasWarnings);

            var ops = vm.Root.AllChildren.OfType<RelOpViewModel>().ToList();
            Assert.Equal(new[] { "Nested Loops", "Clustered Index Scan", "Clustered Index Seek" }, ops.Select(o => o.Name));
            Assert.Equal("Inner Join", ops[0].LogicalOperationName);
            Assert.Same(ops[0], stmt.FirstChild);
            Assert.Equal(new[] { 1, 2 }, ops[0].NextItems.Select(n => n.NodeId.Value));

            Assert.Equal(0.0132, vm.SubTreeCost, 6);
            Assert.Equal(0.0032 / 0.0132, ops[1].Cost, 6);
            Assert.Equal(0.01 / 0.0132, ops[2].Cost, 6);
            Assert.Equal(1.0, ops.Sum(o => o.Cost), 6);

            Assert.True(vm.HasMissingIndex);
            Assert.StartsWith("MISSING INDEX ( Impact 87.5)", vm.MissingIndexGroup);
            Assert.Contains("[dbo].[Orders]", vm.MissingIndexGroup);

            var seekProps = ops[2].ToolTipViewModel.PropertiesFromModel;
            Assert.Equal("[Customers].[PK_Customers]", seekProps.Single(p => p.Name == "Object").Value);
            Assert.Equal(0.01, (double)seekProps.Single(p => p.Name == "EstimatedOpCost").Value, 6);
            Assert.Equal(7UL, ops[0].ToolTipViewModel.HeaderProperties.Single(p => p.Name == "ActualRows").Value);
        }

        [Fact]
        public void Collapsing_hides_the_operators_below_and_expanding_shows_them()
        {
            var vm = Build(ExecutionPlanMode.Actual);
            var top = (RelOpViewModel)vm.Root.FirstChild.FirstChild;
            var node = new NodeViewModel(top.Name, top);

            node.CollapseSubNodesCommand.Execute(null);
            Assert.All(top.NextItems, n => Assert.False(n.IsVisible));
            Assert.True(node.CanExpandSubNodes);

            node.ExpandSubNodesCommand.Execute(null);
            Assert.All(top.NextItems, n => Assert.True(n.IsVisible));
            Assert.False(node.CanExpandSubNodes);
        }

        [Fact]
        public void Nodes_of_two_plans_match_on_operator_and_object()
        {
            var a = Build(ExecutionPlanMode.Actual).Root.AllChildren.OfType<RelOpViewModel>().ToList();
            var b = Build(ExecutionPlanMode.Actual).Root.AllChildren.OfType<RelOpViewModel>().ToList();

            Assert.True(new NodeViewModel("a", a[2]).TheSameAs(new NodeViewModel("b", b[2])));
            Assert.False(new NodeViewModel("a", a[1]).TheSameAs(new NodeViewModel("b", b[2])));
        }
        [Fact]
        public void Plan_diagram_joins_each_operator_to_the_item_it_feeds_with_row_weighted_arrows()
        {
            var diagram = ExecutionPlanViewModelManager.CreateExecutionPlanViewModel(Build(ExecutionPlanMode.Actual), new ExecutionPlanOptions());

            Assert.Equal(new[] { "SELECT", "Nested Loops", "Clustered Index Scan", "Clustered Index Seek" }, diagram.Nodes.Select(n => n.Name));
            Assert.Empty(diagram.Nodes[0].OutputConnectors);
            Assert.Equal(2, diagram.Nodes[1].InputConnectors.Count);
            Assert.Equal(3, diagram.Connections.Count);

            var seekArrow = diagram.Nodes[1].InputConnectors[1].AttachedConnections.Single();
            Assert.Same(diagram.Nodes[3], seekArrow.SourceConnector.ParentNode);
            Assert.Equal(3, diagram.Nodes[1].AttachedConnections.Count);

            // arrows in the order scan (10 rows estimated), seek (1 estimated), top operator (7 actual)
            var thickness = diagram.Connections.Select(c => c.Thickness).ToList();
            Assert.Equal(EexPlanConnectionViewModel.MaxThickness, thickness[0], 6);
            Assert.True(thickness[2] > thickness[1]);
            Assert.True(thickness[1] > EexPlanConnectionViewModel.MinThickness);
        }

        static StmtSimpleViewModel BuildStatement(string statementType, string queryPlan)
        {
            var xml = $@"<ShowPlanXML xmlns=""http://schemas.microsoft.com/sqlserver/2004/07/showplan"" Version=""1.5"" Build=""15.0""><BatchSequence><Batch><Statements>
 <StmtSimple StatementText=""stmt"" StatementId=""1"" StatementType=""{statementType}"">{queryPlan}</StmtSimple>
</Statements></Batch></BatchSequence></ShowPlanXML>";
            var vm = new BaseStmtInfoViewModel(ShowPlanXmlParser.LoadXML<ShowPlanXML>(xml).Items[0], new ExecutionPlanOptions { Mode = ExecutionPlanMode.Actual });
            return Assert.IsType<StmtSimpleViewModel>(vm.Root.FirstChild);
        }

        [Fact]
        public void Statement_shows_a_warning_given_only_as_a_flag_and_a_catch_all_icon_by_its_type()
        {
            var stmt = BuildStatement("SELECT", @"<QueryPlan><Warnings NoJoinPredicate=""true""/><RelOp NodeId=""0"" PhysicalOp=""Constant Scan"" LogicalOp=""Constant Scan"" EstimateRows=""1""><ConstantScan/></RelOp></QueryPlan>");
            Assert.True(stmt.HasWarnings);

            Assert.Equal("Cursor_catch_all.png", BuildStatement("OPEN CURSOR", "").ToolTipViewModel.Icon);
            Assert.Equal("Language_construct_catch_all.png", BuildStatement("SET ROWCOUNT", "").ToolTipViewModel.Icon);
        }
    }
}
