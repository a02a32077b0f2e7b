using System;
using System.IO;
using SelsaRen.Common.Logging;
using Xunit;

namespace Common.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void LoggerWritesMessagesAtOrAboveItsLevelToItsFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LoggerTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Logger.LogFolder = folder;
                Logger.LogFileName = "tool.log";
                Logger.Level = LoggingLevel.Warning;

                Logger.Info("not written {0}", 1);
                Logger.Error("disk {0} is full", "C");
                Logger.Exception(new InvalidOperationException("broken pipe"));

                string text = File.ReadAllText(Path.Combine(folder, "tool.log"));
                Assert.Contains("disk C is full", text);
                Assert.Contains("broken pipe", text);
                Assert.DoesNotContain("not written", text);
            }
            finally
            {
                Logger.Level = LoggingLevel.NoLogging;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LogBundleIsPackedFromTheDefaultLogFolder()
        {
            typeof(Logger).TypeInitializer.Invoke(null, null); // the log settings a program starts with
            SelsaRen.Common.Misc.ProductInfo.Instance.Initialize(SelsaRen.Common.Misc.SelsaRenProductId.Test, new Version(1, 0));
            string zip = null;
            try
            {
                var packer = new LogsPacker();
                packer.Initialize();
                zip = packer.ZipLogFiles();

                Assert.True(File.Exists(zip));
                Assert.Equal(Path.GetDirectoryName(typeof(Logger).Assembly.Location), Path.GetDirectoryName(Path.GetDirectoryName(zip)));
            }
            finally
            {
                if (zip != null) Directory.Delete(Path.GetDirectoryName(zip), true);
            }
        }
    }
}
