using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.Web.Administration;
using Microsoft.Win32;
using SelsaRen.Common.Db;
using SelsaRen.Comply;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Installer.CommandLineInterface;
using SelsaRen.Comply.Installer.Installation;
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Installation.WebConsole.Tools;
using SelsaRen.Comply.Installer.Wizardry.Screens;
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
		private const string IisKey = @"SOFTWARE\Microsoft\InetStp";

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

		// The install's web reports step (run for the WebConsole component), on IIS 7 (the site and pool kept by the IIS
		// stand-in): the site is made under the account given, its web.config names the repository's server, and the pool
		// identity's login is made with the embedded script on the repository, which can't be reached here.
		[Fact]
		public void AWebReportsInstallMakesTheSiteAndRunsItsLoginScriptOnTheRepository()
		{
			object savedIis;
			using (var key = Registry.LocalMachine.CreateSubKey(IisKey))
				savedIis = key.GetValue("MajorVersion");
			string savedHost = Environment.GetEnvironmentVariable("MWA_APPLICATIONHOST_FILE");
			string hostFile = Path.Combine(Path.GetTempPath(), "ComplySetupTests" + Guid.NewGuid().ToString("N") + ".xml");
			ProductUrl.InitializeProductInfo(typeof(ProductInstallerConsole).Assembly);
			string siteFolder = ComplyFileSystem.GetWebConsolePath();
			bool madeSiteFolder = !Directory.Exists(siteFolder);
			try
			{
				using (var key = Registry.LocalMachine.CreateSubKey(IisKey))
					key.SetValue("MajorVersion", 7, RegistryValueKind.DWord);
				Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_FILE", hostFile);
				Directory.CreateDirectory(siteFolder);
				File.WriteAllText(Path.Combine(siteFolder, "web.config"), "<configuration><appSettings><add key=\"Server\" value=\"localhost\" /><add key=\"Admin\" value=\"\" /></appSettings></configuration>");
				var options = new InstallerOptions
				{
					InstallType = InstallType.InstallWebConsole,
					Session = new CurrentSession("127.0.0.1,1", "master", false, "sa", "x") { Timeout = 5 },
					Web = new WebCredentials("web-reports", "SHOP", "secret")
				};

				Assert.Throws<SqlException>(() => new ProductInstaller().InstallWebConsole(options));

				var pool = new ServerManager().ApplicationPools.Single();
				Assert.Equal(@"SHOP\web-reports", pool.ProcessModel.UserName);
				Assert.Contains("value=\"127.0.0.1,1\"", File.ReadAllText(Path.Combine(siteFolder, "web.config")));
			}
			finally
			{
				using (var key = Registry.LocalMachine.CreateSubKey(IisKey))
					Restore(key, "MajorVersion", savedIis);
				Environment.SetEnvironmentVariable("MWA_APPLICATIONHOST_FILE", savedHost);
				File.Delete(hostFile);
				if (madeSiteFolder)
					Directory.Delete(siteFolder, true);
			}
		}

		// Saving a site's web.config before any key is updated leaves the file as it was.
		[Fact]
		public void SavingTheWebConfigBeforeAnyUpdateKeepsTheFile()
		{
			string path = Path.Combine(Path.GetTempPath(), "ComplySetupTests" + Guid.NewGuid().ToString("N") + ".config");
			const string config = "<configuration><appSettings><add key=\"Server\" value=\"localhost\" /></appSettings></configuration>";
			File.WriteAllText(path, config);
			try
			{
				new WebConfigUpdater(path).Save();

				Assert.Equal(config, File.ReadAllText(path));
			}
			finally
			{
				File.Delete(path);
			}
		}

		// The script as the web install sends it (the pool identity put in for @@LoginName, the repository for
		// @@DefaultDatabase, one batch run in the repository): the Windows login and its user made when missing, reading the
		// repository's schema, adding to the tables the site saves user options, data sources and exported reports in (and
		// deleting exported reports); each of those tables is one the repository's schema scripts create.
		[Fact]
		public void TheWebAppLoginScriptLetsTheSiteReadTheRepositoryAndSaveItsOwnRows()
		{
			string script = Misc.GetResourceString(typeof(ProductInstaller).Assembly, "SelsaRen.Comply.Installer.Installation.Scripts.SetupSqlSecurityForWebApp.sql");

			var statements = Parse(new[] { script.Replace("@@LoginName", @"SHOP\web-reports").Replace("@@DefaultDatabase", "SelsaRenCrd") });

			var login = (CreateLoginStatement)Assert.IsType<IfStatement>(statements[0]).ThenStatement;
			Assert.Equal(@"SHOP\web-reports", login.Name.Value);
			Assert.Equal("SelsaRenCrd", ((IdentifierPrincipalOption)((WindowsCreateLoginSource)login.Source).Options.Single()).Identifier.Value);
			var user = (CreateUserStatement)Assert.IsType<IfStatement>(statements[1]).ThenStatement;
			Assert.Equal(@"SHOP\web-reports", user.Name.Value);
			var grants = statements.Skip(2).Select(s => Assert.IsType<GrantStatement>(s)).ToList();
			Assert.All(grants, g => Assert.Equal(@"SHOP\web-reports", g.Principals.Single().Identifier.Value));
			Assert.Equal(SecurityObjectKind.Schema, grants[0].SecurityTargetObject.ObjectKind);
			Assert.Equal("SelsaRen", grants[0].SecurityTargetObject.ObjectName.MultiPartIdentifier.Identifiers.Single().Value);
			var written = grants.Skip(1).ToDictionary(g => g.SecurityTargetObject.ObjectName.MultiPartIdentifier.Identifiers.Last().Value,
				g => string.Join(",", g.Permissions.Select(p => string.Join(" ", p.Identifiers.Select(i => i.Value)))));
			Assert.Equal(new Dictionary<string, string>
			{
				{ "UserOptions#Const", "INSERT" }, { "UserOptions#Var", "INSERT" }, { "DataSource#Const", "INSERT" }, { "DataSource#Var", "INSERT" },
				{ "ExportedReport#Const", "INSERT" }, { "ExportedReport#Var", "INSERT,DELETE" }
			}, written);
			var crd = typeof(CrdInstaller).Assembly;
			var created = crd.GetManifestResourceNames().Where(n => n.StartsWith("SelsaRen.Comply.Crd.Api.CrdSchema."))
				.SelectMany(n => Parse(SqlHelper.GetSqlQueries(n, crd))).OfType<IfStatement>().Select(i => i.ThenStatement).OfType<CreateTableStatement>()
				.Select(c => c.SchemaObjectName.BaseIdentifier.Value);
			Assert.Empty(written.Keys.Except(created));
		}

		// The wizard's web reports account screen (made with every other step when the wizard opens) opens with its note and
		// sets the account the site runs under.
		[Fact]
		public void TheWebReportsAccountScreenSetsTheSitesAccount()
		{
			var options = new InstallerOptions { InstallType = InstallType.InstallWebConsole };
			using (var form = new Form())
			{
				var screen = new WebCredentialControl();
				screen.ControlInitialize(new BaseViewModel(options));
				form.Controls.Add(screen);
				form.Show();

				screen.Controls.Find("edtUser", true).Single().Text = "web-reports";
				screen.Controls.Find("edtDomain", true).Single().Text = "SHOP";

				Assert.Equal(@"SHOP\web-reports", options.Web.FullCredentialsName);
			}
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
