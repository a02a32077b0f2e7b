using System.Collections.Generic;
using System.Linq;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.DataReader;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using Xunit;

namespace Plan.Tests
{
    public class ShowPlanTests
    {
        internal const string Plan = @"<?xml version=""1.0"" encoding=""utf-16""?>
<ShowPlanXML xmlns=""http://schemas.microsoft.com/sqlserver/2004/07/showplan"" Version=""1.5"" Build=""15.0.2000.5"">
 <BatchSequence><Batch><Statements>
  <StmtSimple StatementText=""SELECT * FROM dbo.Orders o JOIN dbo.Customers c ON c.Id = o.CustomerId"" StatementId=""1"" StatementCompId=""1"" StatementType=""SELECT"" StatementSubTreeCost=""0.0132"" StatementEstRows=""10"" StatementOptmLevel=""FULL"" StatementOptmEarlyAbortReason=""GoodEnoughPlanFound"">
   <QueryPlan DegreeOfParallelism=""1"" CachedPlanSize=""24"" CompileTime=""2"" CompileCPU=""2"" CompileMemory=""200"">
    <Warnings NoJoinPredicate=""true""><SpillToTempDb SpillLevel=""1"" SpilledThreadCount=""1""/></Warnings>
    <MissingIndexes><MissingIndexGroup Impact=""87.5""><MissingIndex Database=""[db]"" Schema=""[dbo]"" Table=""[Orders]""><ColumnGroup Usage=""EQUALITY""><Column Name=""[CustomerId]"" ColumnId=""2""/></ColumnGroup></MissingIndex></MissingIndexGroup></MissingIndexes>
    <RelOp NodeId=""0"" PhysicalOp=""Nested Loops"" LogicalOp=""Inner Join"" EstimateRows=""10"" EstimateIO=""0"" EstimateCPU=""0.0001"" AvgRowSize=""50"" EstimatedTotalSubtreeCost=""0.0132"" Parallel=""0"" EstimateRebinds=""0"" EstimateRewinds=""0"">
     <OutputList><ColumnReference Table=""[Orders]"" Column=""Id""/></OutputList>
     <RunTimeInformation><RunTimeCountersPerThread Thread=""0"" ActualRows=""7"" ActualExecutions=""1"" ActualElapsedms=""3"" ActualCPUms=""2""/></RunTimeInformation>
     <NestedLoops Optimized=""0"">
      <OuterReferences><ColumnReference Column=""CustomerId""/></OuterReferences>
      <RelOp NodeId=""1"" PhysicalOp=""Clustered Index Scan"" LogicalOp=""Clustered Index Scan"" EstimateRows=""10"" EstimateIO=""0.003"" EstimateCPU=""0.0001"" AvgRowSize=""20"" EstimatedTotalSubtreeCost=""0.0032"" Parallel=""0"" EstimateRebinds=""0"" EstimateRewinds=""0"">
       <OutputList/>
       <IndexScan Ordered=""0""><Object Database=""[db]"" Schema=""[dbo]"" Table=""[Orders]"" Index=""[PK_Orders]""/></IndexScan>
      </RelOp>
      <RelOp NodeId=""2"" PhysicalOp=""Clustered Index Seek"" LogicalOp=""Clustered Index Seek"" EstimateRows=""1"" EstimateIO=""0.003"" EstimateCPU=""0.0001"" AvgRowSize=""30"" EstimatedTotalSubtreeCost=""0.01"" Parallel=""0"" EstimateRebinds=""9"" EstimateRewinds=""0"">
       <OutputList/>
       <IndexScan Ordered=""1"" ScanDirection=""FORWARD""><Object Table=""[Customers]"" Index=""[PK_Customers]""/></IndexScan>
      </RelOp>
     </NestedLoops>
    </RelOp>
   </QueryPlan>
  </StmtSimple>
  <StmtSimple StatementText=""SELECT 1"" StatementId=""2"" StatementType=""SELECT WITHOUT QUERY""/>
 </Statements></Batch></BatchSequence>
</ShowPlanXML>";

        [Fact]
        public void LoadXML_reads_statements_operators_costs_and_warnings()
        {
            var plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(Plan);

            Assert.Equal("15.0.2000.5", plan.Build);
            Assert.Equal(2, plan.Items.Length);
            var stmt = Assert.IsType<StmtSimpleType>(plan.Items[0]);
            Assert.Equal(0.0132, stmt.EstimatedTotalSubtreeCost);
            Assert.Equal("Good enough plan found", stmt.StatementOptmEarlyAbortReasonString);

            var ops = stmt.GetRelOps().ToList();
            Assert.Equal(new[] { 0, 1, 2 }, ops.Select(o => o.NodeId));
            Assert.Equal(PhysicalOpType.NestedLoops, ops[0].PhysicalOp);
            Assert.Equal(LogicalOpType.Inner_Join, ops[0].LogicalOp);
            Assert.IsType<NestedLoopsType>(ops[0].Item);
            Assert.Equal(ItemChoiceType.IndexScan, ops[2].ItemElementName);
            Assert.Equal("[Customers]", ((IndexScanType)ops[2].Item).Object[0].Table);
            Assert.Equal(500, stmt.EstimateDataSize);
            Assert.Equal(7UL, ops[0].ActualRows);
            Assert.Null(ops[1].ActualRows);

            var warnings = stmt.QueryPlan.Warnings;
            Assert.True(warnings.NoJoinPredicate);
            Assert.IsType<SpillToTempDbType>(Assert.Single(warnings.Items));
            Assert.Equal("[dbo].[Orders]  ( [CustomerId] )", stmt.QueryPlan.MissingIndexes[0].MissingIndex[0].ToString());
        }

        [Fact]
        public void Plan_survives_serialize_and_reload()
        {
            var plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(Plan);
            var again = ShowPlanXmlParser.LoadXML<ShowPlanXML>(ShowPlanXmlParser.Serialize(plan));

            Assert.Equal(ItemChoiceType.NestedLoops, again.Items[0].GetRelOps().First().ItemElementName);
            Assert.Equal(3, again.Items[0].GetRelOps().Count());
        }

        [Fact]
        public void Split_and_merge_keep_every_statement()
        {
            var plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(Plan);
            var parts = plan.SplitByStatements().ToList();

            Assert.Equal(2, parts.Count);
            Assert.Single(parts[1].Items);

            var merged = ShowPlanXML.MergeStatements(parts);
            Assert.Single(merged.BatchSequence);
            Assert.Equal(2, merged.Items.Length);
            Assert.Equal(2, ShowPlanXML.MergeBatches(parts).BatchSequence.Length);
            Assert.Null(ShowPlanXML.MergeBatches(new List<ShowPlanXML>()));
        }
    }
}
