using System;
using System.Data;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Config;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing;
using Xunit;

namespace Audit.BeforeAfter.CLRTrigger.Tests
{
    public class TriggerRowsTests
    {
        [Fact]
        public void ChangedRows_AreReadOneByOne_AndHandedToTheDetectorOfTheChange()
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Amount", typeof(decimal));
            table.Rows.Add(1, 10.5m);
            table.Rows.Add(2, 20m);
            var inserted = new DataTableRecordSource(table);
            var config = new TableAuditConfig { DatabaseName = "Staff", TableName = "Salaries" };
            config.ColumnConfigs.Add(new ColumnAuditConfig { ChangeType = TableChangeType.Update });
            config.ColumnConfigs.Add(new ColumnAuditConfig { ChangeType = TableChangeType.Insert });
            config.ColumnConfigs.Add(new ColumnAuditConfig { ChangeType = TableChangeType.Update });

            var detector = new ChangeDetectorFactory().ConstructChangeDetector(TableChangeType.Insert, inserted, null, config);

            Assert.IsType<InsertChangeDetector>(detector);
            Assert.Equal(new[] { TableChangeType.Update, TableChangeType.Insert }, detector.CurrentTableConfiguration.ApplicableChangeTypes.ToArray());
            Assert.Equal(2, detector.Inserted.RecordCount());
            Assert.Equal(10.5m, detector.Inserted.NextRecord().RowValues["Amount"]);
            Assert.Equal(2, detector.Inserted.NextRecord().RowValues["Id"]);
            Assert.Null(detector.Inserted.NextRecord());
            Assert.Throws<ApplicationException>(() => new ChangeDetectorFactory().ConstructChangeDetector((TableChangeType)7, inserted, null, config));
        }
    }
}
