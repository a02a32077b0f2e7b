using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Misc;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.Info.Utils;
using Xunit;

namespace Manage.Tests
{
    public class DocumentJobTests
    {
        [Fact]
        public void DocumentJobWhoseOutputFileIsOpenEndsFailedAsInUse()
        {
            string folder = Path.Combine(Path.GetTempPath(), "manage-doc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var command = new DocumentCommand
            {
                OutputFolder = folder,
                FileName = "%Server%",
                FileFormatIndex = 4,
                DocumentationFilters = new DocumentationFilters { Information = true },
                Servers = new List<SqlServerInfo> { new SqlServerInfo { IsSnapshot = true, SnapshotName = "prod-monday" } }
            };

            // the product name the agent sets at start goes into every connection string
            ProductInfo.Instance.Initialize(SelsaRenProductId.Manage, new Version(1, 0, 0, 0));
            using (new FileStream(Path.Combine(folder, "prod-monday.pdf"), FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.Equal(JobResultEnum.Fail, command.Execute());
            }
            Assert.Equal(SelsaRen.Manage.Shared.Properties.Resources.DocumentInUse, command.Message);
            Assert.Null(command.FilePath);
        }
    }
}
