namespace SelsaRen.Defrag.UI
{
	/// <summary>
	/// Set type of index source
	/// </summary>
	internal enum IndexSource
	{
		/// <summary>
		/// Explicit values keep the numbers stable if members are reordered.
		/// </summary>
		TreeView = 0x0,
		FragmentationView = 0x1
	}
}
