using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents trigger group events containing id, description and list of trigger event type names (e.g. INSERT, DELETE or ALTER TABLE)
    /// </summary>
    internal class TriggerEventGroup
    {
        /// <summary>
        /// A group starts with no event types. The list returned by EventTypes is the same instance
        /// that AddEventType fills, not a copy.
        /// </summary>
        public TriggerEventGroup(int id, string desc)
        {
            m_id = id;
            m_desc = desc;
        }

        private int m_id;
        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        private string m_desc;
        public string Desc
        {
            get { return m_desc; }
            set { m_desc = value; }
        }

        /// <summary>
        /// Gets the list of Event Type Names for the current xml document
        /// </summary>
        List<string> m_eventTypes = new List<string>(265);
        public List<string> EventTypes
        {
            get { return m_eventTypes; }
        }

        public void AddEventType(string value)
        {
            // Names are not checked for duplicates, so adding one twice stores it twice.
            m_eventTypes.Add(value);
        }
    }
}
