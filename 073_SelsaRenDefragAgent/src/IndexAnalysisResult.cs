/*
 * Mutable value type for one index's analysis: its IndexId key, fragmentation, pages, size, page
 * density, and the duplicate, unused and padded flags.
 */
namespace SelsaRen.Defrag.Agent
{
	public struct IndexAnalysisResult
	{
		public IndexId IndexId { get; set; }
		public double Fragmentation { get; set; }
		public bool IsDuplicate { get; set; }
		public bool IsUnused { get; set; }
		public int Pages { get; set; }
		public double IndexSize { get; set; }
		public double PageDensity { get; set; }

		public bool IsPadded { get; set; }
	}
}
