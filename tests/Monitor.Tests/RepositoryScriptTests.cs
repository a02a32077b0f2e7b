using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.Monitor.Crd.Api.Properties;
using SelsaRen.Monitor.Shared;
using Xunit;

namespace Monitor.Tests
{
	/// <summary>
	/// The repository scripts 095's setup runs (no server here: they are parsed as T-SQL and read for the
	/// objects they create).
	/// </summary>
	public class RepositoryScriptTests
	{
		static TSqlScript Parse(string name, string sql)
		{
			IList<ParseError> errors;
			var script = (TSqlScript)new TSql150Parser(true).Parse(new StringReader(sql), out errors);
			Assert.True(errors.Count == 0, name + ": " + string.Join("; ", errors.Select(e => e.Line + ": " + e.Message)));
			return script;
		}

		class Created : TSqlFragmentVisitor
		{
			public readonly Dictionary<string, List<string>> Tables = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> Objects = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

			public override void Visit(CreateTableStatement node)
			{
				Tables[Name(node.SchemaObjectName)] = node.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value).ToList();
			}

			public override void Visit(CreateViewStatement node) { Objects.Add(Name(node.SchemaObjectName)); }
			public override void Visit(CreateFunctionStatement node) { Objects.Add(Name(node.Name)); }
			public override void Visit(CreateProcedureStatement node) { Objects.Add(Name(node.ProcedureReference.Name)); }

			static string Name(SchemaObjectName name) { return name.SchemaIdentifier.Value + "." + name.BaseIdentifier.Value; }
		}

		[Fact]
		public void SetupScripts_ParseAndCreateWhatTheDataManagerReadsAndWrites()
		{
			var created = new Created();
			foreach (var script in new[] { "FullDdl", "FunctionsDDL", "ReportsFunctionsDDL", "ReportsDDL", "DatabaseVersion" })
			{
				string sql = DatabaseSql.ResourceManager.GetString(script);
				Parse(script, sql).Accept(created);
				// SqlServerConnection.ExecuteScript runs a batch when it meets its GO line: every batch ends with one
				string[] lines = sql.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
				int lastGo = Array.FindLastIndex(lines, l => l.Trim().ToUpperInvariant() == "GO");
				Assert.True(lines.Skip(lastGo + 1).All(l => l.Trim().Length == 0), script + " has text after its last GO");
			}
			Parse("CreateDatabase", DatabaseSql.CreateDatabase.Replace("%databaseName%", "Monitor").Replace("%databaseFileName%", "Monitor")
				.Replace("%fullDataPath%", @"C:\Data\Monitor.mdf").Replace("%fullLogPath%", @"C:\Data\Monitor_log.ldf").Replace("%dataSize%", "SIZE = 1000MB,"));
			Parse("GetCrdVersion", DatabaseSql.GetCrdVersion.Replace("@DatabaseName", "Monitor"));

			PocoTableNameResolver.Init();
			foreach (var type in PocoTableNameResolver.s_resolutionTable.Keys.Where(t => t != typeof(MonitorQueryValue)))
			{
				string name = PocoTableNameResolver.s_resolutionTable[type].Replace("[", "").Replace("]", "");
				List<string> columns;
				if (created.Tables.TryGetValue(name, out columns))
					Assert.Empty(PocoTableNameResolver.s_typeColumns[type].Except(columns, StringComparer.OrdinalIgnoreCase));
				else
					Assert.Contains(name, created.Objects);
			}
			// named in the data manager's own queries
			foreach (var table in new[] { "MonitorMeasuredValuesArchive", "MonitorWaitCategories", "MonitorCustomReportsDatasources" })
				Assert.Contains("SelsaRen." + table, created.Tables.Keys);
			foreach (var obj in new[] { "fnMeasuredValues", "fnMeasuredValuesMultiParam", "fnSplitValuesPeriods", "fnCalculateInterval",
				"fnGetSingleAlertsForGroupedAlert", "fnGetAllQueryWaitsForHandle", "vMonitorAlertsGroups", "sprocResolveMultipleAlerts", "sprocArchiveMeasuredValues",
				"fnGetGroupedAlerts", "fnGetAlertSummaryAll", "fnGetAlertSummaryServer", "fnGetAlertsSummaryByTypeAll", "fnGetAlertsSummaryByTypeServer",
				"fnGetAvailabilityAlertsSummaryAll", "fnGetSystemAvailabilityForFailoverServer", "fnGetWaitstatsCumulative", "fnGetTop10WaitStatsForAllServerInGroup",
				"fnGetTop10QueriesForAllServerInGroup", "fnGetQueryWaitsSingle", "fnGetQueryWaitsCumulative", "fnGetQueryHistoryCumulative", "fnBlockingChains",
				"fnBlockingChainsByQuery", "fnMatchQueryWaitsByPlanHandles", "fnCalculateBaselinesForLessThan1DayRange", "fnCalculateBaselinesForMoreThan1DayRange",
				"fnCalculateBaselinesForMoreThan7DaysRange" })
				Assert.Contains("SelsaRen." + obj, created.Objects);
		}
	}
}
