using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.Formatting.Formatting;
using Xunit;

namespace Formatting.Tests
{
    public class ResourceTextsTests
    {
        [Fact]
        public void OptionsLocationsAndSystemFunctionHints_ReadTheirTexts()
        {
            // an out-of-range proper-case offset is refused with the library's message
            var options = new FormattingOptions();
            var refused = Assert.Throws<ArgumentOutOfRangeException>(() => options.CaseKeywordProperOffset = -1);
            Assert.StartsWith("The offset is out of range.", refused.Message);

            // a highlighting location prints itself one-based
            Assert.Equal("Position 12, line 2, column 5", new SelsaRen.Common.Formatting.SyntaxHighlighting.Location(12, 1, 4).ToString());

            // the system functions autocomplete offers, from the embedded list
            var helper = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.SystemFunctionHintHelper", true);
            object source = helper.GetMethod("LoadSystemAggregates", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            var names = ((IEnumerable)source.GetType().GetMethod("GetHints").Invoke(source, null)).Cast<object>()
                .Select(h => (string)h.GetType().GetProperty("DisplayName").GetValue(h, null)).ToList();
            Assert.Contains("SUM", names);
            Assert.Contains("GETDATE", names);

            // the extended procedures the highlighting checks take as existing on a 2012 server
            var loader = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.SyntaxHighlighting.SystemObjectsLoader", true);
            object metadata = loader.GetMethod("GetSystemObjectMetadata", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { 110 });
            var procedures = ((IEnumerable)metadata.GetType().GetMethod("FindObjects", new[] { typeof(SelsaRen.Common.Refactoring.Enums.SqlTypes) })
                .Invoke(metadata, new object[] { SelsaRen.Common.Refactoring.Enums.SqlTypes.Procedure })).Cast<object>()
                .Select(o => (string)o.GetType().GetProperty("Name").GetValue(o, null)).ToList();
            Assert.Contains("xp_cmdshell", procedures);
        }
    }
}
