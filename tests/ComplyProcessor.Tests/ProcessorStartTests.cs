using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Common.Misc;
using SelsaRen.Comply.Processor.Central;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared.Event;
using Xunit;

namespace ComplyProcessor.Tests
{
    public class ProcessorStartTests
    {
        private static int RunConsole(string exeName, params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exeName);
            return (int)Assembly.LoadFrom(exe).EntryPoint.Invoke(null, new object[] { args });
        }

        // Each processor console sets the product info first (here its arguments are short, so it then stops with -1): the
        // repository manager the central's integrity check opens reads the product version from it.
        [Fact]
        public void ConsolesSetTheProductInfoSoTheIntegrityCheckReachesTheRepositoryConnection()
        {
            var version = typeof(ProductInfo).GetProperty("Version");
            foreach (var exe in new[] { "SelsaRen.Comply.Processor.Console.exe", "SelsaRen.Comply.Processor.Distributed.Console.exe", "SelsaRen.Comply.Processor.Central.Console.exe" })
            {
                version.SetValue(ProductInfo.Instance, null);
                Assert.NotEqual(0, RunConsole(exe, "HOST"));
                Assert.NotNull(ProductInfo.Instance.Version);
            }

            // The manager's own constructor opens a package, whose hash needs key material missing from the sources: the
            // integrity actor needs only its event package and the repository's connection string (this machine over named
            // pipes, which SqlClient can't open here; a closed TCP port would wait out the manager's 300-second timeout).
            var manager = (CentralManagerActor)FormatterServices.GetUninitializedObject(typeof(CentralManagerActor));
            var packageField = typeof(ManagerActor).GetField("m_systemPackage", BindingFlags.NonPublic | BindingFlags.Instance);
            var package = FormatterServices.GetUninitializedObject(packageField.FieldType);
            packageField.FieldType.GetProperty("SystemEvents").SetValue(package, new List<SystemEventData>());
            packageField.SetValue(manager, package);
            typeof(ManagerActor).GetField("m_sync", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, new object());
            typeof(CentralManagerActor).GetField("m_crdConnectionString", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, "Data Source=np:localhost;Initial Catalog=SelsaRenCrd;User ID=audit;Password=audit");

            // As the central's external actor starts it on the console's request.
            var error = Assert.Throws<AggregateException>(() => new CrdIntegrityActor(manager).StartIntegrity().Wait()).GetBaseException();

            Assert.IsNotType<NullReferenceException>(error);
            Assert.Contains("System.Data.SqlClient", error.StackTrace);
        }
    }
}
