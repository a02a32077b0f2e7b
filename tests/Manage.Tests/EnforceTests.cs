using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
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
	}
}
