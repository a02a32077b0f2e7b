/*
 * Nullable index statistics values, so any figure that was not read stays null instead of zero.
 */
namespace SelsaRen.Common.Documenter.Internal
{
	using System;

	internal class IndexStatistics
	{
		public double? AverageKeyLength { get; set; }
		public double? Density { get; set; }

		public long? Rows { get; set; }

		public long? RowsSampled { get; set; }

		public short? Steps { get; set; }
		public DateTime? Updated { get; set; }
	}
}
