/*
 * Looks up a partition in a list by its partition number with a linear scan.
 */
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal;

namespace SelsaRen.Common.ScriptMetadata.Helpers
{
	[SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors")]
	internal class SearchHelper
	{
		#region Internal methods

		/// <summary>
		/// An empty list yields null; duplicates resolve to the earliest entry.
		/// </summary>
		internal static Partition FindPartitionByNumber(List<Partition> partitions, int partitionNumber) {
			foreach (var p in partitions) {
				if (p.PartitionNumber == partitionNumber) {
					return p;
				}
			}
			return null;
		}

		#endregion
	}
}
