using System.IO;
using System.Linq;
using SelsaRen.QueryExecutionPlan.Deadlocks;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ViewModel.Layout;
using Xunit;

namespace Plan.Tests
{
    public class DeadlockTests
    {
        internal const string Graph = @"<deadlock victim=""process2"">
 <process-list>
  <process id=""process1"" taskpriority=""0"" logused=""300"" waitresource=""KEY: 5:72057594043564032 (a0c936a3c965)"" waittime=""4000"" ownerId=""1001"" lasttranstarted=""2024-03-01T10:00:00.123"" XDES=""0x1"" lockMode=""U"" status=""suspended"" spid=""53"" sbid=""0"" ecid=""0"" priority=""0"" lastbatchstarted=""2024-03-01T10:00:00.100"" lastbatchcompleted=""2024-03-01T09:59:59.000"" clientapp=""AppA"" hostname=""HOST1"" loginname=""sa"" isolationlevel=""read committed (2)"" currentdb=""5"">
   <executionStack><frame procname=""adhoc"" line=""2"">  UPDATE dbo.T2 SET b = 1  </frame></executionStack>
   <inputbuf>UPDATE dbo.T2 SET b = 1</inputbuf>
  </process>
  <process id=""process2"" taskpriority=""0"" logused=""200"" waitresource=""PAGE: 5:1:312"" waittime=""3000"" ownerId=""1002"" lasttranstarted=""2024-03-01T10:00:01"" XDES=""0x2"" lockMode=""X"" status=""suspended"" spid=""54"" sbid=""0"" ecid=""0"" priority=""0"" lastbatchstarted=""2024-03-01T10:00:01"" lastbatchcompleted=""2024-03-01T10:00:00"" clientapp=""AppB"" hostname=""HOST2"" loginname=""sa"" isolationlevel=""read committed (2)"" currentdb=""5"">
   <executionStack><frame procname=""adhoc"" line=""1"">UPDATE dbo.T1 SET a = 1</frame></executionStack>
   <inputbuf>UPDATE dbo.T1 SET a = 1</inputbuf>
  </process>
 </process-list>
 <resource-list>
  <keylock hobtid=""72057594043564032"" dbid=""5"" objectname=""db.dbo.T2"" indexname=""PK_T2"" id=""lock1"" mode=""X"" associatedObjectId=""72057594043564032"">
   <owner-list><owner id=""process2"" mode=""X""/></owner-list>
   <waiter-list><waiter id=""process1"" mode=""U"" requestType=""wait""/></waiter-list>
  </keylock>
  <pagelock fileid=""1"" pageid=""312"" dbid=""5"" objectname=""db.dbo.T1"" id=""lock2"" mode=""IX"" associatedObjectId=""72057594043629568"">
   <owner-list><owner id=""process1"" mode=""IX""/></owner-list>
   <waiter-list><waiter id=""process2"" mode=""X"" requestType=""wait""/></waiter-list>
  </pagelock>
 </resource-list>
</deadlock>";

        [Fact]
        public void Parse_reads_victim_locks_owners_and_waiters()
        {
            var victims = DeadlocksParser.Parse(new StringReader("<deadlock-list>" + Graph + "</deadlock-list>"));

            var victim = Assert.Single(victims);
            Assert.Equal(54, victim.Spid);
            Assert.Equal("UPDATE dbo.T1 SET a = 1 ", victim.TextData);
            Assert.Equal(2, victim.Keylocks.Count);

            var key = victim.Keylocks[0];
            Assert.Equal(LockType.KeyLock, key.LockType);
            Assert.Equal("db.dbo.T2.PK_T2", key.Name);
            Assert.Equal(54, key.Owners.Single().spid);
            Assert.Equal("Owner mode: X", key.Owners.Single().ModeWithOrder);
            Assert.Equal("Request mode: U", key.Waiters.Single().ModeWithOrder);

            var page = victim.Keylocks[1];
            Assert.Equal(LockType.PageLock, page.LockType);
            Assert.True(page.IsRidLock);
            Assert.Equal(4, victim.Processes.Count);
            Assert.Equal(4, victim.ProcessesByKeylock.Count);
            // the lock name carries the wait resource of the process found waiting on it
            Assert.Equal(key.KeyLockName + "[KEY: 5:72057594043564032 (a0c936a3c965)]", victim.ProcessesByKeylock[0].Keylock);
        }

        [Fact]
        public void An_object_lock_is_named_after_its_object()
        {
            string graph = Graph.Replace(@"<pagelock fileid=""1"" pageid=""312"" dbid=""5"" objectname=""db.dbo.T1""", @"<objectlock lockPartition=""0"" objid=""245575913"" subresource=""FULL"" dbid=""5"" objectname=""db.dbo.T1""")
                                .Replace("</pagelock>", "</objectlock>");
            var victim = DeadlocksParser.Parse(new StringReader(graph)).Single();

            var objectLock = victim.Keylocks[1];
            Assert.Equal(LockType.ObjectLock, objectLock.LockType);
            Assert.EndsWith(": db.dbo.T1", objectLock.KeyLockName);
        }

        [Fact]
        public void Diagram_has_a_node_per_process_and_lock_with_owner_and_waiter_arrows()
        {
            var victim = DeadlocksParser.Parse(new StringReader(Graph)).Single();
            var diagram = DeadlockDiagramViewModelManager.CreateDeadlockDiagramViewModel(victim);

            Assert.Equal(new[] { "#54: AppB@HOST2", "#53: AppA@HOST1", "db.dbo.T2.PK_T2" }, diagram.Nodes.Take(3).Select(n => n.Name));
            Assert.Equal(4, diagram.Nodes.Count);
            Assert.Equal(2, diagram.Nodes.Count(n => n.IsKeylock));
            Assert.Equal(4, diagram.Connections.Count);

            var keyNode = diagram.Nodes[2];
            var owner = diagram.Connections.Cast<DeadlockConnectionViewModel>().Single(c => c.SourceConnector.ParentNode == keyNode);
            Assert.Equal("Owner mode: X", owner.Name);
            Assert.Equal("#54: AppB@HOST2", owner.DestConnector.ParentNode.Name);
            var waiter = diagram.Connections.Cast<DeadlockConnectionViewModel>().Single(c => c.DestConnector.ParentNode == keyNode);
            Assert.Equal("Request mode: U", waiter.Name);
            Assert.Equal("#53: AppA@HOST1", waiter.SourceConnector.ParentNode.Name);
            Assert.Equal(2, keyNode.AttachedConnections.Count);
        }

        [Fact]
        public void Small_diagram_is_laid_out_as_a_ring_from_the_victim_along_waits_and_owners()
        {
            var victim = DeadlocksParser.Parse(new StringReader(Graph)).Single();
            var diagram = DeadlockDiagramViewModelManager.CreateDeadlockDiagramViewModel(victim);

            DeadlockDiagramLayoutProvider.LayoutNodes(diagram.Nodes);

            Assert.Equal(new[] { "0", "1", "2", "3" }, diagram.Nodes.Select(n => n.NodeDiagramId));
            // victim (spid 54) -> the page lock it waits for -> that lock's owner (spid 53) -> the key lock spid 53 waits for
            Assert.Equal(new[] { 50.0, 915, 550, 550 }, diagram.Nodes.Select(n => n.X));
            Assert.Equal(new[] { 100.0, 100, 230, 40 }, diagram.Nodes.Select(n => n.Y));
            Assert.Equal(diagram.Nodes.Select(n => n.X), diagram.Nodes.Select(n => n.TempX));
        }

        [Fact]
        public void Each_deadlock_in_a_file_gives_its_own_record()
        {
            var victims = DeadlocksParser.Parse(new StringReader("<deadlock-list>" + Graph + Graph.Replace("victim=\"process2\"", "") + "</deadlock-list>"));

            Assert.Equal(2, victims.Count);
            // with no victim attribute and no victim-list the first process stands as the victim
            Assert.Equal(53, victims[1].Spid);
        }

        [Fact]
        public void Lock_names_and_node_properties_follow_the_lock_kind()
        {
            var graph = Graph.Replace(@"<waiter id=""process1"" mode=""U"" requestType=""wait""/>", @"<waiter id=""process9"" mode=""U"" requestType=""wait""/>")
                .Replace(@" </resource-list>", @"  <exchangeEvent id=""Pipe1"" WaitType=""e_waitPipeGetRow"" nodeId=""2"">
   <owner-list><owner id=""process1""/></owner-list>
   <waiter-list><waiter id=""process2""/></waiter-list>
  </exchangeEvent>
  <objectlock lockPartition=""0"" objid=""5"" subresource=""FULL"" dbid=""5"" objectname=""db.dbo.T3"" id=""lock3"" mode=""X"" associatedObjectId=""5"">
   <owner-list><owner id=""process2"" mode=""X""/></owner-list>
   <waiter-list><waiter id=""process1"" mode=""IX"" requestType=""wait""/></waiter-list>
  </objectlock>
 </resource-list>");
            var victim = DeadlocksParser.Parse(new StringReader(graph)).Single();

            // the waiter is no known process: the lock is tied to the process whose wait resource names its object
            var key = victim.Keylocks[0];
            Assert.Empty(key.Waiters);
            Assert.Equal(key.KeyLockName + "[KEY: 5:72057594043564032 (a0c936a3c965)]", victim.ProcessesByKeylock[0].Keylock);

            var exchange = victim.Keylocks[2];
            Assert.Equal(LockType.ExchangeEvent, exchange.LockType);
            Assert.Equal(exchange.KeyLockName, victim.ProcessesByKeylock.First(p => p.Keylock.StartsWith(exchange.KeyLockName)).Keylock);
            Assert.False(exchange.NodePropertiesVisible);

            var objectLock = victim.Keylocks[3];
            Assert.Equal(LockType.ObjectLock, objectLock.LockType);
            Assert.False(objectLock.NodePropertiesVisible);
            Assert.True(key.NodePropertiesVisible);
        }

        [Fact]
        public void Lock_names_join_only_the_parts_there_are()
        {
            var victim = DeadlocksParser.Parse(new StringReader(Graph)).Single();

            Assert.Equal("db.dbo.T2.PK_T2", victim.Keylocks[0].Name);
            // the page lock has no index name
            Assert.Equal("db.dbo.T1", victim.Keylocks[1].Name);
            Assert.EndsWith(": db.dbo.T1", victim.Keylocks[1].KeyLockName);
        }

        [Fact]
        public void Input_without_a_deadlock_is_refused()
        {
            Assert.ThrowsAny<System.Exception>(() => DeadlocksParser.Parse(new StringReader("<deadlock-list/>")));
        }
    }
}
