/*
 * Data holder for one search topology component, recording its ids, name, server and the class
 * name of the source object.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search TopologyComponent of Backup Operation
	/// </summary>
	public class TopologyComponent : BaseMetadata
	{
		internal TopologyComponent(object spObject)
			: base(spObject)
		{
			// Type is the runtime class name of the source object itself, not a value read from
			// one of its properties.
			Type = spObject.GetType().Name;
		}

		public System.Guid ComponentId { get; internal set; }
		public string Name { get; internal set; }
		public Guid ServerId { get; internal set; }
		public string ServerName { get; internal set; }
		public Guid TopologyId { get; internal set; }
		public string Type { get; internal set; }
	}
}
