using System.Collections.Generic;
using Microsoft.SqlServer.Management.Common;
using SelsaRen.Search.Ssms.SsmsLibrary;
using Xunit;

namespace Search.Tests
{
    public class SsmsNodeSelectedTests
    {
        [Fact]
        public void ASelectedTableNodeIsOfferedTheTableMenu()
        {
            var tableMenu = new KeyValuePair<string, SsmsMenu>("Table", new SsmsMenu("Table", "SelsaRen Search", "Table", false, null, string.Empty));

            var table = new SsmsAddinTests.Node("Orders", "Server[@Name='srv']/Database[@Name='Sales']/Table[@Name='Orders' and @Schema='dbo']") { Connection = new SqlConnectionInfo("srv") };

            var args = new SsmsNodeSelectedEventArgs(new SsmsNodeContext(table), new List<KeyValuePair<string, SsmsMenu>> { tableMenu });

            Assert.Equal(new[] { tableMenu }, args.CompatibleMenus);
        }
    }
}
