using System;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Comply.Processor.Distributed;
using SelsaRen.Comply.Shared;
using Xunit;

namespace Comply.Processor.Distributed.Tests
{
    public class BeforeAfterTranslationTests
    {
        private static string Change(string key, string column, string before, string after)
        {
            return "<change><ChangeKeyValue>" + key + "</ChangeKeyValue><ColumnName>" + column + "</ColumnName>"
                + "<BeforeValue>" + EncoderDecoder.Encode(before) + "</BeforeValue><AfterValue>" + EncoderDecoder.Encode(after) + "</AfterValue></change>";
        }

        [Fact]
        public void TriggerLog_BecomesABeforeAfterEvent_WithDecodedValuesPerRow()
        {
            var log = new LogRecord
            {
                LogDateTime = new DateTime(2016, 3, 1, 12, 0, 0),
                LogContents = "<ChangeDefinition><ApplicationName>Payroll</ApplicationName><TransactionId>991</TransactionId>"
                    + "<TableName>Salaries</TableName><SchemaName>hr</SchemaName><DatabaseName>Staff</DatabaseName>"
                    + "<ChangeType>Update</ChangeType><User>DOMAIN\\ann</User><ClientHostname>WS12</ClientHostname><Changes>"
                    + Change("1", "Amount", "1000", "1200") + Change("1", "Grade", "B", "A") + Change("2", "Amount", "900", "950")
                    + "</Changes></ChangeDefinition>"
            };

            var translated = new BeforeAfterEventTranslator().Translate(log, "SRV1");

            Assert.Equal(OperationType.Update, translated.Operation);
            Assert.Equal("Staff", translated.DatabaseName);
            Assert.Equal("hr", translated.SchemaName);
            Assert.Equal("Salaries", translated.TableName);
            Assert.Equal("DOMAIN\\ann", translated.LoginName);
            Assert.Equal(991, translated.TransactionId);
            Assert.Equal(2, translated.Rows.Length);
            Assert.Equal(new[] { "Amount:1000>1200", "Grade:B>A" },
                translated.Rows[0].Values.Select(v => v.Column + ":" + v.BeforeValue + ">" + v.Value).ToArray());
            Assert.Equal("950", translated.Rows[1].Values.Single().Value);
        }

        [Fact]
        public void TriggerLog_WithoutARequiredNode_IsRejected()
        {
            var log = new LogRecord { LogContents = "<ChangeDefinition><TableName>Salaries</TableName></ChangeDefinition>" };

            Assert.Throws<ApplicationException>(() => new BeforeAfterEventTranslator().Translate(log, "SRV1"));
        }
            [Fact]
        public void BeforeAfterConfiguration_BecomesOneTriggerSettingPerColumnAndChange()
        {
            var config = new BeforeAfterConfiguration
            {
                BeforeAfterDatabases = new[]
                {
                    new BeforeAfterDatabase
                    {
                        Name = "Staff",
                        Tables = new[]
                        {
                            new BeforeAfterTable
                            {
                                Schema = "hr", Name = "Salaries",
                                ColumnDefinitions = new[] { new BeforeAfterColumnDefinition { Column = "Amount", Operations = new[] { OperationType.Insert, OperationType.Update } } }
                            }
                        }
                    }
                }
            };
            var translator = new ApexConfigTranslator(config);

            var settings = translator.TranslateConfig();

            Assert.Equal(new[] { "Staff.hr.Salaries.Amount:Insert", "Staff.hr.Salaries.Amount:Update" },
                settings.Select(c => c.DBName + "." + c.Schema + "." + c.TableName + "." + c.ColumnName + ":" + c.ChangeType).ToArray());
            Assert.Empty(translator.ConversionErrors);
        }
    }
}
