/*
 * Data holder for a search location configuration: which site collections may use it, how it
 * authenticates, its URL templates and languages, and how its results are shown through named
 * visualizations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search LocationConfiguration of Backup Operation
	/// </summary>
	public class LocationConfiguration : BaseMetadata
	{
		public LocationConfiguration(object spObject) : base(spObject)
		{
			// Trigger starts as "Always" and keeps that value unless something later assigns
			// another.
			Trigger = "Always";
		}

		public List<Guid> AllowedSiteCollectionGuids { get; internal set; }
		public List<string> AllowedSiteCollectionUrls { get; internal set; }
		public AuthenticationInformation AuthInfo { get; internal set; }
		public string Author { get; internal set; }
		public string ConnectionUrlTemplate { get; internal set; }
		public DateTime CreationDate { get; internal set; }
		public BaseMetadata FullVisualization { get; internal set; }
		public List<CultureInfo> Languages { get; internal set; }
		public string MoreLinkTemplate { get; internal set; }
		public string Name { get; internal set; }
		/// <summary>
		/// SummaryVisualization, TopAnswerVisualization, Type, Version and Visualizations have
		/// public setters, unlike the other properties here, so any code can change them.
		/// </summary>
		public BaseMetadata SummaryVisualization { get; set; }
		public BaseMetadata TopAnswerVisualization { get; set; }
		public string Trigger { get; internal set; }
		public LocationType Type { get; set; }
		public Version Version { get; set; }
		public Dictionary<string, BaseMetadata> Visualizations { get; set; }
	}
}
