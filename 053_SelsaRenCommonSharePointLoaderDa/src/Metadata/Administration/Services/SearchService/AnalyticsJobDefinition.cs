using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search AnalyticsJobDefinition of Backup Operation
	/// </summary>
	public class AnalyticsJobDefinition : JobDefinition
	{
		public AnalyticsJobDefinition(object spObject) : base(spObject)
		{
		}

		/// <summary>
		/// Analyses are kept as generic persisted items.
		/// </summary>
		public List<PersistedBaseItem> Analyses { get; internal set; }
	}
}
