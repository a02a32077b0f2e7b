/*
 * Models a CLR trigger as a store object that keeps its event and ordering flags as 0/1 integers
 * so that SaveData can copy them straight into row arrays. The boolean properties convert to and
 * from those integers. The parent table or view name passes through the base class's usage
 * tracking. SaveData fills either the triggers row or the subobjects row, and hands any other save
 * kind to ClrBody.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

#nullable disable

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ClrTrigger : ClrBody, ITrigger, IParentedNameObject
    {
        /// <summary>
        /// The ANSI_NULLS and QUOTED_IDENTIFIER settings are read from the store once, here, so
        /// each trigger keeps the settings that were in effect when it was created.
        /// </summary>
        public ClrTrigger(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.Trigger)
        {
            object_type = "TA";

            IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
            IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
        }

        /// <summary>
        /// Every flag property below follows the same pattern: the setter stores only 0 or 1, so
        /// the getter's `!= 0` test and the `&gt; 0` test used further down give the same result.
        /// </summary>
        public bool IsInsertTrigger
        {
            get { return m_isInsertTrigger != 0; }
            set { m_isInsertTrigger = value ? 1 : 0; }
        }

        public bool IsUpdateTrigger
        {
            get { return m_isUpdateTrigger != 0; }
            set { m_isUpdateTrigger = value ? 1 : 0; }
        }

        public bool IsDeleteTrigger
        {
            get { return m_isDeleteTrigger != 0; }
            set { m_isDeleteTrigger = value ? 1 : 0; }
        }

        public bool IsDisabled
        {
            get { return m_isDisabled != 0; }
            set { m_isDisabled = value ? 1 : 0; }
        }

        public bool IsInsteadOfTrigger
        {
            get { return m_isInsteadOfTrigger != 0; }
            set { m_isInsteadOfTrigger = value ? 1 : 0; }
        }

        /// <summary>
        /// The parent reference is routed through ProcessObjectNameField, so the store's usage
        /// counts for tables and views stay in step with whatever the trigger points at.
        /// </summary>
        public ObjectName ParentName
        {
            get { return m_parentName; }
            set
            {
                // An unchanged name keeps the old instance and leaves usage counts alone.
                // Otherwise the new instance gets a default schema if it has none, is marked
                // read-only and is counted as a usage.
                m_parentName = ProcessObjectNameField(
                    SqlTypes.Table | SqlTypes.View, m_parentName, value);
            }
        }

        public string ParentQualifiedName
        {
            get { return m_parentQualifiedName; }
            set { m_parentQualifiedName = value; }
        }

        public bool IsFirstDelete
        {
            get { return m_isFirstDelete > 0; }
            set { m_isFirstDelete = value ? 1 : 0; }
        }

        public bool IsLastDelete
        {
            get { return m_isLastDelete > 0; }
            set { m_isLastDelete = value ? 1 : 0; }
        }

        public bool IsFirstInsert
        {
            get { return m_isFirstInsert > 0; }
            set { m_isFirstInsert = value ? 1 : 0; }
        }

        public bool IsLastInsert
        {
            get { return m_isLastInsert > 0; }
            set { m_isLastInsert = value ? 1 : 0; }
        }

        public bool IsFirstUpdate
        {
            get { return m_isFirstUpdate > 0; }
            set { m_isFirstUpdate = value ? 1 : 0; }
        }

        public bool IsLastUpdate
        {
            get { return m_isLastUpdate > 0; }
            set { m_isLastUpdate = value ? 1 : 0; }
        }

        public bool IsNotForReplication
        {
            get { return m_isNotForReplication > 0; }
            set { m_isNotForReplication = value ? 1 : 0; }
        }

        /// <summary>
        /// The column order in each branch is the row layout for that SaveDataEnum table, so
        /// reordering these assignments shifts values into the wrong columns.
        /// </summary>
        internal override bool SaveData(object[] values, 
            SaveDataEnum saveDataEnum)
        {
            switch (saveDataEnum)
            {
                case SaveDataEnum.triggers:

                    // The triggers row has 15 columns (indices 0 to 14). The flags are written as
                    // their raw 0/1 integers, not as the boolean properties.
                    values[0] = Id;
                    values[1] = ParentId;
                    values[2] = m_isInsertTrigger;
                    values[3] = m_isUpdateTrigger;
                    values[4] = m_isDeleteTrigger;
                    values[5] = m_isDisabled;
                    values[6] = IsInsteadOfTrigger;
                    values[7] = m_parentQualifiedName;
                    values[8] = m_isFirstDelete;
                    values[9] = m_isFirstInsert;
                    values[10] = m_isFirstUpdate;
                    values[11] = m_isLastDelete;
                    values[12] = m_isLastInsert;
                    values[13] = m_isLastUpdate;
                    values[14] = m_isNotForReplication;

                    return true;

                case SaveDataEnum.subobjects:

                    // The subobjects row is written only when the trigger has a parent. Returning
                    // false tells the caller that no row was produced for this save kind.
                    if (ParentId != 0) // else inline triggers
                    {

                        // ParentName is dereferenced here, so a trigger with a non-zero ParentId
                        // is expected to have its parent name set.
                        values[0] = Id;
                        values[1] = Name;
                        values[2] = ObjectType;
                        values[3] = ParentId;
                        values[4] = ParentName.Name;
                        values[5] = ParentName.SchemaName;

                        return true;
                    }
                    return false;
            }

            // Any save kind other than these two falls through to ClrBody.
            return base.SaveData(values, saveDataEnum);
        }

        /// <summary>
        /// The flags are kept as integers rather than booleans because SaveData writes these fields
        /// directly as column values.
        /// </summary>
        private int m_isInsertTrigger;
        private int m_isUpdateTrigger;
        private int m_isDeleteTrigger;
        private int m_isDisabled;
        private int m_isInsteadOfTrigger;
        private string m_parentQualifiedName;
        private ObjectName m_parentName;
        private int m_isFirstDelete;
        private int m_isLastDelete;
        private int m_isFirstInsert;
        private int m_isLastInsert;
        private int m_isFirstUpdate;
        private int m_isLastUpdate;
        private int m_isNotForReplication;
    }
}
