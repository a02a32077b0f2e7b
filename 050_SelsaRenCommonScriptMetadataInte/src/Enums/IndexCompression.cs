namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
	/// <summary>
	/// Data compression of an index partition, as the catalog numbers it.
	/// </summary>
	internal enum IndexCompression
	{
		COLUMNSTORE = 3,
		COLUMNSTORE_ARCHIVE = 4,
	}
}
