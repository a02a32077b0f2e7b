namespace SelsaRen.Common
{
	using System;

	/// <summary>
	/// assume that cpu cache line size is 64 bytes
	/// </summary>
	public class CpuCacheLineSeparator
	{
		/// <summary>
		/// Four 16-byte Guid fields give 64 bytes of padding, matching the line size assumed above.
		/// </summary>
		private Guid _part_a;

		private Guid _part_b;

		private Guid _part_c;

		private Guid _part_d;

		public CpuCacheLineSeparator() { }
	}
}
