using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Documenter.CodeHighlighting;
using Xunit;

namespace Documenter.Tests
{
	public class SqlHighlightingTests
	{
		[Fact]
		public void ExportToString_ColoursKeywordsFunctionsStringsAndComments()
		{
			var exporter = new SqlToHtmlExporter();

			string html = exporter.ExportToString("select count(*) from dbo.Orders -- all\r\nwhere Name = 'it''s' /* x */", HtmlExportType.InlineStyles, null);

			Assert.Equal(
				"<span style=\"color: Blue;\">select</span> <span style=\"color: Magenta;\">count</span>(*) <span style=\"color: Blue;\">from</span> dbo.Orders <span style=\"color: Green;\">-- all</span><br/>\r\n" +
				"<span style=\"color: Blue;\">where</span> Name = <span style=\"color: Red;\">&#39;it&#39;</span><span style=\"color: Red;\">&#39;s&#39;</span> <span style=\"color: Green;\">/* x */</span>",
				html);
		}
	}
}
