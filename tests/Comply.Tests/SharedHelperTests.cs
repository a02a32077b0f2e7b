using System;
using System.Threading;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared.Communication;
using SelsaRen.Comply.Shared.Event;
using Xunit;

namespace Comply.Tests
{
    public class SharedHelperTests
    {
        private class LoopbackManager : BaseCommunicationManager
        {
            public int Starts;

            public override event EventHandler<SendMessageEventArgs> MessageReceived { add { } remove { } }

            public override bool Connected { get { return true; } }

            public override bool StartInternal()
            {
                Interlocked.Increment(ref Starts);
                return true;
            }

            public override void StopInternal()
            {
            }
        }

        [Fact]
        public void CommunicationManager_StartsAgainWhileRunningAndAfterStop()
        {
            var manager = new LoopbackManager();
            manager.Start();
            Thread.Sleep(300);

            // The loop thread now waits for the next check; a second start leaves it running.
            manager.Start();
            Assert.Equal(1, manager.Starts);

            manager.Stop();
            manager.Start();
            Thread.Sleep(300);
            Assert.Equal(2, manager.Starts);
            manager.Stop();
        }

        [Fact]
        public void BeforeAfterRow_InsertedAndDeletedValues_Clone()
        {
            var row = new BeforeAfterRow
            {
                Id = Guid.NewGuid(),
                Values = new[]
                {
                    new BeforeAfterValue { Column = "Name", BeforeValue = null, Value = "new" },
                    new BeforeAfterValue { Column = "Price", BeforeValue = 5, Value = null }
                }
            };

            var clone = row.Clone();

            Assert.Equal("", clone.Values[0].BeforeValue);
            Assert.Equal("new", clone.Values[0].Value);
            Assert.Equal("5", clone.Values[1].BeforeValue);
            Assert.Equal("", clone.Values[1].Value);
        }

        [Fact]
        public void OrderedHashSet_KeepsInsertionOrderAfterRemovals()
        {
            var set = new HashSetEx<string>(null, StringComparer.OrdinalIgnoreCase, true);
            set.Add("a");
            set.Add("b");
            set.Add("c");
            set.Remove("a");
            set.Add("d");
            Assert.Equal(new[] { "b", "c", "d" }, set);

            set.ExceptWith(new[] { "c" });
            set.UnionWith(new[] { "C", "e" });
            Assert.Equal(new[] { "b", "d", "C", "e" }, set);

            set.Remove("D");
            Assert.Equal(new[] { "b", "C", "e" }, set);
        }
    }
}
