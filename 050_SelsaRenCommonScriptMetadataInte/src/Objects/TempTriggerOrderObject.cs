using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents a sql server trigger order object.
    /// </summary>
    internal class TempTriggerOrderObject : DataObject
    {
        /// <summary>
        /// Represents constant for first keyword.
        /// </summary>
        private const string FIRST = "FIRST";
        /// <summary>
        /// Represents constant for last keyword.
        /// </summary>
        private const string LAST = "LAST";
        /// <summary>
        /// Represents constant for none keyword.
        /// </summary>
        private const string NONE = "NONE";
        /// <summary>
        /// Represents constant for INSERT keyword.
        /// </summary>
        private const string INSERT = "INSERT";
        /// <summary>
        /// Represents constant for DELETE keyword.
        /// </summary>
        private const string DELETE = "DELETE";
        /// <summary>
        /// Represents constant for UPDATE keyword.
        /// </summary>
        private const string UPDATE = "UPDATE";
        /// <summary>
        /// Name of the trigger.
        /// </summary>
        private ObjectName m_triggerName;
        /// <summary>
        /// Order of the trigger.
        /// </summary>
        private string m_order = string.Empty;
        /// <summary>
        /// Statement type of the trigger.
        /// </summary>
        private string m_statementType = string.Empty;
        /// <summary>
        /// Namespace of the trigger.
        /// </summary>
        private string m_namespace = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="TempTriggerOrderObject"/> class.
        /// </summary>
        /// <param name="dataObjectsStore">Represents current datastore.</param>
        public TempTriggerOrderObject(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, Enums.SqlTypes.Null)
        {
        }

        /// <summary>
        /// Gets or sets the name of the trigger.
        /// </summary>
        /// <value>The name of the trigger.</value>
        public ObjectName TriggerName
        {
            get
            {
                return m_triggerName;
            }
            set
            {
                m_triggerName = value;
            }
        }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        public string Order
        {
            get
            {
                return m_order;
            }
            set
            {
                m_order = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the statement.
        /// </summary>
        /// <value>The type of the statement.</value>
        public string StatementType
        {
            get
            {
                return m_statementType;
            }
            set
            {
                m_statementType = value;
            }
        }

        /// <summary>
        /// Gets or sets the trigger namespace.
        /// </summary>
        /// <value>The trigger namespace.</value>
        internal string TriggerNamespace
        {
            get { return m_namespace; }
            set { m_namespace = value; }
        }

        /// <summary>
        /// Temp table objects are not saved.
        /// </summary>
        /// <param name="values">The values to be inserted in the temp table.</param>
        /// <param name="saveDataEnum">The temp table to be inserted values.</param>
        /// <returns></returns>
        internal override bool SaveData(object[] values, Enums.SaveDataEnum saveDataEnum)
        {
            return false;
        }

        /// <summary>
        /// Resolve links between different objects.
        /// </summary>
        internal override bool ResolveLinks(bool generate, System.Collections.Generic.List<DependentObject> dependentObjects)
        {
            int? triggerId = null;
            // The namespace "DATABASE", in any case, selects a DDL trigger looked up by name
            // alone; any other value, including empty, is treated as a DML trigger on a schema.
            if (string.Equals(m_namespace, "DATABASE", StringComparison.OrdinalIgnoreCase))
            {   // Find DDL trigger
                SqlObject triggerObject = DataObjectsStore.FindObject(Enums.SqlTypes.DdlTrigger, m_triggerName.Name) as SqlObject;
                if (triggerObject == null)
                {   // Trigger not found - save error and add it as a dependent object
                    if (generate)
                        DataObjectsStore.SaveError(string.Format("sp_settriggerorder is ignored for trigger ‘{0}’. Trigger not found.", m_triggerName));
                    AddDependentObject(dependentObjects, Enums.SqlTypes.DdlTrigger, m_triggerName.SchemaName, m_triggerName.Name);
                    return false;
                }
                triggerId = triggerObject.Id;
            }
            else
                triggerId = ResolveForDmlTrigger(generate, dependentObjects, triggerId);

            // For DML triggers both the trigger flags and the matching trigger event are updated;
            // DDL triggers only get the event updated.
            if (triggerId != null)
            {
                // The event is found by the statement type text among the events of this trigger;
                // if none matches, the order is silently not applied to any event.
                TriggerEvent triggerEvent = DataObjectsStore.FindSubObject(Enums.SqlTypes.TriggerEvent, triggerId.Value, m_statementType) as TriggerEvent;
                if (triggerEvent != null)
                {
                    // Any order other than FIRST or LAST, such as NONE, clears both flags.
                    triggerEvent.SetIsFirst(IsFirst(m_order));
                    triggerEvent.SetIsLast(IsLast(m_order));
                }
            }
            // Returns true even when no event matched; false is returned only for a missing DDL
            // trigger.
            return true;
        }

        /// <summary>
        /// Resolves the trigger for DML Trigger.
        /// </summary>
        /// <param name="generate">if set to <c>true</c> [generate].</param>
        /// <param name="dependentObjects">The dependent objects.</param>
        /// <param name="triggerId">The trigger id.</param>
        /// <returns></returns>
        private int? ResolveForDmlTrigger(bool generate, List<DependentObject> dependentObjects, int? triggerId)
        {
            // Find trigger
            Interfaces.ITrigger trigger = DataObjectsStore.FindObjectWithDefaultSchema(Enums.SqlTypes.Trigger, m_triggerName.SchemaName, m_triggerName.Name) as Interfaces.ITrigger;
            if (trigger != null)
            {   // Trigger found, set order and sets its properities
                triggerId = trigger.Id;
                bool first = IsFirst(m_order);
                bool last = IsLast(m_order);

                // Statement types other than INSERT, DELETE or UPDATE leave the trigger flags
                // unchanged but still yield the id.
                switch (m_statementType.ToUpperInvariant())
                {
                    case INSERT:
                        trigger.IsFirstInsert = first;
                        trigger.IsLastInsert = last;
                        break;
                    case DELETE:
                        trigger.IsFirstDelete = first;
                        trigger.IsLastDelete = last;
                        break;
                    case UPDATE:
                        trigger.IsFirstUpdate = first;
                        trigger.IsLastUpdate = last;
                        break;
                }
            }
            else
            {   // Trigger not found - save error and add it as a dependent object
                if (generate)
                    DataObjectsStore.SaveError(string.Format("sp_settriggerorder is ignored for trigger ‘{0}’. Trigger not found.", m_triggerName));
                AddDependentObject(dependentObjects, Enums.SqlTypes.Trigger, m_triggerName.SchemaName, m_triggerName.Name);
            }
            // Null when the trigger is missing, which makes the caller skip the event update.
            return triggerId;
        }

        /// <summary>
        /// Determines whether the specified order is first.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns></returns>
        private static bool IsFirst(string order)
        {
            // Null or empty orders compare unequal and count as neither first nor last.
            return string.Equals(order, FIRST, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether the specified order is last.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns></returns>
        private static bool IsLast(string order)
        {
            return string.Equals(order, LAST, StringComparison.OrdinalIgnoreCase);
        }
    }
}
