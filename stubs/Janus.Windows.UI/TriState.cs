// Stand-in for the Janus UI three-state value (not served on NuGet).
namespace Janus.Windows.UI
{
	public enum TriState
	{
		Empty,
		True,
		False
	}
}
