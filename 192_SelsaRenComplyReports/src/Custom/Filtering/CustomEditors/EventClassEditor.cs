/*
 * Supplies a filter editor with a tree of trace event categories, the event classes in each and
 * each class's sub classes, and turns a chosen event class name back into its numeric id. The tree
 * is built on first use from the category-to-events map. It is then kept in a static field that
 * every instance shares, so later calls return the same array.
 */
using System;
using System.Linq;
using System.Reflection;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class EventClassEditor : CustomEditor
	{
		/// <summary>
		/// Null until EventClassHierarchy is first read; from then on it holds the built array.
		/// </summary>
		private static EventClassCategory[] m_eventClassHierarchy = null;
		private static EventClassCategory[] EventClassHierarchy
		{
			get
			{
				if (m_eventClassHierarchy == null)
				{
					// These are the event classes used in filtering
                    string[] x = System.Enum.GetNames(typeof(TraceEventId));
					// Each category key becomes one node, with its event classes in the order the
					// map's value sequence gives. An event class with no sub-class entry gets an
					// empty array rather than null, so a binding can enumerate it without a check.
					m_eventClassHierarchy = ComplyTraceCategories.EventsPerCategory.Select
					(
						category => new EventClassCategory
						{
							Category =  category.Key,
							CategoryFriendly = Friendly.GetFriendlySqlOperationCategory(category.Key.ToString()),
							EventClasses = category.Value.Select
							(
								eventClass => new EventClassItem
								{
									EventClass = eventClass,
									EventClassFriendly = Friendly.GetFriendlyEventClass(eventClass.ToString()),
									EventSubClasses = EventSubClass.EventSubClasses.ContainsKey(eventClass) ? EventSubClass.EventSubClasses[eventClass] : new EventSubClass[] { }
								}
							).ToArray()
						}
					).ToArray();
				}
				return m_eventClassHierarchy;
			}
		}
		public override object GetItemsSource()
		{
			return EventClassHierarchy;
		}
		public override int ParseExpressionValue(string expressionValue)
		{
			// Enum.Parse here is case-sensitive and throws ArgumentException for a name that is
			// not a TraceEventId member; a numeric string such as "12" is accepted and returns 12.
			return (int)Enum.Parse(typeof(TraceEventId), expressionValue);
		}
		#region "Helper classes"
		public class EventClassItem
		{
			public TraceEventId EventClass { get; set; }
			public string EventClassFriendly { get; set; }
			public EventSubClass[] EventSubClasses { get; set; }
		}
		public class EventClassCategory
		{
			public SqlOperationCategory Category { get; set; }
			public string CategoryFriendly { get; set; }
			public EventClassItem[] EventClasses { get; set; }
		}
		#endregion
	}
}
