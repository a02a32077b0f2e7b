/*
 * Captures a search content source for backup. Its full and incremental crawl schedule objects are
 * turned into text by reading their Description property through reflection. The other public
 * properties are not assigned in this constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search ContentSource of Backup Operation
	/// </summary>
	public class ContentSource : BaseMetadata
	{
		internal ContentSource(object spObject)
			: base(spObject)
		{
			// Found by name through reflection, so the source object's type need not be known
			// here. If the property is absent, FullCrawlScheduleStr stays null; if it is present
			// but holds no schedule, the string becomes "(None)".
			PropertyInfo propertyInfo = spObject.GetType().GetProperty("FullCrawlSchedule");
			if (propertyInfo != null)
			{
				object fullCrawlSchedule = propertyInfo.GetValue(spObject, null);
				if (fullCrawlSchedule != null)
				{
					PropertyInfo descriptionProperty = fullCrawlSchedule.GetType().GetProperty("Description");
					// Description is read from the schedule's runtime type, and Convert.ToString
					// turns a null description into an empty string.
					FullCrawlScheduleStr = Convert.ToString(descriptionProperty.GetValue(fullCrawlSchedule, null));
				}
				else
					FullCrawlScheduleStr = "(None)";
			}

			// Handled the same way as the full crawl schedule: null when the property is absent,
			// "(None)" when there is no schedule, otherwise the Description text.
			propertyInfo = spObject.GetType().GetProperty("IncrementalCrawlSchedule");
			if (propertyInfo != null)
			{
				object incrementalCrawlSchedule = propertyInfo.GetValue(spObject, null);
				if (incrementalCrawlSchedule != null)
				{
					PropertyInfo descriptionProperty = incrementalCrawlSchedule.GetType().GetProperty("Description");
					IncrementalCrawlScheduleStr = Convert.ToString(descriptionProperty.GetValue(incrementalCrawlSchedule, null));
				}
				else
					IncrementalCrawlScheduleStr = "(None)";
			}
		}

		public ContinuousCrawlStatus ContinuousCrawlStatus { get; internal set; }
		public DateTime CrawlCompleted { get; internal set; }
		public CrawlPriority CrawlPriority { get; internal set; }
		public DateTime CrawlStarted { get; internal set; }
		/// <summary>
		/// One of three outcomes: the schedule's Description text, "(None)" when no schedule is
		/// set, or null when the source type has no such property.
		/// </summary>
		public string FullCrawlScheduleStr { get; internal set; }
		public string IncrementalCrawlScheduleStr { get; internal set; }
		public string Name { get; internal set; }
		public RefreshCrawls RefreshCrawls { get; internal set; }
		public List<Uri> StartAddresses { get; internal set; }
		public ContentSourceType Type { get; internal set; }
	}
}
