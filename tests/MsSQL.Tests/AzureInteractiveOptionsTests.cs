using System;
using System.IO;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using Xunit;

namespace MsSQL.Tests
{
    public class AzureInteractiveOptionsTests
    {
        [Fact]
        public void AddOrUpdate_SavesTheList_LoadReadsItBack()
        {
            string dataHome = Path.Combine(Path.GetTempPath(), "MsSQL.Tests." + Guid.NewGuid().ToString("N"));
            string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            try
            {
                ProductInfo.Instance.Initialize(SelsaRenProductId.Test, new Version(1, 0));
                var saved = new AzureInteractiveOptions();
                saved.AddOrUpdate(new AzureInteractiveClient { ServerName = "srv1", ClientId = "client-1", RedirectUrl = "http://localhost", UseProvider = false });
                saved.AddOrUpdate(new AzureInteractiveClient { ServerName = "srv1", ClientId = "client-2" });

                var loaded = new AzureInteractiveOptions();
                loaded.Load();

                Assert.Single(loaded);
                AzureInteractiveClient client = loaded.FindAzureOptionsByServerName("srv1");
                Assert.Equal("client-2", client.ClientId);
                Assert.Equal("", client.RedirectUrl);
                Assert.True(client.UseProvider);
                Assert.Null(loaded.FindAzureOptionsByServerName("srv2"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
                foreach (string dir in Directory.GetDirectories(Path.GetTempPath(), Path.GetFileName(dataHome) + "*"))
                {
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
