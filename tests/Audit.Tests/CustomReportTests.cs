using System.Collections.Generic;
using System.IO;
using System.Text;
using SelsaRen.Audit.Reports.Shared;
using SelsaRen.Audit.Shared.Alerts;
using Xunit;

namespace Audit.Tests
{
    public class CustomReportTests
    {
        // A custom report's filter tree turned into the WHERE clause it runs, values as parameters.
        [Fact]
        public void FilterTreeBecomesWhereClauseWithParameters()
        {
            var root = new Condition
            {
                NextConditions = new List<Condition>
                {
                    new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { "sa", "o'brien" } },
                    new Condition { PropertyName = "DatabaseName", MatchingOperation = MatchingOperation.NotContains, Values = new List<object> { "tmp" }, LogicalOperator = LogicalOperator.And },
                }
            };
            var parameters = new List<SqlParameterProxy>();

            string where = root.ToSql(parameters, true);

            Assert.Contains("([LoginName] = @LoginName_0 OR [LoginName] = @LoginName_1)", where);
            Assert.Contains("AND (NOT ([DatabaseName] LIKE '%' + @DatabaseName_2 + '%'))", where);
            Assert.DoesNotContain("o'brien", where);
            Assert.Equal(new[] { "@LoginName_0", "@LoginName_1", "@DatabaseName_2" }, parameters.ConvertAll(p => p.ParameterName));
            Assert.Equal("o'brien", parameters[1].ParameterValue);

            string text = root.NextConditions.ToSql(null, true);
            Assert.Contains("Login name is one of (\"sa\", \"o'brien\")", text);
        }

        // A negated object-name condition is described with one negation, as its SQL is built.
        [Fact]
        public void NegatedObjectNameConditionReadsAsOneNegation()
        {
            var condition = new Condition { PropertyName = "ObjectName", MatchingOperation = MatchingOperation.NotContains, Values = new List<object> { "tmp" } };

            string text = new List<Condition> { condition }.ToSql(null, true);

            Assert.StartsWith("(NOT (" + Column.Columns[ColumnType.ObjectName].NameForReport + " contains tmp OR ", text);
            Assert.DoesNotContain("doesn't", text);
        }

        // Report rows exported as CSV: fields with a delimiter, quote or line break are quoted.
        [Fact]
        public void CsvExportQuotesSpecialFields()
        {
            var stream = new MemoryStream();
            using (var writer = new CsvFileWriter(stream))
            {
                writer.WriteRow(new[] { "Login name", "Text data" });
                writer.WriteRow(new[] { "sa", "SELECT 1, \"x\"" });
            }

            string csv = Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
            Assert.Equal("Login name,Text data\nsa,\"SELECT 1, \"\"x\"\"\"\n", csv.Replace("\r\n", "\n"));
        }

        // A saved custom report definition read back from its stored (encrypted) form.
        [Fact]
        public void SavedDefinitionReadsBack()
        {
            var definition = new CustomReportDefinition
            {
                FilterProxy = new List<Condition> { new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { "sa" } } },
                DisplayColumns = new[] { new[] { new OutputColumn { ColumnType = ColumnType.LoginName } } },
                OrderBy = new[] { new OrderByColumn { ColumnType = ColumnType.StartTime, Descending = true } },
            };
            var entity = new SelsaRen.Audit.Shared.Types.Entities.ReportDefinitionEntity { DefinitionData = definition.GetDefinitionDataBinary() };

            var read = CustomReportDefinition.GetDefinitionData(entity);

            Assert.Equal("sa", read.FilterProxy[0].Values[0]);
            Assert.Equal(ColumnType.LoginName, read.DisplayColumns[0][0].ColumnType);
            Assert.True(read.OrderBy[0].Descending);
        }
    }
}
