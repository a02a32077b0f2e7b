using System.IO;
using SmallParts.Tests;
using Xunit;

namespace SmallApps.Tests
{
    public class ShortcutUpdaterTests
    {
        private const string Exe = "SelsaRen.Comply.ShortcutUpdater.exe";

        [Fact]
        public void Update_PointsShortcutAtTargetAndItsFolder()
        {
            string dir = ProgramRunner.NewTempDirectory();
            string shortcut = Path.Combine(dir, "app.lnk");
            string binDir = Path.Combine(dir, "bin");
            Directory.CreateDirectory(binDir);
            string target = Path.Combine(binDir, "tool.exe");
            File.WriteAllText(shortcut, "");
            File.WriteAllText(target, "");

            int exitCode = ProgramRunner.Run(Exe, "\"" + shortcut + "\" \"" + target + "\"", dir);

            Assert.Equal(0, exitCode);
            string[] lines = File.ReadAllLines(shortcut);
            Assert.Contains("TargetPath=" + target, lines);
            Assert.Contains("WorkingDirectory=" + binDir, lines);
        }

        [Theory]
        [InlineData("one", false, true)]
        [InlineData("missing-shortcut", false, true)]
        [InlineData("missing-target", true, false)]
        public void BadArguments_ExitMinusOneAndLeaveShortcut(string kind, bool shortcutExists, bool targetExists)
        {
            string dir = ProgramRunner.NewTempDirectory();
            string shortcut = Path.Combine(dir, "app.lnk");
            string target = Path.Combine(dir, "tool.exe");
            if (shortcutExists)
                File.WriteAllText(shortcut, "");
            if (targetExists)
                File.WriteAllText(target, "");
            string arguments = kind == "one" ? "\"" + shortcut + "\"" : "\"" + shortcut + "\" \"" + target + "\"";

            int exitCode = ProgramRunner.Run(Exe, arguments, dir);

            // Environment.ExitCode -1 reaches the shell as 255.
            Assert.Equal(255, exitCode);
            if (shortcutExists)
                Assert.Equal("", File.ReadAllText(shortcut));
        }
    }
}
