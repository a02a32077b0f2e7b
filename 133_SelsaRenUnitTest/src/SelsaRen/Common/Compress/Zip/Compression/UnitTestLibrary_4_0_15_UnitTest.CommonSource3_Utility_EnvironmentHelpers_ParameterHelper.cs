#region Using directives


#endregion

namespace SelsaRen.Common.Compress.Zip.Compression
{
	#region zlibConst
	
	/// <summary>
	/// zlibConst contains constants that are provided by the native zlib library
	/// </summary>
	public enum DeflateStrategy {
		/// <summary>
		/// The default strategy
		/// </summary>
		Default = 0,
		/// <summary>
		/// This strategy is only effective for the higher compression levels and 
		/// is useful for data produced by a filter (or predictor).
		/// Filtered data consists mostly of small values with a somewhat random distribution. 
		/// In this case, the compression algorithm is tuned to compress them better. 
		/// The effect of this strategy is to force more Huffman coding and less string matching;
		/// it is somewhat intermediate between Constants.Default and Constants.HuffmanOnly.
		/// </summary>
		Filtered = 1,
		/// <summary>
		/// This strategy prevents the compression algorithm from using match
		/// in favour of using huffman tables
		/// </summary>
		HuffmanOnly = 2
	}
	#endregion
}
