/*
 * Keeps an ordered list of ISCVersion objects on top of CollectionBase and remembers the ISCItem
 * given at construction; versions can be appended, put at the front, found, read by index or
 * removed.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    public class SourceControlVersionCollection : System.Collections.CollectionBase
    {
        private ISCItem m_parent;
        public SourceControlVersionCollection(ISCItem parent)
        {
            m_parent = parent;
        }
        public ISCVersion this[int index]
        {
            get { return (ISCVersion)List[index]; }
        }
        /// <summary>
        /// Returns the index the version landed at, which is the previous Count.
        /// </summary>
        public int Add(ISCVersion version)
        {
            return List.Add(version);
        }
        /// <summary>
        /// Shifts every existing entry up one position, so index 0 holds the latest version added
        /// this way.
        /// </summary>
        public void AddToStart(ISCVersion version)
        {
            List.Insert(0, version);
        }

        /// <summary>
        /// Returns -1 when the version is not in the list.
        /// </summary>
        public int IndexOf(ISCVersion version)
        {
            return List.IndexOf(version);
        }

        public void Remove(ISCVersion version)
        {
            List.Remove(version);
        }
    }
}
