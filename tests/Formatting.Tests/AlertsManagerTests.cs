using System.Linq;
using SelsaRen.Common.Formatting.Alerts;
using Xunit;

namespace Formatting.Tests
{
    public class AlertsManagerTests
    {
        [Fact]
        public void EditAlert_RenamedToAnotherRulesName_KeepsBothRules()
        {
            var manager = new AlertsManager();
            manager.AddAlert(new Rule { Name = "Deletes" });
            manager.AddAlert(new Rule { Name = "Updates" });

            manager.EditAlert(new Rule { Name = "Updates" }, "Deletes");

            Assert.Equal(new[] { "Deletes", "Updates" }, manager.Rules.Select(r => r.Name).OrderBy(n => n));
        }
    }
}
