using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using SelsaRen.SourceControl.Domain;
using Xunit;

namespace SourceControl.Tests
{
    public class DomainFrameworkScriptTests
    {
        // the domain's SQLScripts resource class is internal: read through it as its own callers do
        private static readonly Type s_scripts = typeof(AddinLogger).Assembly.GetType("SelsaRen.SourceControl.Domain.Properties.SQLScripts", true);

        private static string Script(string name)
        {
            return (string)s_scripts.GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void EveryFrameworkScriptTheDomainAsksForIsFound()
        {
            var names = s_scripts.GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(string)).ToList();

            Assert.Equal(26, names.Count);
            foreach (var property in names)
            {
                var text = (string)property.GetValue(null);
                Assert.False(string.IsNullOrWhiteSpace(text), property.Name);
                Assert.DoesNotMatch(@"[^\r]\n", text);
            }
        }

        [Fact]
        public void SharedModelScriptsAreFilledAndSplitIntoBatches()
        {
            var create = string.Format(Script("CreateSharedModel"), 2020.0m.ToString(CultureInfo.InvariantCulture));
            var batches = create.Split(new[] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries);

            Assert.Equal(7, batches.Length);
            foreach (var table in new[] { "Objects", "ChangeLog", "ExcludedObjects", "Policies", "UserMappings" })
            {
                Assert.Contains(batches, b => b.Contains("CREATE TABLE [SelsaRen_SourceControl].[" + table + "]"));
            }
            Assert.Contains("RETURN 2020.0 END", batches.Last());

            var delete = string.Format(Script("DeleteSharedModel"), 7, "SCFramework", "db1", "user");
            Assert.Contains("DELETE FROM [SCFramework].[SelsaRen_SourceControl].[UserMappings] WHERE [DatabaseID] = 7", delete);
            Assert.Contains("WHERE [DatabaseName] = 7", delete);

            foreach (var filled in new[] { create, delete, string.Format(Script("CreateSharedModelTrigger"), "SCFramework") })
            {
                Assert.DoesNotMatch(@"\{\d+\}", filled);
            }
        }

        [Fact]
        public void TriggerScriptKeepsItsServerVersionBlocks()
        {
            var trigger = Script("CreateSharedModelTrigger");

            foreach (var tag in new[] { "ServerTrigger", "DatabaseTrigger", "NonCloud" })
            {
                Assert.Contains("/*" + tag + "\r\n", trigger);
                Assert.Contains("\r\n" + tag + "*/", trigger);
            }
            Assert.Contains("/*Cloud\r\n", Script("DeleteSharedModel"));
            Assert.DoesNotMatch(@"/\*Cloud[^*]*\r\nGO", Script("DeleteSharedModel"));
        }
    }
}
