/*
 * Fragmentation categories used by controls, from Low through Page.
 */
namespace SelsaRen.Defrag.UI.Controls
{
	public enum FragmentationLevel
	{
		Low,
		Medium,
		High,
		AllFragmented,
		Unused,
		Double,
		Page
	}
}
