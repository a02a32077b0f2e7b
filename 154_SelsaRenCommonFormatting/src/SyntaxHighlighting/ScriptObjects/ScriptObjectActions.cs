/*
 * Stores the script actions found in a text, sorted by ScriptAction order, together with regions
 * that hide their actions from positions after them. For a position, GetActions returns the
 * actions from the text start up to it, minus those in regions that lie before it without
 * enclosing it. ProcessTextChanges first drops actions and regions inside an edited span, then
 * shifts the rest by the edit. Each list has its own lock, and no method holds both locks at once.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class ScriptObjectActions
    {
        private readonly List<ScriptAction> m_actions = new List<ScriptAction>();
        private readonly List<Region> m_regions = new List<Region>();

        internal void AddAction(ScriptAction action)
        {
            lock (m_actions)
            {
                // BinarySearch returns either the index of a match or the bitwise complement of
                // the insertion point, and taking ~index in the second case keeps the list sorted.
                // Example: with ordered positions 3 and 7 and a new action at 5, the search
                // returns ~1, so the action is inserted at index 1.
                var index = m_actions.BinarySearch(action);
                if (index < 0)
                {
                    index = ~index;
                }

                m_actions.Insert(index, action);
            }
        }

        internal void AddRegion(Location beginLocation, Location endLocation)
        {
            lock (m_regions)
            {
                m_regions.Add(new Region(beginLocation, endLocation));
            }
        }

        internal void Clear()
        {
            lock (m_actions)
            {
                m_actions.Clear();
            }

            lock (m_regions)
            {
                m_regions.Clear();
            }
        }

        internal IEnumerable<ScriptAction> GetActions(Location location)
        {
            var filter = new ActionFilter();

            // The include condition limits results to actions from the origin up to location.
            filter.AddIncludeRegion(new Location(0, 0, 0), location);

            lock (m_regions)
            {
                foreach (var region in m_regions)
                {
                    // A region is excluded when it starts at or before location but does not
                    // contain location. A region that encloses the position keeps its actions
                    // visible.
                    if (location.CompareTo(region.BeginLocation) >= 0 &&
                        !GoBlockChangesTracker.IsInRange(location, region.BeginLocation, region.EndLocation))
                    {
                        filter.AddExcludeRegion(region.BeginLocation, region.EndLocation);
                    }
                }
            }

            // The result is a new list filled under the lock, so the caller can enumerate it while
            // actions are being added or removed.
            var result = new List<ScriptAction>();
            lock (m_actions)
            {
                foreach (var action in m_actions)
                {
                    if (filter.CheckCondition(action.Location))
                    {
                        result.Add(action);
                    }
                }
            }

            return result;
        }

        internal void ProcessTextChanges(TextRange range, Location beginLocation, Location endLocation)
        {
            // Removal comes before shifting so that actions inside the edited span are matched
            // against their old positions and discarded instead of being moved.
            RemoveFromRange(beginLocation, endLocation);
            lock (m_actions)
            {
                foreach (var action in m_actions)
                {
                    action.UpdateLocation(range);
                }
            }

            lock (m_regions)
            {
                foreach (var region in m_regions)
                {
                    region.UpdatedLocation(range);
                }
            }
        }

        private void RemoveFromRange(Location beginLocation, Location endLocation)
        {
            lock (m_actions)
            {
                for (var i = 0; i < m_actions.Count;)
                {
                    if (GoBlockChangesTracker.IsInRange(m_actions[i].Location, beginLocation, endLocation))
                    {
                        m_actions.RemoveAt(i);
                    }
                    else
                    {
                        ++i;
                    }
                }
            }

            lock (m_regions)
            {
                for (var i = 0; i < m_regions.Count;)
                {
                    // A region is removed when either of its ends falls inside the span, even if
                    // the other end lies outside.
                    if (GoBlockChangesTracker.IsInRange(m_regions[i].BeginLocation, beginLocation, endLocation) ||
                        GoBlockChangesTracker.IsInRange(m_regions[i].EndLocation, beginLocation, endLocation))
                    {
                        m_regions.RemoveAt(i);
                    }
                    else
                    {
                        ++i;
                    }
                }
            }
        }

        private class ActionFilter
        {
            private readonly List<ActionFilterCondition> m_conditions = new List<ActionFilterCondition>();

            internal void AddExcludeRegion(Location beginLocation, Location endLocation)
            {
                m_conditions.Add(new ActionFilterCondition(beginLocation, endLocation, false));
            }

            internal void AddIncludeRegion(Location beginLocation, Location endLocation)
            {
                m_conditions.Add(new ActionFilterCondition(beginLocation, endLocation));
            }


            /// <summary>
            /// The conditions combine with AND, so the first failing condition rejects the
            /// location.
            /// </summary>
            internal bool CheckCondition(Location location)
            {
                foreach (var condition in m_conditions)
                {
                    if (!condition.CheckCondition(location))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        private class ActionFilterCondition
        {
            private readonly Location m_beginLocation;
            private readonly Location m_endLocation;

            private readonly bool m_include;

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

            internal bool CheckCondition(Location location)
            {
                // XOR with !include works as follows. An include condition passes when the
                // location is in range (true ^ false). An exclude condition passes when it is out
                // of range (false ^ true) and fails when in range (true ^ true = false).
                return GoBlockChangesTracker.IsInRange(location, m_beginLocation, m_endLocation) ^ !m_include;
            }
        }

        private class Region
        {
            internal Region(Location beginLocation, Location endLocation)
            {
                BeginLocation = beginLocation;
                EndLocation = endLocation;
            }

            public Location BeginLocation { get; }

            public Location EndLocation { get; }

            internal void UpdatedLocation(TextRange range)
            {
                // Both ends are shifted in place, so the region keeps the same Location objects.
                BeginLocation.Change(range);
                EndLocation.Change(range);
            }
        }
    }
}
