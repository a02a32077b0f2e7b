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
    }
}
