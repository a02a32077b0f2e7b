using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search PropertyStore of Backup Operation
	/// </summary>
	public class PropertyStore : BaseMetadata
	{
		public PropertyStore(object spObject)
			: base(spObject)
		{
		}

		public DatabaseMetadata Database { get; internal set; }
		public List<IndexPartition> InactiveIndexPartitions { get; internal set; }
		public List<IndexPartition> IndexPartitions { get; internal set; }
	}
}
