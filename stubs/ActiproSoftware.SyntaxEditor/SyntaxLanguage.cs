// Stand-in for the Actipro SyntaxEditor language (not served on NuGet): a language definition loaded once and given to documents, which colour their HTML export by it.
namespace ActiproSoftware.SyntaxEditor
{
	public class SyntaxLanguage
	{
		internal string Definition { get; set; }
	}
}
