using Microsoft.SqlServer.Management.Common;
using SelsaRen.Debug.Ssms.SsmsLibrary;
using Xunit;

namespace Debug.Tests
{
    public class NodeContextTests
    {
        // DBG: the Object Explorer node a Debug menu is opened on is read into the server, database, schema, object and its type,
        // which pick the menus that apply and the procedure to debug.
        [Fact]
        public void NodeContext_reads_a_stored_procedure_node_and_its_connection()
        {
            var connection = new SqlConnectionInfo("srv1", "auditor", "pwd") { DatabaseName = "master" };

            var context = new SsmsNodeContext("Server[@Name='srv1']/Database[@Name='Sales']/StoredProcedure[@Name='usp_Get' and @Schema='dbo']", connection);

            Assert.Equal("srv1", context.Server);
            Assert.Equal("Sales", context.Database);
            Assert.Equal("dbo", context.Schema);
            Assert.Equal("usp_Get", context.NodeName);
            Assert.Equal("StoredProcedure", context.NodeType);
            Assert.Equal("auditor", context.UserName);
            Assert.False(context.IntegratedSecurity);
        }
    }
}
