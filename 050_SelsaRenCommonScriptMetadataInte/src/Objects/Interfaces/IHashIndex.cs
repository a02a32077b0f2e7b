/*
 * Declares a readable and writable bucket count for hash index objects.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	internal interface IHashIndex
	{
		int BucketCount { get; set; }
	}
}
