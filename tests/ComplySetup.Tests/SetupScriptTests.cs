using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.Win32;
using SelsaRen.Comply;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Installer.CommandLineInterface;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;
using Xunit;

namespace ComplySetup.Tests
{
	// The embedded scripts of the service install's SQL step (186) and of an archive's upgrade (184). No SQL Server runs here:
	// each job is followed to its first connection, and its script is parsed as the server would take it.
	public class SetupScriptTests
	{
		private const string SqlServerKey = @"SOFTWARE\Microsoft\Microsoft SQL Server";
		private const string ServiceKey = @"System\CurrentControlSet\services\SelsaRenComply";

		private static List<TSqlStatement> Parse(IEnumerable<string> batches)
		{
			var statements = new List<TSqlStatement>();
			foreach (string batch in batches)
			{
				IList<ParseError> errors;
				var script = (TSqlScript)new TSql130Parser(true).Parse(new StringReader(batch), out errors);
				Assert.True(errors.Count == 0, string.Join("; ", errors.Select(e => e.Line + ": " + e.Message)));
				statements.AddRange(script.Batches.SelectMany(b => b.Statements));
			}
			return statements;
		}

		private static void Restore(RegistryKey key, string name, object value)
		{
			if (value == null)
				key.DeleteValue(name, false);
			else
				key.SetValue(name, value);
		}

		// An auditing install as the wizard runs it: the service account's login is made on each local SQL Server the registry
		// lists, with the embedded script; the server can't be reached here, so the install warns of it (and then stops at
		// the Windows service, which Mono lacks).
		[Fact]
		public void AnAuditingInstallRunsTheServiceLoginScriptOnEachLocalSqlServer()
		{
			object savedInstances, savedConfig;
			using (var key = Registry.LocalMachine.CreateSubKey(SqlServerKey))
				savedInstances = key.GetValue("InstalledInstances");
			using (var key = Registry.LocalMachine.CreateSubKey(ServiceKey))
				savedConfig = key.GetValue("SystemConfig");
			ProductUrl.InitializeProductInfo(typeof(ProductInstallerConsole).Assembly);
			string dataFolder = Path.Combine(Path.GetTempPath(), "ComplySetupTests" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataFolder);
			try
			{
				using (var key = Registry.LocalMachine.CreateSubKey(SqlServerKey))
					key.SetValue("InstalledInstances", new[] { "MSSQLSERVER" }, RegistryValueKind.MultiString);
				var options = new InstallerOptions
				{
					InstallType = InstallType.InstallAuditing,
					CentralComplyInstanceAddress = "127.0.0.1",
					DataFolder = dataFolder,
					ServicePath = AppDomain.CurrentDomain.BaseDirectory
				};
				Assert.True(options.Credentials.CreateSqlLogin);

				new InstallerWithProgress(new ProductInstaller(), options).StartWork();

				Assert.True(InstallerWithProgress.HasError);
				string warning = Assert.Single(options.Warnings);
				Assert.EndsWith(": " + new InstanceName(Environment.MachineName, "MSSQLSERVER").FullName, warning);
			}
			finally
			{
				InstallerWithProgress.HasError = false;
				using (var key = Registry.LocalMachine.CreateSubKey(SqlServerKey))
					Restore(key, "InstalledInstances", savedInstances);
				using (var key = Registry.LocalMachine.CreateSubKey(ServiceKey))
					Restore(key, "SystemConfig", savedConfig);
				Directory.Delete(dataFolder, true);
			}
		}

		// The script as the installer sends it (the login's name put in for @@LoginName, one batch): a Windows login made when
		// missing, then made a sysadmin.
		[Fact]
		public void TheServiceLoginScriptMakesTheWindowsLoginWhenMissingAndASysadmin()
		{
			string script = Misc.GetResourceString(typeof(ProductInstaller).Assembly, "SelsaRen.Comply.Installer.Installation.Scripts.SetupSqlSecurityForService.sql");

			var statements = Parse(new[] { script.Replace("@@LoginName", @"SHOP\svc-audit") });

			var create = (CreateLoginStatement)Assert.IsType<IfStatement>(statements[0]).ThenStatement;
			Assert.Equal(@"SHOP\svc-audit", create.Name.Value);
			Assert.IsType<WindowsCreateLoginSource>(create.Source);
			var addRole = (ExecutableProcedureReference)Assert.IsType<ExecuteStatement>(statements[1]).ExecuteSpecification.ExecutableEntity;
			Assert.Equal("sp_addsrvrolemember", addRole.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value);
			Assert.Equal(new[] { @"SHOP\svc-audit", "sysadmin" }, addRole.Parameters.Select(p => ((StringLiteral)p.ParameterValue).Value));
			Assert.Equal(2, statements.Count);
		}

		// A data source's archive older than 2016.01 is upgraded with its embedded script: read before the archive is opened
		// (here the archive's server can't be reached).
		[Fact]
		public void AnArchiveUpgradeReadsItsScriptAndThenOpensTheArchive()
		{
			ProductUrl.InitializeProductInfo(typeof(ProductInstallerConsole).Assembly);
			var archive = new DataSource { Id = Guid.NewGuid(), Name = "Archive 2015", ConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=SelsaRenCrd_2015;User ID=sa;Password=x;Connect Timeout=5" };

			Assert.Throws<SqlException>(() => CrdInstaller.UpgradeArchive(archive));

			var statements = Parse(SqlHelper.GetSqlQueries("SelsaRen.Comply.Crd.Api.DatabaseUpgrade.2016.01.sql", typeof(CrdInstaller).Assembly));
			var created = statements.Select(s => Assert.IsType<IfStatement>(s))
				.Select(i => i.ThenStatement as CreateTableStatement ?? (CreateTableStatement)((BeginEndBlockStatement)i.ThenStatement).StatementList.Statements.Single())
				.Select(c => c.SchemaObjectName.BaseIdentifier.Value);
			Assert.Equal(new[] { "DataSourceCheck", "DataSourceAccess" }, created);
		}
	}
}
