using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor;
using Xunit;

namespace Refactor.Tests
{
    public class DataTypeTests
    {
        [Fact]
        public void TheTableTypeOfA2008ServerResolvesWithoutTimesPrecision()
        {
            var assembly = typeof(AddinWrapper).Assembly;
            object validation = assembly.GetType("SelsaRen.Refactor.ParameterValidation").GetProperty("Instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            validation.GetType().GetProperty("UserDefinedDataTypes").SetValue(validation, new List<SqlDataType>());
            validation.GetType().GetProperty("DatabaseDescription").SetValue(validation, new DbDescription { ServerVersion = 100 });

            object table = assembly.GetType("SelsaRen.Refactor.SqlIdentifier").GetMethod("ParseDataType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { "table" });

            Assert.Equal("table", table.ToString());
        }
    }
}
