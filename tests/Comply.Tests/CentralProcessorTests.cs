using System;
using System.IO;
using System.Linq;
using SelsaRen.Comply.Processor.Central;
using Xunit;

namespace Comply.Tests
{
    public class CentralProcessorTests
    {
        [Fact]
        public void PackageLoading_TakesTheReceivedPackagesOldestFirst()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            try
            {
                var now = DateTime.Now;
                foreach (var file in new[] { Tuple.Create("b.SelsaRenComplyPackage", -1), Tuple.Create("c.SelsaRenComplyPackage", -2), Tuple.Create("a.SelsaRenComplyPackage", -1), Tuple.Create("notes.txt", -3) })
                {
                    var path = Path.Combine(folder, file.Item1);
                    File.WriteAllText(path, "");
                    File.SetCreationTime(path, now.AddHours(file.Item2));
                    File.SetLastWriteTime(path, now.AddHours(file.Item2));
                }

                var packages = PackageLoadingActor.GetPackages(folder).ToList();

                Assert.Equal(new[] { "c.SelsaRenComplyPackage", "a.SelsaRenComplyPackage", "b.SelsaRenComplyPackage" }, packages);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
