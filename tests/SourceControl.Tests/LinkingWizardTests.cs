using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Forms;
using Xunit;

namespace SourceControl.Tests
{
    /// <summary>
    /// Gen A's linking wizard connects to the repository through its wrapper (the login step's test and validation).
    /// </summary>
    public sealed class LinkingWizardTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "sclw-" + Guid.NewGuid().ToString("N"));

        public LinkingWizardTests()
        {
            ProductInfoInternal.ProductName = ProductInfoInternal.ProductName ?? "SelsaRen Source Control";
            Directory.CreateDirectory(Path.Combine(m_root, "scripts"));
            File.WriteAllText(Path.Combine(m_root, "scripts", "dbo.Orders.sql"), "CREATE TABLE dbo.Orders (id int)");
        }

        public void Dispose()
        {
            foreach (var file in Directory.GetFiles(m_root, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void AScriptFolderIsLinkedThroughTheWorkingFolderDriver()
        {
            var driver = SourceControlDriverCollection.GetWorkingFolderDriver();
            var wrapper = new SrcControlWrapper();
            var linked = new ScConnectionInfo { IsNative = true, SourceControlType = driver.Descriptor.UniqueName, Repository = Path.Combine(m_root, "scripts"), WorkingFolder = Path.Combine(m_root, "local") };

            Assert.True(wrapper.Connect(driver, linked), wrapper.ErrorMessage);
            Assert.True(wrapper.IsConnected);
            Assert.NotNull(wrapper.RootFolder);
        }

        [Fact]
        public void AScriptFolderIsLinkedToALocalGitRepository()
        {
            var remote = Path.Combine(m_root, "remote.git");
            var init = Process.Start(new ProcessStartInfo("git", "init --bare --initial-branch=master \"" + remote + "\"") { UseShellExecute = false });
            init.WaitForExit();
            Assert.Equal(0, init.ExitCode);
            var driver = SourceControlDriverCollection.GetDrivers().Single(d => d.Descriptor.SourceControlType == SCNativeType.GIT);
            var wrapper = new SrcControlWrapper();
            var linked = new ScConnectionInfo { IsNative = true, SourceControlType = driver.Descriptor.UniqueName, Server = "file://" + remote, UserName = "tester", Branch = "master", WorkingFolder = Path.Combine(m_root, "local") };

            Assert.True(wrapper.Connect(driver, linked), wrapper.ErrorMessage);
            Assert.True(wrapper.IsConnected);
            Assert.NotNull(wrapper.RootFolder);
        }

        [Fact]
        public void TheLinkingWizardIsBuiltAsTheLinkCommandBuildsIt()
        {
            // without the database: its objects are listed from SQL Server once the wizard has a connection
            var parameters = new WizardParameters("SelsaRen Source Control", null, new DbTypeToFileNameMap(), new ComparisonOptions());

            using (var wizard = new SourceControlWizard(parameters, new SourceControlParams(new List<string> { "Sales" }, default)))
            {
                Assert.Equal("SelsaRen Source Control", ProductInfoInternal.ProductName);
            }
        }

        /// <summary>
        /// The login step validates behind the progress window; its Close button asks the running step to stop
        /// (under Mono, greying the window's system-menu close item threw from user32 and the step ran on).
        /// </summary>
        [Fact]
        public void TheProgressWindowsCloseButtonCancelsTheRunningValidation()
        {
            bool cancelled = false;
            using (var progress = new ProgressFormInternal())
            {
                progress.ProgressFunction += form =>
                {
                    DateTime until = DateTime.Now.AddSeconds(10);
                    while (!form.IsCanceled() && DateTime.Now < until)
                        Thread.Sleep(20);
                    cancelled = form.IsCanceled();
                };
                progress.UpdateProgressText("Validating the project path...");
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Find(progress).OfType<Button>().Single(b => b.Visible).PerformClick();
                };
                timer.Start();
                progress.ShowDialog();
                timer.Dispose();
            }

            Assert.True(cancelled);
        }

        /// <summary>
        /// After the step failed (the connection test's message, or any other error) the button reads Close and closes the window.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheProgressWindowsCloseButtonClosesItAfterTheStepFailed(bool withMessage)
        {
            bool stuck = false;
            using (var progress = new ProgressFormInternal())
            {
                progress.ProgressFunction += form =>
                {
                    if (withMessage)
                        throw new OperationMessageException("Cannot connect to the repository.");
                    throw new InvalidOperationException("Cannot connect to the repository.");
                };
                int ticks = 0;
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (s, e) =>
                {
                    if (ticks++ == 0)
                    {
                        Find(progress).OfType<Button>().Single(b => b.Visible).PerformClick();
                        return;
                    }
                    timer.Stop();
                    stuck = true;
                    progress.Close();
                };
                timer.Start();
                progress.ShowDialog();
                timer.Dispose();
            }

            Assert.False(stuck);
        }

        private static IEnumerable<Control> Find(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Find(c)));

        [Fact]
        public void AFolderThatIsNoRepositoryIsRefusedWithTheDriversMessage()
        {
            var driver = SourceControlDriverCollection.GetDrivers().Single(d => d.Descriptor.SourceControlType == SCNativeType.GIT);
            var wrapper = new SrcControlWrapper();
            var linked = new ScConnectionInfo { IsNative = true, SourceControlType = driver.Descriptor.UniqueName, Server = "file://" + Path.Combine(m_root, "scripts"), UserName = "tester", Branch = "master", WorkingFolder = Path.Combine(m_root, "local") };

            Assert.False(wrapper.Connect(driver, linked));

            Assert.StartsWith("Directory '" + Path.Combine(m_root, "scripts") + "' doesn't contain a Git repository.", wrapper.ErrorMessage);
        }
    }
}
