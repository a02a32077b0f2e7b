// Stand-in for the Actipro SyntaxEditor HTML export settings (not served on NuGet): how a document's text is written as HTML.
namespace ActiproSoftware.SyntaxEditor
{
	public enum HtmlExportType
	{
		InlineStyles,
		Css,
		TableLayout,
		RangeAsTable,
		RangeAsFragment,
		FlatFile
	}

	public enum LineTerminator
	{
		CarriageReturnNewline,
		Newline,
		Html
	}
}
