using System.Data;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Config;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing;
using Xunit;

namespace Audit.BeforeAfter.CLRTrigger.Tests
{
    public class ChangeDetectorTests
    {
        private static DataTableRecordSource Rows(params object[][] rows)
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Amount", typeof(decimal));
            table.Columns.Add("Grade", typeof(string));
            foreach (var row in rows)
            {
                table.Rows.Add(row);
            }
            return new DataTableRecordSource(table);
        }

        private static string[] Detect(TableChangeType changeType, DataTableRecordSource inserted, DataTableRecordSource deleted)
        {
            var config = new TableAuditConfig { DatabaseName = "Staff", TableName = "Salaries" };
            config.ColumnConfigs.Add(new ColumnAuditConfig { ColumnName = "Amount", ChangeType = TableChangeType.Insert });
            config.ColumnConfigs.Add(new ColumnAuditConfig { ColumnName = "Grade", ChangeType = TableChangeType.Insert });
            config.ColumnConfigs.Add(new ColumnAuditConfig { ColumnName = "Amount", ChangeType = TableChangeType.Update });
            config.ColumnConfigs.Add(new ColumnAuditConfig { ColumnName = "Amount", ChangeType = TableChangeType.Delete });

            ChangeDefinition definition = new ChangeDetectorFactory().ConstructChangeDetector(changeType, inserted, deleted, config).DetectChanges();

            Assert.Equal(changeType, definition.ChangeType);
            Assert.Equal("Salaries", definition.TableName);
            return definition.Changes.Select(c => c.ChangeKeyValue + "." + c.ColumnName + ":" + c.BeforeValue + ">" + c.AfterValue).ToArray();
        }

        [Fact]
        public void Insert_GivesTheInsertAuditedColumnsOfEveryRow()
        {
            Assert.Equal(new[] { "0.Amount:>10.5", "0.Grade:>B", "1.Amount:>20", "1.Grade:>" },
                Detect(TableChangeType.Insert, Rows(new object[] { 1, 10.5m, "B" }, new object[] { 2, 20m, null }), Rows()));
        }

        [Fact]
        public void Update_GivesOnlyTheAuditedColumnsThatChanged()
        {
            var before = Rows(new object[] { 1, 10.5m, "B" }, new object[] { 2, 20m, "C" });
            var after = Rows(new object[] { 1, 12m, "B" }, new object[] { 2, 20m, "A" });

            Assert.Equal(new[] { "0.Amount:10.5>12" }, Detect(TableChangeType.Update, after, before));
        }

        [Fact]
        public void Delete_GivesTheDeletedValuesOfTheDeleteAuditedColumns()
        {
            Assert.Equal(new[] { "0.Amount:20>" }, Detect(TableChangeType.Delete, Rows(), Rows(new object[] { 2, 20m, "C" })));
        }
    }
}
