/*
 * Data holder for a search managed property: its name, aliases and data type, the flags that
 * decide how it is searched, queried, refined, sorted and retrieved, its text extraction switches,
 * and the crawled properties mapped into it. Values are kept exactly as read; no flag is checked
 * against another.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search ManagePropertyInfo of Backup Operation
	/// </summary>
	public class ManagedPropertyInfo : BaseMetadata
	{
		internal ManagedPropertyInfo(object spObject) : base(spObject)
		{
		}

		public List<string> Aliases { get; internal set; }
		public bool CompleteMatching { get; internal set; }
		/// <summary>
		/// Kept as a raw short; no meaning is assigned to its values here.
		/// </summary>
		public short Context { get; internal set; }
		public bool DeleteDisallowed { get; internal set; }
		public string Description { get; internal set; }
		public bool EnabledForScoping { get; internal set; }
		/// <summary>
		/// Stored as a plain int; its bits are not split into separate flags.
		/// </summary>
		public int EntityExtractorBitMap { get; internal set; }
		public string FullTextIndex { get; internal set; }
		public bool HasMultipleValues { get; internal set; }
		public int IndexOptions { get; internal set; }
		public bool IsReadOnly { get; internal set; }
		public ManagedDataType ManagedType { get; internal set; }
		/// <summary>
		/// Forward link to crawled properties. The reverse link,
		/// CrawledPropertyInfo.MappedManagedProperties, is marked [Ignore], while this one is not.
		/// </summary>
		public List<CrawledPropertyInfo> MappedCrawledProperties { get; internal set; }
		public bool MappingDisallowed { get; internal set; }
		public string Name { get; internal set; }
		public int Pid { get; internal set; }
		public bool Queryable { get; internal set; }
		public bool Refinable { get; internal set; }
		/// <summary>
		/// Holds the refiner's anchoring, bucket cutoff, divisor, interval count, resolution and
		/// type, and is meaningful alongside the Refinable flag.
		/// </summary>
		public RefinerConfiguration RefinerConfiguration { get; internal set; }
		public bool RemoveDuplicates { get; internal set; }
		public bool RespectPriority { get; internal set; }
		public bool Retrievable { get; internal set; }
		public bool SafeForAnonymous { get; internal set; }
		public bool Searchable { get; internal set; }
		public bool Sortable { get; internal set; }
		/// <summary>
		/// Read together with Sortable; the two are stored independently and are not reconciled.
		/// </summary>
		public SortableType SortableType { get; internal set; }
		public bool TokenNormalization { get; internal set; }
		public string UpdateGroup { get; internal set; }
		public bool WordExactExtractionCustom { get; internal set; }
		/// <summary>
		/// The five numbered word extraction flags and the exact variant are mirrored below for
		/// word-part extraction; each is a separate bool.
		/// </summary>
		public bool WordExtractionCustom1 { get; internal set; }
		public bool WordExtractionCustom2 { get; internal set; }
		public bool WordExtractionCustom3 { get; internal set; }
		public bool WordExtractionCustom4 { get; internal set; }
		public bool WordExtractionCustom5 { get; internal set; }
		public bool WordPartExactExtractionCustom { get; internal set; }
		public bool WordPartExtractionCustom1 { get; internal set; }
		public bool WordPartExtractionCustom2 { get; internal set; }
		public bool WordPartExtractionCustom3 { get; internal set; }
		public bool WordPartExtractionCustom4 { get; internal set; }
		public bool WordPartExtractionCustom5 { get; internal set; }
	}
}
