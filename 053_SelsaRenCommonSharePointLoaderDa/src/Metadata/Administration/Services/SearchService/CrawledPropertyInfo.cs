/*
 * Data holder for a crawled search property whose FriendlyName prefixes the property's own name
 * with its category.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search CrawledPropertyInfo of Backup Operation
	/// </summary>
	public class CrawledPropertyInfo : BaseMetadata
	{
		internal CrawledPropertyInfo(object spObject) : base(spObject)
		{
		}

		public string CategoryName { get; internal set; }

		public string FriendlyName
		{
			get
			{
				// Only the text after the last colon of Name is kept. For example, CategoryName
				// "Basic" with Name "urn:a:Title" gives "Basic:Title", and Name "Title" also gives
				// "Basic:Title".
				if (!string.IsNullOrEmpty(CategoryName))
				{
					string name = Name;
					if (name.Contains(":"))
					{
						name = name.Substring(name.LastIndexOf(":") + 1);
					}
					return string.Format("{0}:{1}", CategoryName, name);
				}

				// With a null or empty category, Name is returned unchanged, null included.
				return Name;
			}
		}

		public bool IsMappedToContents { get; internal set; }
		public bool IsNameEnum { get; internal set; }
		[Ignore]
		public List<ManagedPropertyInfo> MappedManagedProperties { get; internal set; }
		public string Name { get; internal set; }
		public System.Guid Propset { get; internal set; }
		public List<string> Samples { get; internal set; }
		public int SchemaId { get; internal set; }
	}
}
