using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SelsaRen.Common.Misc;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Enforce.ScriptingHost;
using SelsaRen.Enforce.SqlMetaData;
using Xunit;

namespace Manage.Tests
{
	public class EnforceTests
	{
		[Fact]
		public void RuleBaseSavedAsProjectLoadsBackAndItsConditionCompiles()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, new Version(1, 0, 0, 0));
			Controller c = Controller.Instance;
			c.Application = Controller.EngineApplication.SelsaRenManage;
			c.StartNewProject();
			SeverityModel high = c.Update((SeverityModel)null, "High", 0, "Fix first", 10);
			Category naming = c.Update((Category)null, "Naming", "Object names");
			SqlObjectType databaseType = c.ObjectTypes.GetByID((int)SqlObjectTypeScope.Database);
			EnforceRulePrincipal rule = c.Rules.NewItem;
			c.Update(rule, "No sp_ prefix", databaseType, naming, high, 5, true, "desc", "advice",
				"if (ActiveObject.Name.StartsWith(\"sp_\")) RaiseViolation(\"prefix\");", ConditionLanguage.CSharp,
				false, false, true, true, true, true, true, true, true, true, string.Empty);
			c.Update(c.Rules.NewItem, "No xp_ prefix", databaseType, naming, high, 5, true, "desc", "advice",
				"If ActiveObject.Name.StartsWith(\"xp_\") Then RaiseViolation(\"prefix\")", ConditionLanguage.VbNet,
				false, false, true, true, true, true, true, true, true, true, string.Empty);

			string file = Path.Combine(Path.GetTempPath(), "enforce-" + Guid.NewGuid().ToString("N") + "." + c.Project.CurrentExt);
			try
			{
				c.Project.Save(file);
				c.StartNewProject();
				Assert.Empty(c.Rules);

				Assert.True(c.LoadProject(file));
				Assert.Equal(ConditionLanguage.VbNet, c.Rules.Cast<EnforceRulePrincipal>().Single(r => r.Name == "No xp_ prefix").Language);
				EnforceRulePrincipal loaded = c.Rules.Cast<EnforceRulePrincipal>().Single(r => r.Name == "No sp_ prefix");
				Assert.Equal(ConditionLanguage.CSharp, loaded.Language);
				Assert.Equal("High", loaded.SeverityValue.Name);
				Assert.Equal(10u, loaded.SeverityValue.Impact);
				Assert.Equal("Naming", loaded.Category.Name);
				Assert.Equal(SqlObjectTypeScope.Database, loaded.ObjectTypeValue);

				CompilerErrorCollection errors;
				Assert.True(c.CanCompile(loaded, loaded.Condition, ConditionLanguage.CSharp, SqlObjectTypeScope.Database, out errors));
				Assert.False(c.CanCompile(loaded, "ActiveObject.NoSuchMember();", ConditionLanguage.CSharp, SqlObjectTypeScope.Database, out errors));
				Assert.NotEmpty(errors);
				// a VB condition with an error is refused with the compiler's message, whether the compiler ran or failed to start
				EnforceRulePrincipal vb = c.Rules.Cast<EnforceRulePrincipal>().Single(r => r.Name == "No xp_ prefix");
				Assert.Throws<EnforceException>(() => vb.SetCondition("If Then RaiseViolation(", true));
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void RuleBaseEditsRejectDuplicateNamesAndOverlongRuleNames()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, new Version(1, 0, 0, 0));
			Controller c = Controller.Instance;
			c.Application = Controller.EngineApplication.SelsaRenManage;
			c.StartNewProject();
			SeverityModel high = c.Update((SeverityModel)null, "High", 0, "Fix first", 10);
			Category naming = c.Update((Category)null, "Naming", "Object names");

			EnforceException duplicate = Assert.Throws<EnforceException>(() => c.Update((SeverityModel)null, "High", 1, "again", 5));
			Assert.Equal(RunResultScope.Model, duplicate.Scope);
			Assert.Throws<EnforceException>(() => c.Update((Category)null, "Naming", "again"));
			Assert.Single(c.Severities);

			SqlObjectType serverType = c.ObjectTypes.GetByID((int)SqlObjectTypeScope.Server);
			Assert.Throws<EnforceException>(() => c.Update(c.Rules.NewItem, new string('x', 65), serverType, naming, high, 1, true,
				"", "", "PassCriteria();", ConditionLanguage.CSharp, false, false, false, false, false, false, false, false, false, false, string.Empty));
			Assert.Empty(c.Rules);
		}
			/// <summary>
		/// No server here: the controller is given a server object that never connects, and two results
		/// (one server rule, one database rule, both violated) are put into a resultset the way a run puts them.
		/// </summary>
		[Fact]
		public void HtmlExportOfAResultsetFillsTheReportTemplate()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, new Version(1, 0, 0, 0));
			Controller c = Controller.Instance;
			c.Application = Controller.EngineApplication.SelsaRenManage;
			c.StartNewProject();
			SeverityModel high = c.Update((SeverityModel)null, "High", 0, "Fix first", 10);
			Category naming = c.Update((Category)null, "Naming", "Object names");
			EnforceRulePrincipal serverRule = c.Rules.NewItem;
			c.Update(serverRule, "Server rule", c.ObjectTypes.GetByID((int)SqlObjectTypeScope.Server), naming, high, 5, true, "", "",
				"RaiseViolation(\"x\");", ConditionLanguage.CSharp, false, false, true, true, true, true, true, true, true, true, string.Empty);
			EnforceRulePrincipal dbRule = c.Rules.NewItem;
			c.Update(dbRule, "Database rule", c.ObjectTypes.GetByID((int)SqlObjectTypeScope.Database), naming, high, 5, true, "", "",
				"RaiseViolation(\"x\");", ConditionLanguage.CSharp, false, false, true, true, true, true, true, true, true, true, string.Empty);

			var server = (SelsaRen.Enforce.SqlServer.Server)Activator.CreateInstance(typeof(SelsaRen.Enforce.SqlServer.Server),
				BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { "Data Source=enforce-srv;Integrated Security=true" }, null);
			typeof(Controller).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, server);
			var database = new SelsaRen.Enforce.SqlServer.Database(new Microsoft.SqlServer.Management.Smo.Database(server.SmoServer, "Sales"), server);
			Resultset rs = c.Resultsets[c.AddNewResultset(2)];
			MethodInfo put = typeof(ResultsetItem).GetMethod("Put", BindingFlags.NonPublic | BindingFlags.Instance);
			ResultsetItem serverItem = rs.NewItem;
			put.Invoke(serverItem, new object[] { serverRule, null, server, RunResultScope.Fail, 0UL, null, "server violated", 10u });
			rs.Add(serverItem);
			ResultsetItem dbItem = rs.NewItem;
			put.Invoke(dbItem, new object[] { dbRule, database, database, RunResultScope.Fail, 0UL, null, "database violated", 10u });
			rs.Add(dbItem);

			string file = Path.Combine(Path.GetTempPath(), "enforce-" + Guid.NewGuid().ToString("N") + ".html");
			string project = Path.ChangeExtension(file, c.Project.CurrentExt);
			try
			{
				// the report names the saved rule base
				c.Project.Save(project);
				c.ExportResultsetToHTML(rs.ID, rs.GetAllResults(), file);
				string html = File.ReadAllText(file);

				Assert.DoesNotMatch(new Regex(@"\[\[[A-Z/\[]|\{\d+\}"), html);
				Assert.Contains("<td>enforce-srv</td>", html);
				Assert.Contains("<h2>Sales</h2>", html);
				Assert.Contains("boxShow('Sales');", html);
				Assert.Contains("<th>High</th>", html);
				Assert.Contains("<td>Naming</td>", html);
				Assert.Contains("<tr><td>High</td><td>1</td><td>10</td></tr>", html);
				Assert.Contains("<td>Naming</td><td>High</td><td>Server rule</td><td>Server</td><td>enforce-srv</td><td>10</td></tr>", html);
				Assert.Contains("<a href=\"#dbSales\">Sales</a></td><td>1</td><td>10</td></tr>", html);
				Assert.Contains("<tr><th>Total</th><td class=\"cell\">1/10</td>", html);
			}
			finally
			{
				File.Delete(file);
				File.Delete(project);
				typeof(Controller).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, null);
			}
		}

		[Fact]
		public void HtmlExportSumsTheImpactOfEachCategoryCell()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, new Version(1, 0, 0, 0));
			Controller c = Controller.Instance;
			c.Application = Controller.EngineApplication.SelsaRenManage;
			c.StartNewProject();
			SeverityModel high = c.Update((SeverityModel)null, "High", 0, "Fix first", 10);
			Category naming = c.Update((Category)null, "Naming", "Object names");
			EnforceRulePrincipal serverRule = c.Rules.NewItem;
			c.Update(serverRule, "Server rule", c.ObjectTypes.GetByID((int)SqlObjectTypeScope.Server), naming, high, 5, true, "", "",
				"RaiseViolation(\"x\");", ConditionLanguage.CSharp, false, false, true, true, true, true, true, true, true, true, string.Empty);
			EnforceRulePrincipal dbRule = c.Rules.NewItem;
			c.Update(dbRule, "Database rule", c.ObjectTypes.GetByID((int)SqlObjectTypeScope.Database), naming, high, 5, true, "", "",
				"RaiseViolation(\"x\");", ConditionLanguage.CSharp, false, false, true, true, true, true, true, true, true, true, string.Empty);

			var server = (SelsaRen.Enforce.SqlServer.Server)Activator.CreateInstance(typeof(SelsaRen.Enforce.SqlServer.Server),
				BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { "Data Source=enforce-srv;Integrated Security=true" }, null);
			typeof(Controller).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, server);
			var database = new SelsaRen.Enforce.SqlServer.Database(new Microsoft.SqlServer.Management.Smo.Database(server.SmoServer, "Sales"), server);
			Resultset rs = c.Resultsets[c.AddNewResultset(4)];
			MethodInfo put = typeof(ResultsetItem).GetMethod("Put", BindingFlags.NonPublic | BindingFlags.Instance);
			// two failures of one category and severity on the server, two in the database
			foreach (EnforceRulePrincipal rule in new[] { serverRule, serverRule, dbRule, dbRule })
			{
				ResultsetItem item = rs.NewItem;
				put.Invoke(item, new object[] { rule, rule == dbRule ? database : null, rule == dbRule ? (object)database : server, RunResultScope.Fail, 0UL, null, "violated", 10u });
				rs.Add(item);
			}

			string file = Path.Combine(Path.GetTempPath(), "enforce-" + Guid.NewGuid().ToString("N") + ".html");
			string project = Path.ChangeExtension(file, c.Project.CurrentExt);
			try
			{
				c.Project.Save(project);
				c.ExportResultsetToHTML(rs.ID, rs.GetAllResults(), file);
				Assert.Equal(2, Regex.Matches(File.ReadAllText(file), Regex.Escape("<tr><td>Naming</td><td>2/20</td>")).Count);
			}
			finally
			{
				File.Delete(file);
				File.Delete(project);
				typeof(Controller).GetField("server", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, null);
			}
		}

		[Fact]
		public void RuleBaseSavedWithoutAutoIncrementKeepsItsVersionWhenSavedAgain()
		{
			ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, new Version(1, 0, 0, 0));
			Controller c = Controller.Instance;
			c.Application = Controller.EngineApplication.SelsaRenManage;
			c.StartNewProject();
			c.Project.Version.AutoIncrement = false;

			string file = Path.Combine(Path.GetTempPath(), "enforce-" + Guid.NewGuid().ToString("N") + "." + c.Project.CurrentExt);
			try
			{
				c.Project.Save(file);
				Assert.True(c.LoadProject(file));
				Assert.False(c.Project.Version.AutoIncrement);
				c.Project.Save(file);
				Assert.Equal("1.0.0", c.Project.Version.ToString());
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
