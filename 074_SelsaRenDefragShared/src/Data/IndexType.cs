namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Enumerator type for Index fragmentation
	/// </summary>
	public enum IndexType
	{
		Heap,
		Clustered,
		NonClustered,
		XML,
		Spatial,
		ClusteredColumnstoreIndex,
		NonclusteredColumnstoreIndex,
		fulltext
	}

	/// <summary>
	/// Sort keys for index lists, paired with Sorting for direction.
	/// </summary>
	public enum OrderOperation
	{
		Fragmentation,
		IndexSize,
		Pages,
		Size = IndexSize
	}
}
