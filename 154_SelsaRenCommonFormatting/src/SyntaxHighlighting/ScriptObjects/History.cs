/*
 * Keeps one snapshot of type T per script action so that earlier states can be looked up by text
 * position. AddVersion stores or replaces the snapshot for an action, and GetVersion fetches it.
 * ResetHistory forgets every action at or after a location. RevertHistory returns the snapshot of
 * the latest action at or before a location.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class History<T>
        where T : class
    {
        private readonly Dictionary<ScriptAction, T> m_data = new Dictionary<ScriptAction, T>();

        internal void AddVersion(ScriptAction action, T version)
        {
            m_data[action] = version;
        }

        internal T GetVersion(ScriptAction action)
        {
            T version;
            return m_data.TryGetValue(action, out version) ? version : default(T);
        }

        internal void ResetHistory(Location location)
        {
            var deleteKeys = new List<ScriptAction>();

            foreach (var item in m_data)
            {
                if (item.Key.Location.CompareTo(location) >= 0)
                {
                    deleteKeys.Add(item.Key);
                }
            }

            foreach (var scriptAction in deleteKeys)
            {
                m_data.Remove(scriptAction);
            }
        }

        /// <summary>
        /// Example: take actions at locations A &lt; B &lt; C and a location between B and C. A and
        /// B qualify, and B's snapshot wins because each qualifying entry at or past the best so
        /// far replaces it. Returns null when no action lies at or before the location.
        /// </summary>
        internal T RevertHistory(Location location)
        {
            T version = default(T);
            // The lowest possible location, so the first qualifying action always beats it.
            var versionLocation = new Location(int.MinValue, int.MinValue, int.MinValue);


            foreach (var item in m_data)
            {
                if (item.Key.Location.CompareTo(location) <= 0)
                {
                    if (versionLocation.CompareTo(item.Key.Location) <= 0)
                    {
                        version = item.Value;
                        versionLocation = item.Key.Location;
                    }
                }
            }

            return version;
        }
    }
}
