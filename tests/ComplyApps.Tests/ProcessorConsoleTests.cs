using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ComplyApps.Tests
{
	[Collection("service registry")]
	public class ProcessorConsoleTests
	{
		private static int RunConsole(params string[] args)
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelsaRen.Comply.Processor.Central.Console.exe");
			return (int)Assembly.LoadFrom(exe).EntryPoint.Invoke(null, new object[] { args });
		}

		[Fact]
		public void CentralConsoleRefusesMissingOrBadArgumentsWithMinusOne()
		{
			Assert.Equal(-1, RunConsole("HOST", "folder", "central"));
			Assert.Equal(-1, RunConsole("HOST", "  ", "central", "9000"));
			Assert.Equal(-1, RunConsole("HOST", "folder", "central", "port"));
			Assert.Equal(-1, RunConsole("HOST", "folder", "central", "-5"));
		}
	}
}
