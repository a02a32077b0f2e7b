using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControlUI;
using Xunit;
using DatabaseModel = SelsaRen.Common.SC.DatabaseModel;

namespace SourceControl.Tests
{
    /// <summary>
    /// Gen A's add-in (124): the Object Explorer menu and node checks, the shared objects table and the static data file.
    /// </summary>
    public sealed class SsmsAddinMendTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scmend-" + Guid.NewGuid().ToString("N"));

        public SsmsAddinMendTests()
        {
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        private sealed class Node : INodeInformation
        {
            public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
            public string Name { get; set; }
            public string Context { get; set; }
            public string UrnPath { get; set; }
            public SqlOlapConnectionInfoBase Connection { get; set; } = new NodeConnection();
            public INodeInformation Parent { get; set; }
            public object this[string name] => Properties.TryGetValue(name, out var value) ? value : null;
            public object GetService(Type serviceType) => serviceType == typeof(INodeInformation) ? this : null;
        }

        private sealed class NodeConnection : SqlConnectionInfo
        {
            public NodeConnection() : base("SRV1", "tester", "secret")
            {
            }

            public override string ConnectionString => "Data Source=SRV1;User ID=tester;Password=secret";
        }

        /// <summary>A stand-in for an interface: each call is answered by the given function.</summary>
        private sealed class Answer : RealProxy
        {
            private readonly Func<string, object> m_answer;

            private Answer(Type type, Func<string, object> answer) : base(type)
            {
                m_answer = answer;
            }

            public static T Of<T>(Func<string, object> answer) => (T)new Answer(typeof(T), answer).GetTransparentProxy();

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                try
                {
                    return new ReturnMessage(m_answer(call.MethodName), null, 0, null, call);
                }
                catch (Exception ex)
                {
                    return new ReturnMessage(ex, call);
                }
            }
        }

        /// <summary>
        /// The database node's source control menu (its root breaks before, as the embedded menu configuration has
        /// it) is shown after its separator, and a copy of the menu keeps the items' node.
        /// </summary>
        [Fact]
        public void TheSourceControlMenuOfALinkedDatabaseIsShownAndACopyKeepsItsNode()
        {
            var node = new Node { Name = "Sales", Context = "Server[@Name='SRV1']/Database[@Name='Sales']" };
            var menu = new SsmsMenu("menuSourceControlDatabase", "More source control options", "Database", true, null, null, true) { Parent = node };
            menu.AddNewMenuItem("menuActionCenter", "Action center...", false, null, null, false, null, true);
            bool unlinked = SsmsManager.IsObjectIsInUnlinkedDb;
            SsmsManager.IsObjectIsInUnlinkedDb = false;
            try
            {
                ToolStripItem[] items = ((IWinformsMenuHandler)menu).GetMenuItems();

                Assert.IsType<ToolStripSeparator>(items[0]);
                Assert.Equal("More source control options", items[1].Text);
                Assert.True(items[1].Available);
            }
            finally
            {
                SsmsManager.IsObjectIsInUnlinkedDb = unlinked;
            }

            var copy = (SsmsMenu)menu.Clone();
            Assert.Same(node, copy.Parent);
            Assert.Same(node, menu.SubmenuItems[0].Value.Parent);
        }

        /// <summary>
        /// A table under a folder whose query hint lists the non-system objects is a user object; under the system
        /// objects' folder it is a system object.
        /// </summary>
        [Fact]
        public void ATableIsASystemObjectOnlyUnderTheSystemObjectsFilter()
        {
            var userFolder = new Node { Name = "Tables", Properties = { ["QueryHint"] = "Table[@IsSystemObject = 0]" } };
            var systemFolder = new Node { Name = "System Tables", Properties = { ["QueryHint"] = "Table[@IsSystemObject = 1]" } };
            const string table = "Server[@Name='SRV1']/Database[@Name='Sales']/Table[@Name='Orders' and @Schema='dbo']";

            Assert.False(new SsmsNodeContext(new Node { Name = "dbo.Orders", Context = table, Parent = userFolder }).IsSystemObject);
            Assert.True(new SsmsNodeContext(new Node { Name = "sys.Orders", Context = table, Parent = systemFolder }).IsSystemObject);
        }

        /// <summary>
        /// A check-in whose update of the shared objects table fails tells its caller.
        /// </summary>
        [Fact]
        public void ACheckInWhoseObjectsTableUpdateFailsIsReported()
        {
            var context = Answer.Of<ISqlDataContext>(method => throw new InvalidOperationException("the connection dropped"));
            var orders = new CommitPageObject(true, "Tables\\dbo.Orders.sql", "Orders", "dbo", SqlObjClass.Table, ChangeType.DifferentFile, true);

            var error = Assert.Throws<InvalidOperationException>(() => new SsmsHelper().CheckInQuery(context, orders, "Sales"));
            Assert.Equal("the connection dropped", error.Message);
        }

        /// <summary>
        /// A static data file of the repository is an insert-script entry on the commit page, and a table whose rows
        /// cannot be read (no server answers) gets no data file, rather than one with no rows.
        /// </summary>
        [Fact]
        public void StaticDataIsCommittedWithItsRowsOrNotAtAll()
        {
            CommitPageObject entry = Utility.CreateCommitPageObject("Tables\\StaticData\\dbo.Orders [Data].sql", ChangeType.OnlyInSourceControl, true, DatabaseModel.DedicatedDatabaseModel, m_root);
            Assert.Equal("Orders [Data]", entry.Name);
            Assert.True(entry.HasInsertScript);

            var database = Answer.Of<IDatabase>(method => method == "get_ConnectionString" ? "Data Source=127.0.0.1,1;Connect Timeout=2;User ID=tester;Password=secret" : null);
            var dmi = Answer.Of<IDatabaseMappingInfo>(method => method == "get_DatabaseInfo" ? database : null);
            string file = Path.Combine(m_root, "dbo.Orders.xml");

            Assert.ThrowsAny<Exception>(() => WrapperContainer.CreateXmlFileForStaticData("dbo", "Orders", file, dmi));
            Assert.False(File.Exists(file));
        }

        /// <summary>
        /// A script of a thousand lines and the same script with one more line are not the same file.
        /// </summary>
        [Fact]
        public void AScriptWithALineAddedAfterAThousandLinesDiffers()
        {
            string first = Path.Combine(m_root, "first.sql"), second = Path.Combine(m_root, "second.sql");
            string[] lines = Enumerable.Range(0, 1000).Select(i => "PRINT " + i).ToArray();
            File.WriteAllLines(first, lines);
            File.WriteAllLines(second, lines.Concat(new[] { "PRINT 'added'" }));

            Assert.False(Comparer.CheckEqualFileArrayByte(new FileInfo(first), new FileInfo(second)));
        }
    }
}
