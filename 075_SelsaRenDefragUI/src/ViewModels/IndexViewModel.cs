using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.ViewModels
{
	/// <summary>
	/// One stored index as the fragmentation grid, the reports and the index actions show it: the index's own values
	/// with the names and ids of its table, database and server. Two view models of one stored index are equal.
	/// </summary>
	public partial class IndexViewModel : ViewModelBase
	{
		public int Id { get; set; }
		public int SqlId { get; set; }
		public int OriginalId { get; set; }
		/// <summary>The name of the index of the same table that this duplicate repeats (OriginalId is its SQL id).</summary>
		public string OriginalIndexName { get; set; }
		public string Name { get; set; }
		public string Schema { get; set; }
		public int TableId { get; set; }
		public int TableSqlId { get; set; }
		public string Table { get; set; }
		public int DatabaseId { get; set; }
		public int DatabaseSqlId { get; set; }
		public string Database { get; set; }
		public int ServerId { get; set; }
		public string Server { get; set; }
		public double FillFactor { get; set; }
		public double Fragmentation { get; set; }
		public double IndexSize { get; set; }
		public IndexType IndexType { get; set; }
		public IndexStatus IndexStatus { get; set; }
		public double? Progress { get; set; }
		public int Pages { get; set; }
		public int Fragments { get; set; }
		public bool IsDuplicate { get; set; }
		public bool IsUnused { get; set; }
		public bool CanDrop { get; set; }
		public bool IsPadded { get; set; }

		/// <summary>Whether the index is checked in the fragmentation grid.</summary>
		public bool Checker { get; set; }

		public override bool Equals(object obj)
		{
			return obj is IndexViewModel other && other.Id == Id;
		}

		public override int GetHashCode()
		{
			return Id;
		}
	}
}
