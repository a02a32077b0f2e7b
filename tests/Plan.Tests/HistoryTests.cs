using System;
using System.Linq;
using System.Threading;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ViewModel;
using Xunit;

namespace Plan.Tests
{
    public class HistoryTests
    {
        const string HashJoinPlan = @"<?xml version=""1.0"" encoding=""utf-16""?>
<ShowPlanXML xmlns=""http://schemas.microsoft.com/sqlserver/2004/07/showplan"" Version=""1.5"" Build=""15.0.2000.5"">
 <BatchSequence><Batch><Statements>
  <StmtSimple StatementText=""SELECT * FROM dbo.Orders o JOIN dbo.Customers c ON c.Id = o.CustomerId"" StatementId=""1"" StatementCompId=""1"" StatementType=""SELECT"" StatementSubTreeCost=""0.05"" StatementEstRows=""10"">
   <QueryPlan DegreeOfParallelism=""1"">
    <RelOp NodeId=""0"" PhysicalOp=""Hash Match"" LogicalOp=""Inner Join"" EstimateRows=""10"" EstimateIO=""0"" EstimateCPU=""0.01"" AvgRowSize=""50"" EstimatedTotalSubtreeCost=""0.05"" Parallel=""0"" EstimateRebinds=""0"" EstimateRewinds=""0"">
     <OutputList/>
     <Hash>
      <HashKeysBuild><ColumnReference Database=""[db]"" Schema=""[dbo]"" Table=""[Customers]"" Alias=""[c]"" Column=""Id""/></HashKeysBuild>
      <HashKeysProbe><ColumnReference Database=""[db]"" Schema=""[dbo]"" Table=""[Orders]"" Alias=""[o]"" Column=""CustomerId""/></HashKeysProbe>
      <RelOp NodeId=""1"" PhysicalOp=""Clustered Index Scan"" LogicalOp=""Clustered Index Scan"" EstimateRows=""5"" EstimateIO=""0.003"" EstimateCPU=""0.0001"" AvgRowSize=""20"" EstimatedTotalSubtreeCost=""0.02"" Parallel=""0"" EstimateRebinds=""0"" EstimateRewinds=""0"">
       <OutputList/>
       <IndexScan Ordered=""0""><Object Database=""[db]"" Schema=""[dbo]"" Table=""[Customers]"" Index=""[PK_Customers]"" Alias=""[c]""/></IndexScan>
      </RelOp>
      <RelOp NodeId=""2"" PhysicalOp=""Clustered Index Scan"" LogicalOp=""Clustered Index Scan"" EstimateRows=""10"" EstimateIO=""0.003"" EstimateCPU=""0.0001"" AvgRowSize=""30"" EstimatedTotalSubtreeCost=""0.02"" Parallel=""0"" EstimateRebinds=""0"" EstimateRewinds=""0"">
       <OutputList/>
       <IndexScan Ordered=""0""><Object Database=""[db]"" Schema=""[dbo]"" Table=""[Orders]"" Index=""[PK_Orders]"" Alias=""[o]""/></IndexScan>
      </RelOp>
     </Hash>
    </RelOp>
   </QueryPlan>
  </StmtSimple>
 </Statements></Batch></BatchSequence>
</ShowPlanXML>";

        [Fact]
        public void Opened_plan_gives_its_statements_with_plan_diagram_and_join_diagram()
        {
            var history = new HistoryViewModel { SqlPlanXml = HashJoinPlan };

            history.LoadSqlPlan(CancellationToken.None);

            Assert.True(history.IsPlanLoaded);
            var statement = Assert.Single(history.StatmentsViewModel);
            Assert.Same(statement, history.SelectedStatment);
            Assert.Equal("Estimated", history.Type);
            Assert.Equal(new[] { "SELECT", "Hash Match", "Clustered Index Scan", "Clustered Index Scan" }, statement.QueryPlanUserControlVM.ExecutionPlan.Nodes.Select(n => n.Name));

            // the hash keys join the build table (Customers) to the probe table (Orders)
            var join = statement.JoinDiagramControlVm.JoinDiagram;
            Assert.True(statement.JoinDiagramControlVisible);
            Assert.Equal(new[] { "[Customers] as [c]", "[Orders] as [o]" }, join.Nodes.Select(n => n.Name));
            var arrow = Assert.Single(join.Connections);
            Assert.Same(join.Nodes[0], arrow.SourceConnector.ParentNode);
            Assert.Same(join.Nodes[1], arrow.DestConnector.ParentNode);
            Assert.True(join.Nodes[1].X > join.Nodes[0].X);
        }

        [Fact]
        public void Plan_comparison_opens_both_plans_and_pairs_the_operators_on_the_same_object()
        {
            // the second plan reads the orders through another index
            var comparison = new PlanComparisonViewModel(HashJoinPlan, HashJoinPlan.Replace("[PK_Orders]", "[IX_Orders_Customer]"));

            Assert.True(comparison.Initialize());
            comparison.HighlightNodes(true);

            var top = comparison.TopHistoryViewModel.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes.Where(n => n.Name == "Clustered Index Scan").ToList();
            var bottom = comparison.BottomHistoryViewModel.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes.Where(n => n.Name == "Clustered Index Scan").ToList();
            Assert.Equal(2, bottom.Count);
            Assert.Same(bottom[0], top[0].SimilarNode);
            Assert.Null(top[1].SimilarNode);
            Assert.Null(bottom[1].SimilarNode);
            Assert.True(top[0].HighlightSimilar);
        }

        [Fact]
        public void Stretching_a_plan_laid_out_on_one_row_keeps_its_nodes_on_that_row()
        {
            var history = new HistoryViewModel { SqlPlanXml = HashJoinPlan };
            history.LoadSqlPlan(CancellationToken.None);
            var nodes = history.SelectedStatment.QueryPlanUserControlVM.ExecutionPlan.Nodes;
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].X = 150 * i;
                nodes[i].Y = 0;
            }

            SelsaRen.QueryExecutionPlan.ViewModel.Layout.ExecutionPlanLayoutProvider.StreachFlaterNodes(nodes, history.SelectedStatment, 0, 1, 0, 1);

            Assert.All(nodes, n => Assert.Equal(0, n.Y));
            Assert.Equal(550, nodes.Last().X, 6);
        }

        [Fact]
        public void Query_text_loses_its_comments_but_not_the_statement_between_them()
        {
            var history = new HistoryViewModel { SqlPlanXml = HashJoinPlan };
            history.LoadSqlPlan(CancellationToken.None);
            var statement = history.SelectedStatment;

            statement.QueryText = "/* orders */ SELECT * FROM dbo.Orders /* all rows */";

            Assert.Equal(" SELECT * FROM dbo.Orders ", statement.QueryText);
        }

        [Fact]
        public void Unreadable_plan_is_not_loaded()
        {
            var history = new HistoryViewModel { SqlPlanXml = "<ShowPlanXML" };

            history.LoadSqlPlan(CancellationToken.None);

            Assert.False(history.IsPlanLoaded);
            Assert.Empty(history.StatmentsViewModel);
        }

        [Fact]
        public void Trace_rows_are_read_into_events_of_class_text_and_nesting_level()
        {
            var rows = new SelsaRen.QueryExecutionPlan.DataModel.QueryExecution.TraceDataList();
            var completed = new System.Collections.Generic.List<SelsaRen.QueryExecutionPlan.DataModel.QueryExecution.TraceEvent>();
            var texts = new System.Collections.Generic.List<string>();
            rows.EventCompleted += (s, e) => completed.Add(e.Arg);
            rows.EventTextDataReady += (s, e) => texts.Add(e.Arg.Text);

            SelsaRen.QueryExecutionPlan.DataModel.QueryExecution.TraceData Row(int column, byte[] data) =>
                new SelsaRen.QueryExecutionPlan.DataModel.QueryExecution.TraceData { columnid = column, length = data.Length, data = data };

            rows.Add(Row(27, BitConverter.GetBytes(40)));
            rows.Add(Row(1, System.Text.Encoding.Unicode.GetBytes("SELECT 1")));
            rows.Add(Row(29, BitConverter.GetBytes(2)));
            Assert.Empty(completed);
            rows.Add(Row(27, BitConverter.GetBytes(41)));

            // an event is complete once the next one starts
            var first = Assert.Single(completed);
            Assert.Equal(40, first.Type);
            Assert.Equal("SELECT 1", first.Text);
            Assert.Equal(2, first.NestLevel);
            Assert.Equal(new[] { "SELECT 1" }, texts);
            Assert.Equal(4, rows.Count);
        }

        [Fact]
        public void Query_history_takes_its_title_and_ranking_columns_from_the_view_model_texts()
        {
            var queryHistory = new QueryHistoryViewModel();

            Assert.Equal("Query Performance", queryHistory.Title);
            Assert.Equal("Execution count", queryHistory.SelectedCategory.Caption);
            Assert.Equal(8, queryHistory.FilterCategories.Count);
        }

        [Fact]
        public void The_plan_viewer_has_no_licensed_product_and_is_refused()
        {
            var error = Assert.Throws<TypeInitializationException>(() => PlanProductInfo.Instance);
            Assert.IsType<InvalidOperationException>(error.GetBaseException());
        }
    }
}
