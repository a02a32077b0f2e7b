using System;
using System.IO;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using Xunit;

namespace SourceControl.Tests
{
    public class TfsTests
    {
        [Fact]
        public void LoginReportsTheCollectionThatCannotBeReached()
        {
            var local = Path.Combine(Path.GetTempPath(), "sctfs-" + Guid.NewGuid().ToString("N"));
            ISourceControlImplementor implementor = Drivers.Implementor(SCNativeType.TFS);

            // the collection and the server cannot be reached: the sign-in is refused, not passed
            Assert.ThrowsAny<AuthenticationException>(() =>
                implementor.Login("login=tester;password=secret;url=http://tfs.invalid:8080/tfs;branch=DefaultCollection;project=$/Db", local, true));
        }
    }
}
