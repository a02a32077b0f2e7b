// Stand-in for the Actipro SyntaxEditor word-wrap modes (not served on NuGet).
namespace ActiproSoftware.SyntaxEditor
{
	public enum WordWrapType
	{
		None,
		Character,
		Word
	}
}
