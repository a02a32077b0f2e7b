using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared;
using Xunit;

namespace ComplyProcessor.Tests
{
    public class ProcessorConsoleTests
    {
        private static int RunConsole(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaRen.Comply.Processor.Console.exe");
            return (int)Assembly.LoadFrom(exe).EntryPoint.Invoke(null, new object[] { args });
        }

        [Fact]
        public void ConsoleRefusesMissingOrBadArgumentsWithMinusOne()
        {
            Assert.Equal(-1, RunConsole("false", "HOST", "folder", "central"));
            Assert.Equal(-1, RunConsole("maybe", "HOST", "folder", "central", "9000"));
            Assert.Equal(-1, RunConsole("false", "HOST", "  ", "central", "9000"));
            Assert.Equal(-1, RunConsole("false", "HOST", "folder", "central", "0"));
        }

        // Started as the instance manager starts it, the processor waits for its SQL Server (none
        // here) and ends with 0 once the stop file appears in the instance's folder.
        [Fact]
        public void ConsoleStartsWithItsArgumentsAndStopsOnTheStopFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "complyproc-" + Guid.NewGuid().ToString("N"));
            var instance = new InstanceData(Environment.MachineName, false, folder).Instance;
            string stopFile = ComplyFileSystem.GetWatchedStopFile(instance);
            File.Delete(stopFile);
            try
            {
                var run = Task.Run(() => RunConsole("False", Environment.MachineName, folder, "localhost", "9001"));
                Assert.False(run.Wait(5000), "the processor should wait for its server");

                File.WriteAllText(stopFile, string.Empty);

                Assert.True(run.Wait(60000), "the processor did not stop on the stop file");
                Assert.Equal(0, run.Result);
            }
            finally
            {
                File.Delete(stopFile);
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
