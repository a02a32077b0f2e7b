using System.Linq;
using Newtonsoft.Json.Linq;
using SelsaRen.QueryExecutionPlan.DataModel.Enums;
using SelsaRen.QueryExecutionPlan.Interop.Diagram;
using Xunit;

namespace Plan.Tests
{
    public class InteropTests
    {
        [Fact]
        public void Deadlock_graph_becomes_diagram_json_with_a_shape_per_process_and_lock_and_labelled_arrows()
        {
            var json = JObject.Parse(Diagram.GenerateDeadlockJson(DeadlockTests.Graph));

            var objects = (JArray)json["objects"];
            Assert.Equal(4, objects.Count);
            Assert.Equal(new[] { "ellipse", "ellipse", "rectangle", "rectangle" }, objects.Select(o => (string)o["type"]));
            Assert.Equal(new[] { true, false, false, false }, objects.Select(o => (bool)o["victim"]));
            Assert.Equal("UPDATE dbo.T1 SET a = 1", (string)objects[0]["sqlStatement"]);
            Assert.Contains("Server process Id: 54", objects[0]["data"].Select(d => (string)d["value"]));
            // a key lock leaves its database id out, its object name stays
            var keyData = objects[2]["data"].Select(d => (string)d["value"]).ToList();
            Assert.Contains("Object name: db.dbo.T2", keyData);
            Assert.DoesNotContain(keyData, d => d.StartsWith("DB ID"));
            Assert.Contains("DB ID: 5", objects[3]["data"].Select(d => (string)d["value"]));

            // arrows sit on the shape they point into and name where they come from
            var keyArrow = Assert.Single(objects[2]["arrows"]);
            Assert.Equal((string)objects[1]["id"], (string)keyArrow["destObjectId"]);
            Assert.Equal("Request mode: U", (string)keyArrow["name"]);
            Assert.Equal("Owner mode: X", (string)objects[0]["arrows"].Single(a => (string)a["destObjectId"] == (string)objects[2]["id"])["name"]);
            Assert.Equal(50.0, (double)objects[0]["coordinates"]["x"]);
        }

        [Fact]
        public void Three_process_deadlock_is_laid_out_without_a_display()
        {
            // process 2 now waits on a page lock held by a third process, which waits on a key lock held by process 1
            string graph = DeadlockTests.Graph.Replace(@"<owner id=""process1"" mode=""IX""/>", @"<owner id=""process3"" mode=""IX""/>")
                .Replace(" </process-list>", @"  <process id=""process3"" taskpriority=""0"" logused=""100"" waitresource=""KEY: 5:1 (b1)"" waittime=""2000"" ownerId=""1003"" XDES=""0x3"" lockMode=""U"" status=""suspended"" spid=""55"" sbid=""0"" ecid=""0"" priority=""0"" clientapp=""AppC"" hostname=""HOST3"" loginname=""sa"" isolationlevel=""read committed (2)"" currentdb=""5"">
   <executionStack><frame procname=""adhoc"" line=""1"">UPDATE dbo.T3 SET c = 1</frame></executionStack>
   <inputbuf>UPDATE dbo.T3 SET c = 1</inputbuf>
  </process>
 </process-list>")
                .Replace(" </resource-list>", @"  <keylock hobtid=""1"" dbid=""5"" objectname=""db.dbo.T3"" indexname=""PK_T3"" id=""lock3"" mode=""X"" associatedObjectId=""1"">
   <owner-list><owner id=""process1"" mode=""X""/></owner-list>
   <waiter-list><waiter id=""process3"" mode=""U"" requestType=""wait""/></waiter-list>
  </keylock>
 </resource-list>");

            // the monitor's web API runs without an X display: the layout runs with DISPLAY unset, in a domain
            // of its own, whose drawing libraries have opened no display yet
            var display = System.Environment.GetEnvironmentVariable("DISPLAY");
            System.Environment.SetEnvironmentVariable("DISPLAY", null);
            var domain = System.AppDomain.CreateDomain("no display", null, System.AppDomain.CurrentDomain.SetupInformation);
            string json;
            try
            {
                json = ((DeadlockRoute)domain.CreateInstanceAndUnwrap(typeof(DeadlockRoute).Assembly.FullName, typeof(DeadlockRoute).FullName)).Json(graph);
            }
            finally
            {
                System.AppDomain.Unload(domain);
                System.Environment.SetEnvironmentVariable("DISPLAY", display);
            }
            var objects = (JArray)JObject.Parse(json)["objects"];

            Assert.Equal(6, objects.Count);
            Assert.Equal(6, objects.Select(o => ((double)o["coordinates"]["x"], (double)o["coordinates"]["y"])).Distinct().Count());
            Assert.Equal(1, objects.Count(o => (bool)o["victim"]));
            Assert.Equal(6, objects.Sum(o => o["arrows"].Count()));
        }

        public class DeadlockRoute : System.MarshalByRefObject
        {
            public string Json(string graph) => Diagram.GenerateDeadlockJson(graph);
        }

        [Fact]
        public void Deadlock_lock_types_are_combined()
        {
            Assert.Equal(SelsaRen.QueryExecutionPlan.Deadlocks.LockType.KeyLock | SelsaRen.QueryExecutionPlan.Deadlocks.LockType.PageLock, Diagram.GetDeadlockLockType(DeadlockTests.Graph));
        }

        [Fact]
        public void Plan_becomes_diagram_json_with_nodes_and_connections_joined_by_id()
        {
            var json = JObject.Parse(Diagram.GenerateExecutionPlanJson(ShowPlanTests.Plan, ModeEnum.Default, 0));

            var nodes = (JArray)json["Nodes"];
            var connections = (JArray)json["Connections"];
            Assert.Equal(new[] { "SELECT", "Nested Loops", "Clustered Index Scan", "Clustered Index Seek" }, nodes.Select(n => (string)n["Name"]));
            Assert.Equal(3, connections.Count);
            Assert.StartsWith("ExecPlan", (string)nodes[1]["Icon"]);
            // laid out: the operators stand apart, each arrow has a thickness
            Assert.Equal(4, nodes.Select(n => ((double)n["X"], (double)n["Y"])).Distinct().Count());
            Assert.All(connections, c => Assert.True((double)c["Thickness"] >= 1));
            foreach (var c in connections)
            {
                var source = nodes.Single(n => (int)n["Id"] == (int)c["SourceNodeId"]);
                var dest = nodes.Single(n => (int)n["Id"] == (int)c["DestNodeId"]);
                Assert.Contains((int)c["Id"], source["OutputConnectionIds"].Select(i => (int)i));
                Assert.Contains((int)c["Id"], dest["InputConnections"].Select(i => (int)i));
            }
        }
    }
}
