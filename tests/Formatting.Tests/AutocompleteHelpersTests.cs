using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Formatting.Tests
{
    public class AutocompleteHelpersTests
    {
        [Fact]
        public void ObjectNameTypedAtTextStart_KeepsItsSchema()
        {
            var helper = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.ObjectNameHelper", true);
            var args = new object[] { "dbo.Ta", 6, null, null };
            helper.GetMethod("GetObjectName", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);

            Assert.Equal("Ta", args[3]);
            Assert.Equal("dbo", args[2].GetType().GetProperty("SchemaName").GetValue(args[2], null));
        }

        [Fact]
        public void DataTypeMethodsOfA2012Server_IncludeTheEarlierVersions()
        {
            var helper = typeof(FormattingOptions).Assembly.GetType("SelsaRen.Common.Formatting.Autocomplete.Helpers.DataTypesObjectMethodsHelper", true);
            var methods = (List<string>)helper.GetMethod("GetAllMethods").Invoke(null, new object[] { new DbDescription { ServerVersion = 110 } });

            Assert.Contains("Query", methods);
            Assert.Contains("STArea", methods);
            Assert.Contains("STCurveN", methods);
        }
    }
}
