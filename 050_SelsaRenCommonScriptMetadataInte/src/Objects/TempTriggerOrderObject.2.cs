/*
 * Carries one request to mark a trigger first or last for a statement type, and applies it during
 * link resolution. ResolveLinks looks the trigger up as a DDL trigger when the namespace is
 * DATABASE, and otherwise as a DML trigger through ResolveForDmlTrigger. It then sets the first
 * and last flags on the matching trigger event. A missing trigger is reported when generating and
 * is always recorded as a dependency. SaveData writes nothing, so this object only changes other
 * objects.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Temporary object used for setting the order of triggers during generation
    /// </summary>
    internal class TempTriggerOrderObject: DataObject
    {
        const string FIRST = "FIRST";
        const string LAST = "LAST";
        const string NONE = "NONE";
        const string INSERT = "INSERT";
        const string DELETE = "DELETE";
        const string UPDATE = "UPDATE";

        private ObjectName m_triggerName = null;
        private string m_order = string.Empty;
        private string m_statementType = string.Empty;
        private string m_namespace = string.Empty;

        /// <summary>
        /// Temporary trigger order object constructor
        /// </summary>
        public TempTriggerOrderObject(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.Null)
        {
        }

        /// <summary>
        /// Gets/Sets the name of the trigger
        /// </summary>
        public ObjectName TriggerName
        {
            get { return m_triggerName; }
            set { m_triggerName = value; }
        }

        /// <summary>
        /// Sets the order of the trigger
        /// </summary>
        public string Order
        {
            get { return m_order; }
            set { m_order = value; }
        }

        /// <summary>
        /// Sets the statement type of the trigger
        /// </summary>
        public string StatementType
        {
            get { return m_statementType;  }
            set { m_statementType = value; }
        }

        /// <summary>
        /// The namespace of the trigger ON statement
        /// </summary>
        internal string TriggerNamespace
        {
            get { return m_namespace; }
            set { m_namespace = value; }
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            return false;
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            int? triggerId = null;
            // The namespace comparison ignores case. DDL triggers are found by name alone, without
            // the schema part.
            if (String.Equals(m_namespace, "DATABASE", StringComparison.OrdinalIgnoreCase))
            {
                // Find DDL trigger
                var trigger = this.DataObjectsStore.FindObject(SqlTypes.DdlTrigger, m_triggerName.Name) as SqlObject;
                if (trigger == null)
                {
                    if (generate)
                        this.DataObjectsStore.SaveError(Properties.Resources.IgnoreSetTriggerOrder,
                            m_triggerName.ToString());
                    this.AddDependentObject(dependentObjects, SqlTypes.DdlTrigger,
                        m_triggerName.SchemaName, m_triggerName.Name);
                    // A missing DDL trigger ends resolution with false, whereas a missing DML
                    // trigger still returns true at the end.
                    return false;
                }

                triggerId = trigger.Id;
            }
            else
            {
                triggerId = ResolveForDmlTrigger(generate, dependentObjects, triggerId);
            }

            // finally can get the trigger event
            if(triggerId != null)
            {
                // This runs for both trigger kinds. The event is the trigger's sub-object named by
                // the statement type, and if none matches nothing changes. Orders other than FIRST
                // or LAST, such as NONE, set both flags false and so clear them.
                TriggerEvent triggerEvent = this.DataObjectsStore.FindSubObject(SqlTypes.TriggerEvent,
                    triggerId.Value, m_statementType) as TriggerEvent;

                if (triggerEvent != null)
                {
                    triggerEvent.SetIsFirst(IsFirst(m_order));
                    triggerEvent.SetIsLast(IsLast(m_order));
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the passed triggerId, replaced by the trigger's id when the trigger is found, so
        /// null means it was not found. On the DML trigger itself, the flags for one statement type
        /// are overwritten, including false for both when the order is neither FIRST nor LAST.
        /// </summary>
        private int? ResolveForDmlTrigger(bool generate, List<DependentObject> dependentObjects, int? triggerId)
        {
            SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces.ITrigger trigger = this.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Trigger,
                m_triggerName.SchemaName, m_triggerName.Name) as SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces.ITrigger;

            if (trigger != null)
            {
                triggerId = trigger.Id;
                bool isFirst = IsFirst(m_order);
                bool isLast = IsLast(m_order);

                // Statement types other than INSERT, DELETE or UPDATE, after upper-casing, change
                // no trigger flags, though the event lookup in ResolveLinks still runs.
                switch (m_statementType.ToUpperInvariant())
                {
                    case INSERT:
                        trigger.IsFirstInsert = isFirst;
                        trigger.IsLastInsert = isLast;
                        break;
                    case DELETE:
                        trigger.IsFirstDelete = isFirst;
                        trigger.IsLastDelete = isLast;
                        break;
                    case UPDATE:
                        trigger.IsFirstUpdate = isFirst;
                        trigger.IsLastUpdate = isLast;
                        break;
                }
            }
            else
            {
                if (generate)
                    this.DataObjectsStore.SaveError(Properties.Resources.IgnoreSetTriggerOrder,
                        m_triggerName.ToString());
                this.AddDependentObject(dependentObjects, SqlTypes.Trigger, m_triggerName.SchemaName, m_triggerName.Name);
            }

            return triggerId;
        }

        /// <summary>
        /// The comparison ignores case, and a null order gives false; IsLast works the same way
        /// with LAST.
        /// </summary>
        private static bool IsFirst(string order)
        {
            return string.Equals(order, FIRST, StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsLast(string order)
        {
            return string.Equals(order, LAST, StringComparison.OrdinalIgnoreCase);
        }
    }
}
