using System;
using System.IO;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using Xunit;

namespace SourceControl.Tests
{
    public class PerforceTests
    {
        [Fact]
        public void LoginReportsTheServerThatCannotBeReached()
        {
            var local = Path.Combine(Path.GetTempPath(), "scp4-" + Guid.NewGuid().ToString("N"));
            ISourceControlImplementor implementor = Drivers.Implementor(SCNativeType.Perforce);

            var error = Assert.ThrowsAny<Exception>(() =>
                implementor.Login("login=tester;password=secret;host=perforce.invalid:1666;depot=depot;workspace=ws;url=perforce.invalid:1666;repository=depot", local, true));

            Assert.Contains("perforce.invalid:1666", error.Message);
        }
    }
}
