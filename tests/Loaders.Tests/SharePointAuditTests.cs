using System;
using System.Reflection;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Site;
using Xunit;

namespace Loaders.Tests
{
    public class SharePointAuditTests
    {
        public class SiteAudit
        {
            public int AuditFlags { get; set; }
        }

        [Fact]
        public void ASiteAuditingCheckOutAndCheckInReadsAsThoseTwoEvents()
        {
            var audit = (Audit)Activator.CreateInstance(typeof(Audit), BindingFlags.Instance | BindingFlags.NonPublic, null,
                new object[] { new SiteAudit { AuditFlags = 3 } }, null);

            Assert.Equal(AuditMaskType.CheckOut | AuditMaskType.CheckIn, audit.AuditFlags);
            Assert.False(audit.AuditFlags.HasFlag(AuditMaskType.View));
        }
    }
}
