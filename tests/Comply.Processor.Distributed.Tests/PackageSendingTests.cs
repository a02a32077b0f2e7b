using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply;
using SelsaRen.Comply.Processor;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Distributed;
using Xunit;

namespace Comply.Processor.Distributed.Tests
{
    public class PackageSendingTests
    {
        // The manager's own constructor opens a package, whose hash needs key material missing from the sources; the
        // sending actor's folder scan needs only the instance's folders.
        [Fact]
        public void PackagesSavedInThePackagesFolder_AreQueuedForSendingByTheStartScan()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var manager = (DistributedMangerActor)FormatterServices.GetUninitializedObject(typeof(DistributedMangerActor));
            typeof(ManagerActor).GetProperty("Data").SetValue(manager, new InstanceData("AUDITED", false, folder));
            try
            {
                File.WriteAllBytes(Path.Combine(manager.Data.PackagesFolder, "saved" + Package.FILE_EXTENSION), new byte[] { 1 });
                var actor = new PackageSendingActor(manager);

                // As the actor's start runs it; not started, the scan runs here and the send it queues waits.
                typeof(PackageSendingActor).GetMethod("Started", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(actor, null);

                var available = (ConcurrentDictionary<string, bool>)typeof(PackageSendingActor)
                    .GetField("m_availablePackages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(actor);
                Assert.Equal(new[] { "saved" + Package.FILE_EXTENSION }, available.Keys.ToArray());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
