using System.Reflection;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using Xunit;

namespace Formatting.Tests
{
    public class HighlighterObjectsTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        [Fact]
        public void ScriptObjectWithAddedParameters_CountsThem()
        {
            var type = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects.ScriptObject", true);
            object scriptObject = System.Activator.CreateInstance(type);
            type.GetMethod("AddParameter").Invoke(scriptObject, new object[] { "@id", "int" });

            Assert.Equal(1, (int)type.GetProperty("ParametersCount").GetValue(scriptObject, null));
        }

        [Fact]
        public void ClonedMergedSource_KeepsItsColumns()
        {
            var type = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement.DataSource", true);
            object merged = type.GetConstructor(Any, null, new[] { typeof(string), typeof(bool), typeof(MetadataHelper) }, null).Invoke(new object[] { "_A_B", true, null });
            object columns = type.GetProperty("Columns", Any).GetValue(merged, null);
            columns.GetType().GetProperty("IsCaseInsensitiveColumns", Any).SetValue(columns, true, null);
            type.GetMethod("AddColumn", Any, null, new[] { typeof(string) }, null).Invoke(merged, new object[] { "Id" });

            object clone = type.GetMethod("Clone").Invoke(merged, null);
            object cloneColumns = type.GetProperty("Columns", Any).GetValue(clone, null);

            Assert.NotNull(columns.GetType().GetMethod("Find", Any).Invoke(cloneColumns, new object[] { "Id" }));
        }
    }
}
