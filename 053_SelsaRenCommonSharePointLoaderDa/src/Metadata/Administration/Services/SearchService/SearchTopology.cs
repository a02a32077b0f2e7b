/*
 * Captures a search topology by wrapping each element of the source object's Components collection
 * in a TopologyComponent, through a generic reflection helper.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
	/// <summary>
	/// Class to store PropertyInfo of search SearchTopology of Backup Operation
	/// </summary>
	public class SearchTopology : BaseMetadata
	{
		public SearchTopology(object spObject) : base(spObject)
		{
			Components = ProcessContextCollection<TopologyComponent>(spObject, "Components");
		}

		public List<TopologyComponent> Components { get; internal set; }
		public SearchTopologyState State { get; internal set; }
		public System.Guid TopologyId { get; internal set; }

		/// <summary>
		/// Reads the named instance property, public or not, and enumerates it. Each element is
		/// wrapped by calling T's constructor that takes one object, which may be internal, as
		/// TopologyComponent's is. The property must exist and hold a non-null enumerable,
		/// otherwise this throws. Order follows the source enumeration.
		/// </summary>
		internal static List<T> ProcessContextCollection<T>(object contentInstance, string propertyName)
			where T : BaseMetadata
		{
			List<T> result = new List<T>();
			foreach (object element in (System.Collections.IEnumerable)
				(contentInstance.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(contentInstance, null)))
			{
				T tElement = (T)Activator.CreateInstance(typeof(T), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { element }, null);
				result.Add(tElement);
			}
			return result;
		}
	}
}
