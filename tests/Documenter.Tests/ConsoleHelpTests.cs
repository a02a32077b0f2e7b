using System.IO;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// The command line's messages to its user, as a user runs it.
	/// </summary>
	public class ConsoleHelpTests
	{
		[Fact]
		public void AMissingStyleSheetIsNamed()
		{
			string sheet = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".css");

			Assert.NotEqual(0, HtmlRunTests.Start(out string output, "\"/sf:" + sheet + "\" /ot:Html"));
			Assert.Contains(sheet, output);
		}

		[Fact]
		public void AServerEngineTypeSumThatIsNoNumberNamesItsOwnSwitch()
		{
			Assert.NotEqual(0, HtmlRunTests.Start(out string output, "/set:abc /ot:Html \"/od:" + Path.GetTempPath() + "\""));
			Assert.Contains("bitwise constant /set ", output);
		}
	}
}
