using System;
using System.IO;
using System.Reflection;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Misc;
using Xunit;

namespace Refactor.Tests
{
    public class RefactorProcessorTests
    {
        // Behind the licence check: the switches are read as the processor reads them, then the script is formatted.
        [Fact]
        public void FormattingOntoAnExistingOutputEndsWithCode16()
        {
            string dir = Path.Combine(Path.GetTempPath(), "refactor-os-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            try
            {
                string input = Path.Combine(dir, "script.sql");
                File.WriteAllText(input, "select 1\n");
                File.WriteAllText(Path.Combine(dir, "out", "script.sql"), "kept\n");
                ProductInfo.Instance.Initialize((SelsaRenProductId)300172712, new Version(1, 0));
                var processor = (CliProcessor)Activator.CreateInstance(typeof(SelsaRen.Refactor.Cli.ErrorCode).Assembly.GetType("SelsaRen.Refactor.Cli.Console.RefactorProcessor"), true);
                typeof(CliProcessor).GetMethod("PreProcess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(processor, new object[] { new[] { "/is:" + input, "/os:" + Path.Combine(dir, "out"), "/frs" } });

                var ex = Assert.Throws<TargetInvocationException>(() => processor.GetType().GetMethod("FormattScriptCli").Invoke(processor, new object[] { input }));

                Assert.Equal(16, ((CliException)ex.InnerException).CliErrorCode);
                Assert.Equal("kept\n", File.ReadAllText(Path.Combine(dir, "out", "script.sql")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // A folder given with a trailing separator: the scripts directly in it keep their names under /os:, so an
        // existing output is found there (16) rather than the run writing under the input folder's whole path.
        [Theory]
        [InlineData("/frs")]
        [InlineData("/obf")]
        public void FolderInputWithTrailingSeparatorWritesBesideTheOutputRoot(string job)
        {
            string dir = Path.Combine(Path.GetTempPath(), "refactor-is-" + Guid.NewGuid().ToString("N"));
            string input = Path.Combine(dir, "in") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(input);
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            try
            {
                File.WriteAllText(Path.Combine(input, "script.sql"), "select 1\n");
                File.WriteAllText(Path.Combine(dir, "out", "script.sql"), "kept\n");
                ProductInfo.Instance.Initialize((SelsaRenProductId)300172712, new Version(1, 0));
                var processor = (CliProcessor)Activator.CreateInstance(typeof(SelsaRen.Refactor.Cli.ErrorCode).Assembly.GetType("SelsaRen.Refactor.Cli.Console.RefactorProcessor"), true);
                typeof(CliProcessor).GetMethod("PreProcess", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(processor, new object[] { new[] { "/is:" + input, "/os:" + Path.Combine(dir, "out"), job } });

                var ex = Assert.Throws<TargetInvocationException>(() => job == "/frs"
                    ? processor.GetType().GetMethod("FormattScriptCli").Invoke(processor, new object[] { input })
                    : processor.GetType().GetMethod("ObfuscateSqlCli").Invoke(processor, new object[] { input, new SelsaRen.Common.Formatting.Formatting.Obfuscation.ObfuscationOptions() }));

                Assert.Equal(16, ((CliException)ex.InnerException).CliErrorCode);
                Assert.Equal("kept\n", File.ReadAllText(Path.Combine(dir, "out", "script.sql")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
