using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Objects implementing this interface can be placed on data spaces like file groups, partition functions and partition schemes. They can also represent data spaces like in case with FILESTREAM_ON clause.
	/// </summary>
	internal interface IDataSpaceObject
	{
		/// <summary>
		/// Current object's data space object's name
		/// </summary>
		string DataSpaceName { get; set; }

		/// <summary>
		/// Returns real data space id value if current object represents data space itself (i.e. partition scheme)
		/// </summary>
		int DataSpaceId { get; }

		/// <summary>
		/// Returns real value if current object represets real data space
		/// </summary>
		bool DataSpaceIsDefault { get; }

		/// <summary>
		/// Returns real value 
		/// </summary>
		bool DataSpaceIsPartitionScheme { get; }

		/// <summary>
		/// Sets data space object
		/// </summary>
		void SetDataSpaceObject(DataObject dataSpace);

		/// <summary>
		/// Copies table-valued function data space information to other object
		/// </summary>
		/// <param name="otherObject">Table-valued function clone</param>
		void CopyDataSpaceFrom(IDataSpaceObject otherObject);

		/// <summary>
		/// Contains FILESTREAM-ON data space
		/// </summary>
		string FilestreamDataSpaceName { get; set; }

		/// <summary>
		/// Contains FILESTREAM-ON data space id
		/// </summary>
		int FilestreamDataSpaceId { get; set; }

		/// <summary>
		/// Lists current partitioning information
		/// </summary>
		List<Partition> Partitions { get; }

		/// <summary>
		/// Holds the column used to partition current object according to partitioning scheme it is placed on
		/// </summary>
		PartitionColumn PartitionColumn { get; set; }
	}

}
