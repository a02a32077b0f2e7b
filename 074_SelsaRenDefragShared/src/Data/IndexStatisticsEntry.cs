using System;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: an index statistics sample.
	/// </summary>
	public class IndexStatisticsEntry : IEntityBase
	{
		public int Id { get; set; }

		public int IndexId { get; set; }

		public virtual Index Index { get; set; }

		public DateTimeOffset DateTime { get; set; }

		public double Fragmentation { get; set; }

		public double IndexSize { get; set; }

		public int Pages { get; set; }
	}
}
