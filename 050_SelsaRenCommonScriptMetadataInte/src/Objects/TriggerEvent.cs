using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// One event of a trigger, identified by its description and the numeric type found in the
    /// shared event table.
    /// </summary>
    internal class TriggerEvent : DataObject, Interfaces.ISubObject
    {
        private int m_triggerId;
        private static readonly Dictionary<string, int> s_eventTypes = new Dictionary<string, int>(265);
        private int m_eventType;
        private bool m_isFirst;
        private bool m_isLast;

        private static Dictionary<string, TriggerEventGroup> s_eventGroups = null;


        public TriggerEvent(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore,  Enums.SqlTypes.TriggerEvent)
        {
            // The event type map is static and shared, so filling it is serialized across
            // instances created on different threads.
            lock(s_eventTypes)
            {
                DataObjectsStore.InitializeTriggerEvents(s_eventTypes);
            }
        }


        /// <summary>
        /// Gets or sets the id of the table or view.
        /// </summary>
        /// <value>The id of the table or view.</value>
        public int ParentId
        {
            get { return m_triggerId; }
            set { m_triggerId = value; }
        }

        /// <summary>
        /// Sets the description of the event.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool SetEventDescription(string value)
        {
            int id;
            // Unknown descriptions leave the event unchanged and return false so the caller can
            // reject them.
            if (s_eventTypes.TryGetValue(value, out id))
            {
                m_eventType = id;
                Name = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether this instance is first.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetIsFirst(bool value)
        {
            m_isFirst = value;
        }

        /// <summary>
        /// Determines whether this instance is last.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void SetIsLast(bool value)
        {
            m_isLast = value;
        }

        internal static TriggerEventGroup GetEventGroup(string desc, int version)
        {
            // Re-create the map
            if (s_eventGroups == null || version != DataObjectsStore.LastLoadedVersionOfEventGroup)
            {
                s_eventGroups = new Dictionary<string, TriggerEventGroup>(20);
                DataObjectsStore.InitializeTriggerEventGroups(s_eventGroups, version);
            }

            // Find the group
            TriggerEventGroup group = null;
            // An unknown description returns null.
            s_eventGroups.TryGetValue(desc, out group);
            return group;
        }


        /// <summary>
        /// Store data in the temp table with the given index.
        /// </summary>
        /// <param name="values">The values to be inserted in the temp table.</param>
        /// <param name="saveDataEnum">The temp table to be inserted values.</param>
        /// <returns></returns>
        internal override bool SaveData(object[] values, Enums.SaveDataEnum saveDataEnum)
        {
            // Events write only to the trigger events table and nothing to other tables.
            if (saveDataEnum == Enums.SaveDataEnum.triggerEvents)
            {
                values[0] = m_triggerId;
                values[1] = m_eventType;
                values[2] = Name;
                values[3] = m_isFirst;
                values[4] = m_isLast;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// A named set of event type descriptions, filled per version by the store.
    /// </summary>
    internal class TriggerEventGroup
    {
        private int m_id;
        private string m_desc;

        private List<string> m_eventTypes = new System.Collections.Generic.List<string>(265);

        public TriggerEventGroup(int id, string desc)
        {
            m_id = id;
            m_desc = desc;
        }

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Desc
        {
            get { return m_desc; }
            set { m_desc = value; }
        }

        public List<string> EventTypes
        {
            get { return m_eventTypes; }
        }

        public void AddEventType(string value)
        {
            m_eventTypes.Add(value);
        }
    }
}
