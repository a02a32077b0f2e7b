using System;
using System.IO;
using SelsaRen.Ssc.Communication;
using Xunit;

namespace SourceControl.Tests
{
    public class SscTests
    {
        [Fact]
        public void AFileCopiedToTheHostComesBackAndIsDeleted()
        {
            var location = Path.Combine(Path.GetTempPath(), "scssc-" + Guid.NewGuid().ToString("N"), "Agent");
            var server = new SscServer();
            try
            {
                Assert.True(server.CopyFileToServer("agent.cfg", new byte[] { 1, 2, 3 }, location));
                Assert.True(server.CopyFileFromServer("agent.cfg", location, out var data));
                Assert.Equal(new byte[] { 1, 2, 3 }, data);

                Assert.True(server.DeleteFromServer(Path.Combine(location, "agent.cfg")));
                Assert.False(server.CopyFileFromServer("agent.cfg", location, out data));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(location), true);
            }
        }
    }
}
