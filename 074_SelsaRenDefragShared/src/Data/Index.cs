namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: an index of a monitored table.
	/// </summary>
	public class Index : IEntityBase
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public int SqlId { get; set; }

		public int TableId { get; set; }

		public virtual Table Table { get; set; }

		public bool Enabled { get; set; }

		public double FillFactor { get; set; }

		public double Fragmentation { get; set; }

		public double IndexSize { get; set; }

		public IndexType IndexType { get; set; }

		public int Fragments { get; set; }

		public int Pages { get; set; }

		public bool IsDuplicate { get; set; }

		public bool CanDrop { get; set; }

		public bool IsUnused { get; set; }

		public int OriginalId { get; set; }

		public int PageDens { get; set; }

		public bool IsPadded { get; set; }

		public IndexStatus IndexStatus { get; set; }

		/// <summary>
		/// Session id of the server process running the current operation on the index; 0 when none.
		/// </summary>
		public int ProcessId { get; set; }

		public double? PercentComplete { get; set; }
	}
}
