using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search CrawlComponent of Backup Operation
	/// </summary>
	public class CrawlComponent : SearchComponent
	{
		internal CrawlComponent(object spObject) : base(spObject)
		{
		}

		/// <summary>
		/// Unlike most members here, this setter is public.
		/// </summary>
		public List<AdminComponent> AdminComponents { get; set; }
	}
}
