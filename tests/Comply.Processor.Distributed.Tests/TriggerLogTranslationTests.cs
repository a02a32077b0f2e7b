extern alias ClrTrigger;
using System;
using System.Data;
using System.Linq;
using ClrTrigger::SelsaRen.Audit.BeforeAfter.CLRTrigger.Config;
using ClrTrigger::SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;
using ClrTrigger::SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records;
using ClrTrigger::SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Comply.Processor.Distributed;
using SelsaRen.Comply.Shared;
using Xunit;

namespace Comply.Processor.Distributed.Tests
{
    public class TriggerLogTranslationTests
    {
        private static DataTableRecordSource Rows(params object[][] rows)
        {
            var table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Note", typeof(string));
            foreach (var row in rows)
            {
                table.Rows.Add(row);
            }
            return new DataTableRecordSource(table);
        }

        [Fact]
        public void WhatTheTriggerLogsForAnUpdate_BecomesAnEventWithARowPerChangedRow()
        {
            var config = new TableAuditConfig { DatabaseName = "Staff", TableName = "Notes" };
            config.ColumnConfigs.Add(new ColumnAuditConfig { ColumnName = "Note", ChangeType = TableChangeType.Update });
            ChangeDefinition change = new ChangeDetectorFactory().ConstructChangeDetector(TableChangeType.Update,
                Rows(new object[] { 1, "déjà <vu>" }, new object[] { 2, "same" }, new object[] { 3, "new" }),
                Rows(new object[] { 1, "old & odd" }, new object[] { 2, "same" }, new object[] { 3, null }), config).DetectChanges();
            change.User = "DOMAIN\\ann";
            change.ApplicationName = "Payroll";
            change.TransactionId = 5512;

            var translated = new BeforeAfterEventTranslator().Translate(new LogRecord { LogContents = change.ToXml(), LogDateTime = new DateTime(2016, 3, 1) }, "SRV1");

            Assert.Equal(OperationType.Update, translated.Operation);
            Assert.Equal("Staff", translated.DatabaseName);
            Assert.Equal("Notes", translated.TableName);
            Assert.Equal("DOMAIN\\ann", translated.LoginName);
            Assert.Equal(5512, translated.TransactionId);
            Assert.Equal(new[] { "Note:old & odd>déjà <vu>", "Note:>new" },
                translated.Rows.Select(r => string.Concat(r.Values.Select(v => v.Column + ":" + v.BeforeValue + ">" + v.Value))).ToArray());
        }
    }
}
