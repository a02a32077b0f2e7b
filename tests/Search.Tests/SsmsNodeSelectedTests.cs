using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Search.Ssms.SsmsLibrary;
using Xunit;

namespace Search.Tests
{
    public class SsmsNodeSelectedTests
    {
        private sealed class Node : INodeInformation
        {
            public string Context => "Server[@Name='srv']/Database[@Name='Sales']/Table[@Name='Orders' and @Schema='dbo']";
            public SqlOlapConnectionInfoBase Connection => new SqlConnectionInfo("srv");
            public string Name => "Orders";
            public INodeInformation Parent => null;
            public string UrnPath => Context;
            public object this[string name] => null;
            public object GetService(Type serviceType) => null;
        }

        [Fact]
        public void ASelectedTableNodeIsOfferedTheTableMenu()
        {
            var tableMenu = new KeyValuePair<string, SsmsMenu>("Table", new SsmsMenu("Table", "SelsaRen Search", "Table", false, null, string.Empty));

            var args = new SsmsNodeSelectedEventArgs(new SsmsNodeContext(new Node()), new List<KeyValuePair<string, SsmsMenu>> { tableMenu });

            Assert.Equal(new[] { tableMenu }, args.CompatibleMenus);
        }
    }
}
