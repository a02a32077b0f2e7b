using System;
using System.Linq;
using System.Reflection;
using SelsaRen.UnitTest.Data.Helpers;
using Xunit;

namespace SelsaRen.UnitTest.Tests
{
    public class FrameworkScriptTests
    {
        // UNT: the built-in framework script is found and split into the batches InstallFramework runs one by one.
        [Fact]
        public void Builtin_framework_script_is_found_and_splits_into_one_batch_per_object()
        {
            string script = FrameworkHelper.GetDefaulttSQLtScript();
            string splitter = (string)typeof(FrameworkHelper).GetField("BATCH_SPLITTER_LINE", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

            string[] batches = script.Split(new[] { splitter }, StringSplitOptions.RemoveEmptyEntries)
                .Where(b => b.Trim().Length > 0).ToArray();

            Assert.Contains(batches, b => b.Contains("CREATE SCHEMA tSQLt"));
            Assert.Contains(batches, b => b.TrimStart().StartsWith("CREATE PROCEDURE tSQLt.Run "));
            Assert.Contains(batches, b => b.TrimStart().StartsWith("CREATE FUNCTION tSQLt.Info()"));
            Assert.Equal(16, batches.Length);

            Assert.Contains("clr enabled", FrameworkHelper.GetDefaultClrScript());
            Assert.Contains("SQLCop", FrameworkHelper.GetDefaultSQLCopScript());
        }
    }
}
