/*
 * Data holder for a search scope: its name, compilation state and type, last compile and
 * modification details, where alternate results are shown, and the rules that define it.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search Scope of Backup Operation
	/// </summary>
	public class Scope : BaseMetadata
	{
		internal Scope(object spObject) : base(spObject)
		{
		}

		public string AlternateResultsPage { get; internal set; }
		public ScopeCompilationState CompilationState { get; internal set; }
		public ScopeCompilationType CompilationType { get; internal set; }
		/// <summary>
		/// Internal and marked [Ignore], unlike the public properties, so only this assembly reads
		/// or sets it.
		/// </summary>
		[Ignore]
		internal int Count { get; set; }
		public bool DisplayInAdminUI { get; internal set; }
		public DateTime LastCompilationTime { get; internal set; }
		public string LastModifiedBy { get; internal set; }
		public DateTime LastModifiedTime { get; internal set; }
		public string Name { get; internal set; }
		/// <summary>
		/// Each rule is a ScopeRule, which can point to a ManagedPropertyInfo when it filters on a
		/// property.
		/// </summary>
		public List<ScopeRule> Rules { get; internal set; }
	}
}
