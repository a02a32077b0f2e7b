using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
	/// <summary>
	/// Collection of actions which operates with script object.
	/// </summary>
	/// <remarks>
	///		Internal <see cref="List{T}" /> type is <see cref="ScriptAction"/>.
 	/// </remarks>
	/// <seealso cref="ScriptAction"/>
	/// <seealso cref="ScriptObject"/>
	internal class ScriptObjectActions
	{
		#region Region type

		/// <summary>
		/// Region is range which doesn't contain any <see cref="ScriptAction"/> which produce <see cref="ScriptObject"/>.
		/// Actions in region are ignored.
		/// </summary>
		private class Region
		{
			#region Member variables
			private readonly Location m_beginLocation;
			private readonly Location m_endLocation;
			#endregion

			#region Construction
			internal Region(Location beginLocation, Location endLocation)
			{
				m_beginLocation = beginLocation;
				m_endLocation = endLocation;
			}
			#endregion

			#region Properties

			/// <summary>
			/// A <see cref="Location"/> where <see cref="Region"/> begin.
			/// </summary>
			public Location BeginLocation
			{
				get { return m_beginLocation; }
			}

			/// <summary>
			/// A <see cref="Location"/> where <see cref="Region"/> end.
			/// </summary>
			public Location EndLocation
			{
				get { return m_endLocation; }
			}
			#endregion

			#region Methods

			/// <summary>
			/// Moves both ends with a text edit; the Location instances are shared with whoever
			/// passed them in.
			/// </summary>
			internal void UpdatedLocation(TextRange range)
			{
				m_beginLocation.Change(range);
				m_endLocation.Change(range);
			}
			#endregion
		}
		#endregion
		#region Member variables

		private readonly List<Region> m_regions = new List<Region>();
		private readonly List<ScriptAction> m_actions = new List<ScriptAction>();
		#endregion

		#region Methods

		/// <summary>
		/// Add region without object-changing actions.
		/// </summary>
		/// <param name="beginLocation">A <see cref="Location"/> where ignored area begins.</param>
		/// <param name="endLocation">A <see cref="Location"/> where ignored area end.</param>
		internal void AddRegion(Location beginLocation, Location endLocation)
		{
			lock (m_regions)
				m_regions.Add(new Region(beginLocation, endLocation));
		}

		/// <summary>
		/// Add action which must be processed on <see cref="ScriptObject"/> when is necessary.
		/// </summary>
		/// <remarks>
		/// <see cref="ScriptAction"/>s are arranged in container dependent on <see cref="ScriptAction.CompareTo"/>
		/// method.
		/// </remarks>
		/// <param name="action">A <see cref="ScriptAction"/> action.</param>
		internal void AddAction(ScriptAction action)
		{
			lock (m_actions)
			{
				// Keeps m_actions sorted by CompareTo; a negative result is the complement of the
				// insertion point. Because UniqueId breaks ties, an exact match is not expected.
				int index = m_actions.BinarySearch(action);
				if (index < 0)
					index = ~index;
				m_actions.Insert(index, action);
			}
		}


		/// <summary>
		/// Update all locations to sort actions propertly.
		/// </summary>
		/// <param name="range">A <see cref="TextRange"/> to update locations of actions and regions.</param>
		internal void ProcessTextChanges(TextRange range, Location beginLocation, Location endLocation)
		{
			// Actions and regions inside the edited span are dropped before the others are
			// shifted, so nothing is moved by an edit that removed its text.
			RemoveFromRange(beginLocation, endLocation);
			lock(m_actions)
				foreach(ScriptAction action in m_actions)
				{
					action.UpdateLocation(range);
				}
			lock (m_regions)
				foreach (Region region in m_regions)
				{
					region.UpdatedLocation(range);
				}
		}

		/// <summary>
		/// Gets all <see cref="ScriptAction"/> for <see cref="Location"/>.
		/// </summary>
		/// <remarks>
		/// Filter selects actions only from <see cref="Location(0,0,0)"/> to given <paramref name="location"/>.
		/// Actions from regions which begin before <paramref name="location"/> and don't contain it are excluded from selection.
		/// </remarks>
		/// <param name="location">A <see cref="Location"/> that actions must affect to build object.</param>
		/// <returns>A <see cref="List{T}"/> containing <see cref="ScriptAction"/>s.</returns>
		internal IEnumerable<ScriptAction> GetActions(Location location)
		{
			ActionFilter filter = new ActionFilter();
			filter.AddIncludeRegion(new Location(0, 0, 0), location);
			lock (m_regions)
				foreach (Region region in m_regions)
				{
					// A region that starts at or before the location but doesn't hold it is a finished
					// ignored area, and its actions are filtered out; a region holding the location
					// still counts.
					if (location.CompareTo(region.BeginLocation) >= 0 &&
						!GoBlockChangesTracker.IsInRange(location, region.BeginLocation, region.EndLocation))
						filter.AddExcludeRegion(region.BeginLocation, region.EndLocation);
				}
			List<ScriptAction> validActions = new List<ScriptAction>();
			lock (m_actions)
				foreach (ScriptAction action in m_actions)
				{
					if (filter.CheckCondition(action.Location))
						validActions.Add(action);
				}
			return validActions;
		}

		internal void Clear()
		{
			lock (m_actions)
				m_actions.Clear();
			lock (m_regions)
				m_regions.Clear();
		}

		private void RemoveFromRange(Location beginLocation, Location endLocation)
		{
			lock(m_actions)
				for (int i = 0; i < m_actions.Count; )
				{
					if (GoBlockChangesTracker.IsInRange(m_actions[i].Location, beginLocation, endLocation))
						m_actions.RemoveAt(i);
					else
						i++;
				}
			lock(m_regions)
				for (int i = 0; i < m_regions.Count; )
				{
					// A region touching the edited span at either end is dropped whole.
					if (GoBlockChangesTracker.IsInRange(m_regions[i].BeginLocation, beginLocation, endLocation) ||
						GoBlockChangesTracker.IsInRange(m_regions[i].EndLocation, beginLocation, endLocation))
						m_regions.RemoveAt(i);
					else
						i++;
				}
		}
		#endregion

		#region ActionFilter type

		/// <summary>
		/// A condition that at <see cref="ScriptAction"/> must satisfy before.
		/// </summary>
		private class ActionFilterCondition
		{
			#region Member variables
			private readonly Location m_beginLocation;
			private readonly Location m_endLocation;
			private readonly bool m_include;
			#endregion

			#region Construction
			internal ActionFilterCondition(Location beginLocation, Location endLocation)
				: this(beginLocation, endLocation, true)
			{
			}

			internal ActionFilterCondition(Location beginLocation, Location endLocation, bool include)
			{
				m_beginLocation = beginLocation;
				m_include = include;
				m_endLocation = endLocation;
			}
			#endregion

			#region Methods

			internal bool CheckCondition(Location location)
			{
				// XOR with the negated flag inverts the range test for exclude conditions: inside
				// passes for an include, outside passes for an exclude.
				return GoBlockChangesTracker.IsInRange(location, m_beginLocation, m_endLocation) ^ (!m_include);
			}
			#endregion
		}

		/// <summary>
		/// Filter to select <see cref="ScriptAction"/>s with given <see cref="Location"/>.
		/// </summary>
		private class ActionFilter
		{
			#region Member variables
			private readonly List<ActionFilterCondition> m_conditions = new List<ActionFilterCondition>();
			#endregion

			#region Methods

			/// <summary>
			/// All conditions must hold; with no conditions every location passes.
			/// </summary>
			internal bool CheckCondition(Location location)
			{
				foreach (ActionFilterCondition condition in m_conditions)
					if (!condition.CheckCondition(location))
						return false;
				return true;
			}

			internal void AddIncludeRegion(Location beginLocation, Location endLocation)
			{
				m_conditions.Add(new ActionFilterCondition(beginLocation, endLocation));
			}

			internal void AddExcludeRegion(Location beginLocation, Location endLocation)
			{
				m_conditions.Add(new ActionFilterCondition(beginLocation, endLocation, false));
			}
			#endregion
		}
		#endregion
	}
}
