using System;
using System.Threading;
using SelsaRen.Audit;
using SelsaRen.Audit.Processor.Core;
using Xunit;

namespace ComplyProcessor.Tests
{
    public class AuditProcessorStarterTests
    {
        private class TestManagerActor : ManagerActor
        {
            public readonly ManualResetEventSlim HasStarted = new ManualResetEventSlim();

            protected override void Started()
            {
                HasStarted.Set();
                base.Started();
            }
        }

        [Fact]
        public void StarterRefusesEachBadArgumentWithItsOwnCode()
        {
            Func<InstanceData, string, int, ManagerActor> create = (d, h, p) => { throw new InvalidOperationException("no actor for bad arguments"); };

            Assert.Equal(-2, ProcessorStarter.StartProcessor(new[] { "HOST", "folder", "central" }, false, create));
            Assert.Equal(-2, ProcessorStarter.StartProcessor(new[] { "--test", "HOST", "folder", "central" }, false, create));
            Assert.Equal(-3, ProcessorStarter.StartProcessor(new[] { "", "folder", "central", "9000" }, false, create));
            Assert.Equal(-4, ProcessorStarter.StartProcessor(new[] { "HOST", " ", "central", "9000" }, false, create));
            Assert.Equal(-5, ProcessorStarter.StartProcessor(new[] { "HOST", "folder", "", "9000" }, false, create));
            Assert.Equal(-6, ProcessorStarter.StartProcessor(new[] { "HOST", "folder", "central", "0" }, false, create));
            Assert.Equal(-6, ProcessorStarter.StartProcessor(new[] { "HOST", "folder", "central", "65536" }, true, create));
            Assert.Equal(-1, ProcessorStarter.StartProcessor(new[] { "--test", "HOST", "folder", "central", "9000" }, false, create));
        }

        // The distributed and central programs hand their arguments to the starter, which builds the
        // instance and starts the manager actor the program creates (or, under --test, runs the test
        // callback instead).
        [Fact]
        public void StarterBuildsTheInstanceAndStartsTheManager()
        {
            string folder = System.IO.Path.GetTempPath();
            InstanceData tested = null;
            Assert.Equal(7, ProcessorStarter.StartProcessor(new[] { "--test", "HOST\\SQL1", folder, "central", "9000", "CLUSTER1" }, false,
                (d, h, p) => null, (d, h, p) => { tested = d; return p == 9000 && h == "central" ? 7 : 0; }));
            Assert.Equal(folder, tested.Folder);
            Assert.True(tested.Instance.Name.IsCluster);
            Assert.Equal("CLUSTER1", tested.Instance.Name.ClusterName);

            var actor = new TestManagerActor();
            InstanceData created = null;
            Assert.Equal(0, ProcessorStarter.StartProcessor(new[] { "HOST", folder, "central", "9000" }, true,
                (d, h, p) => { created = d; return actor; }));
            try
            {
                Assert.True(actor.HasStarted.Wait(10000), "the manager actor was not started");
                Assert.True(created.Instance.IsCentral);
                Assert.False(created.Instance.Name.IsCluster);
            }
            finally
            {
                actor.Stop();
            }
        }
    }
}
