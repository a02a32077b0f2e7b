using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;
using Xunit;
using LoadOption = SelsaRen.Common.Scripting.LoadOption;

namespace Scripting.Tests
{
    /// <summary>
    /// Load options saved as XML, pre-2005 stand-ins for CLR objects, drops gated as their creates, a script written
    /// in the encoding asked for, a job history row's duration, and the brackets around a login's names.
    /// </summary>
    public class MendedScriptingTests
    {
        [Fact]
        public void LoadOptionRoundTripsThroughXmlSerializer()
        {
            var options = new LoadOption();
            options.Add(SqlObjClass.Table, true);
            options.Add(SqlObjClass.View, true);
            options.Add(SqlObjClass.Procedure, false);

            var serializer = new XmlSerializer(typeof(LoadOption));
            var text = new StringWriter();
            serializer.Serialize(text, options);
            var read = (LoadOption)serializer.Deserialize(new StringReader(text.ToString()));

            Assert.True(read[SqlObjClass.Table]);
            Assert.True(read[SqlObjClass.View]);
            Assert.False(read[SqlObjClass.Procedure]);
        }

        [Fact]
        public void ClrObjectsScriptedForSql2000UseTheirTSqlStandIns()
        {
            var formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2000);
            formater.Options.CheckForExistence = true;
            var table = new Sql2005Table { Formater = formater, Name = "Orders", SchemaName = "dbo", Id = 301 };
            var trigger = new Sql2005CLRTrigger { Formater = formater, Name = "trOrders", SchemaName = "dbo", Id = 302, Parent = table };

            string script = TableScriptingTests.Script(trigger);
            Assert.Contains("EXEC sp_executesql N'", script);
            Assert.Contains("Print ''Add CLR code replacement''", script);

            var aggregate = (Sql2005Aggregate)Activator.CreateInstance(typeof(Sql2005Aggregate), true);
            aggregate.Formater = formater;
            aggregate.Name = "Concat";
            aggregate.SchemaName = "dbo";
            string drop = ObjectScriptingTests.ScriptDrop(aggregate);
            Assert.Contains("DROP FUNCTION [dbo].[Concat]", drop);
            Assert.DoesNotContain("DROP AGGREGATE", drop);

            var function = new Sql2005CLRFunction { Formater = formater, Name = "fnOrders", SchemaName = "dbo", AssemblyName = "Tools", AssemblyClass = "C", AssemblyMethod = "M" };
            script = TableScriptingTests.Script(function);
            Assert.Contains("-- Add CLR code replacement here", script);
            Assert.DoesNotContain("EXTERNAL NAME", script);
            Assert.DoesNotContain("sys.objects", script);
        }

        [Fact]
        public void ADropIsScriptedForTheLevelsItsCreateIsScriptedFor()
        {
            var assembly = (Sql2005Assembly)Activator.CreateInstance(typeof(Sql2005Assembly), true);
            assembly.Formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.SqlAzureV12);
            assembly.Name = "Tools";
            Assert.Contains("DROP ASSEMBLY [Tools]", ObjectScriptingTests.ScriptDrop(assembly));

            var source = (Sql2016ExternalDataSource)Activator.CreateInstance(typeof(Sql2016ExternalDataSource), true);
            source.Formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2014);
            source.Name = "Hadoop";
            Assert.Equal(string.Empty, ObjectScriptingTests.ScriptDrop(source));
        }

        [Fact]
        public void AnObjectIsScriptedInTheEncodingAskedFor()
        {
            var scripting = new SelsaRen.Common.Scripting.Scripting();
            scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
            var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
            table.AddColumn(new Sql2005Column { Formater = scripting.FormatProvider, Name = "Total", ColumnId = 1, NativeTypeName = "int", IsNullable = false });
            scripting.Tables.Add(table.Id, table);

            var stream = new MemoryStream();
            Assert.True(scripting.Script(SqlObjClass.Table, "dbo", "Invoices", stream, Encoding.Unicode));
            byte[] bytes = stream.ToArray();
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new[] { bytes[0], bytes[1] });
            Assert.Contains("CREATE TABLE [dbo].[Invoices]", Encoding.Unicode.GetString(bytes));
        }

        [Fact]
        public void JobHistoryReadsRunDurationAsHoursMinutesSeconds()
        {
            var table = new DataTable();
            foreach (string name in new[] { "instance_id", "step_id", "sql_message_id", "sql_severity", "run_status", "run_date", "run_time", "run_duration", "retries_attempted" })
                table.Columns.Add(name, typeof(int));
            foreach (string name in new[] { "job_id", "job_name", "step_name", "message", "server", "operator_emailed", "operator_netsent", "operator_paged" })
                table.Columns.Add(name, typeof(string));
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
                row[column] = column.DataType == typeof(int) ? (object)0 : string.Empty;
            row["instance_id"] = 1;
            row["run_date"] = 20240105;
            row["run_time"] = 93000;
            row["run_duration"] = 10203;

            var history = new JobHistory();
            Assert.True(history.Init(row));
            Assert.Equal(new TimeSpan(1, 2, 3), history.RunDuration.TimeOfDay);
        }

        [Fact]
        public void ALoginScriptedFor2005DoublesTheClosingBracketInItsNames()
        {
            var login = new Login { Name = "app]user", Formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2005) };
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            typeof(Login).GetField("isSql2005", flags).SetValue(login, true);
            typeof(Login).GetField("sid", flags).SetValue(login, "0x01");
            typeof(Login).GetField("defDatabase", flags).SetValue(login, "sales]db");

            string script = TableScriptingTests.Script(login);
            Assert.Contains("CREATE LOGIN [app]]user]", script);
            Assert.Contains("DEFAULT_DATABASE = [sales]]db]", script);
        }
    }
}
