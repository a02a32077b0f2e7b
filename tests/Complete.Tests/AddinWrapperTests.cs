using System;
using SelsaRen.Complete;
using Xunit;

namespace Complete.Tests
{
    public class AddinWrapperTests
    {
        // Complete has no product of its own in the activation library, so its licence manager is refused:
        // the about and activation commands stop there instead of opening their screens.
        [Fact]
        public void AboutAndActivateStopAtTheRefusedLicenceManager()
        {
            Assert.Contains("No licensed product", Assert.Throws<InvalidOperationException>(() => AddinWrapper.About(null)).Message);
            Assert.Contains("No licensed product", Assert.Throws<InvalidOperationException>(() => AddinWrapper.Activate(null)).Message);
        }
    }
}
