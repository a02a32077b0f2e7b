using System;
using System.Linq;
using SelsaRen.QueryExecutionPlan.DataModel.QueryExecution;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.DataReader;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using Xunit;

namespace Plan.Tests
{
    public class DataModelTests
    {
        const string NS = "http://schemas.microsoft.com/sqlserver/2004/07/showplan";

        [Fact]
        public void FillStatementsFromPlan_makes_one_statement_each_with_runtime_figures()
        {
            var ctx = new ExecutionContext(ExecutionPlanMode.Actual, "Server=none", 30);
            ctx.FillStatementsFromPlan(ShowPlanXmlParser.LoadXML<ShowPlanXML>(ShowPlanTests.Plan));

            Assert.Equal(2, ctx.Statements.Count);
            var first = ctx.Statements[0];
            Assert.StartsWith("SELECT * FROM dbo.Orders", first.Text);
            Assert.Equal(2, first.Cpu);
            Assert.Equal(3, first.Duration);
            Assert.Equal(7, first.RowsCount);
            Assert.Single(first.XmlPlan.Items);
            Assert.Null(ctx.Statements[1].Cpu);
        }

        [Fact]
        public void Trace_columns_take_precedence_over_the_plan()
        {
            var stmt = new Statement(ShowPlanXmlParser.LoadXML<ShowPlanXML>(ShowPlanTests.Plan));
            stmt.TraceData.Add(new TraceData { columnid = 13, data = BitConverter.GetBytes(2500999L) });
            stmt.TraceData.Add(new TraceData { columnid = 13, data = BitConverter.GetBytes(1000L) });
            stmt.TraceData.Add(new TraceData { columnid = 18, data = BitConverter.GetBytes(40) });

            Assert.Equal(2500, stmt.Duration);
            Assert.Equal(40, stmt.Cpu);
            Assert.Equal(7, stmt.RowsCount);
        }

        [Fact]
        public void Condition_branches_become_sub_statements()
        {
            var xml = $@"<ShowPlanXML xmlns=""{NS}"" Version=""1.5"" Build=""15.0""><BatchSequence><Batch><Statements>
 <StmtCond StatementText=""IF @a = 1"" StatementId=""1"">
  <Condition><QueryPlan><RelOp NodeId=""0"" PhysicalOp=""Constant Scan"" LogicalOp=""Constant Scan"" EstimateRows=""1""><ConstantScan/></RelOp></QueryPlan></Condition>
  <Then><Statements><StmtSimple StatementText=""SELECT 1"" StatementId=""2""/><StmtSimple StatementText=""SELECT 2"" StatementId=""3""/></Statements></Then>
  <Else><Statements><StmtSimple StatementText=""SELECT 3"" StatementId=""4""/></Statements></Else>
 </StmtCond>
</Statements></Batch></BatchSequence></ShowPlanXML>";
            var stmt = new Statement(ShowPlanXmlParser.LoadXML<ShowPlanXML>(xml));

            Assert.Equal("IF @a = 1", stmt.Text);
            Assert.Equal(new[] { "SELECT 1", "SELECT 2", "SELECT 3" }, stmt.SubStatements.Select(s => s.Text));
            Assert.Equal(ItemChoiceType.ConstantScan, stmt.XmlPlan.Items[0].GetRelOps().Single().ItemElementName);
        }

        [Fact]
        public void Condition_without_a_plan_of_its_own_lists_only_the_operators_of_its_branches()
        {
            var xml = $@"<ShowPlanXML xmlns=""{NS}"" Version=""1.5"" Build=""15.0""><BatchSequence><Batch><Statements>
 <StmtCond StatementText=""IF @a = 1"" StatementId=""1"">
  <Condition/>
  <Then><Statements><StmtSimple StatementText=""SELECT 1"" StatementId=""2""><QueryPlan><RelOp NodeId=""0"" PhysicalOp=""Constant Scan"" LogicalOp=""Constant Scan"" EstimateRows=""1""><ConstantScan/></RelOp></QueryPlan></StmtSimple></Statements></Then>
 </StmtCond>
</Statements></Batch></BatchSequence></ShowPlanXML>";
            var plan = ShowPlanXmlParser.LoadXML<ShowPlanXML>(xml);

            Assert.Equal(new[] { 0 }, plan.Items[0].GetRelOps().Select(o => o.NodeId));
        }
    }
}
