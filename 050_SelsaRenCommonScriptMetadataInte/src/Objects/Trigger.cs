namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// A table or view trigger. Flags are held as 0 or 1 integers because that is the form written
    /// to the triggers rows.
    /// </summary>
    internal class Trigger : BodyObject, Interfaces.ITrigger, Interfaces.IParentedNameObject
    {
        /// <summary>
        /// Insert trigger flag.
        /// </summary>
        private int m_isInsertTrigger;
        /// <summary>
        /// Update trigger flag.
        /// </summary>
        private int m_isUpdateTrigger;
        /// <summary>
        /// Delete trigger flag.
        /// </summary>
        private int m_isDeleteTrigger;
        /// <summary>
        /// Disabled trigger flag.
        /// </summary>
        private int m_isDisabled;
        /// <summary>
        /// Instead of trigger flag.
        /// </summary>
        private int m_isInsteadOfTrigger;
        /// <summary>
        /// Parrent qualified name.
        /// </summary>
        private string m_parentQualifiedName;

        // SQL 2005
        private int m_isFirstDelete;
        private int m_isLastDelete;
        private int m_isFirstInsert;
        private int m_isLastInsert;
        private int m_isFirstUpdate;
        private int m_isLastUpdate;
        private int m_isNotForReplication;

        #region SQL 2008

        // SQL 2008
        /// <summary>
        /// Name of table or view.
        /// </summary>
        private ObjectName m_parentName;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Trigger"/> class.
        /// </summary>
        /// <param name="dataObjectsStore">Represents current datastore.</param>
        public Trigger(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, Enums.SqlTypes.Trigger)
        {
            // Ansi nulls and quoted identifier settings are captured from the store at
            // construction, so they reflect the settings current when the trigger is created.
            object_type = "TR";
            IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
            IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
        }

        /// <summary>
        /// Gets or sets the is insert trigger.
        /// </summary>
        /// <value>The is insert trigger.</value>
        public bool IsInsertTrigger
        {
            get { return m_isInsertTrigger != 0; }
            set { m_isInsertTrigger = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the is update trigger.
        /// </summary>
        /// <value>The is update trigger.</value>
        public bool IsUpdateTrigger
        {
            get { return m_isUpdateTrigger != 0; }
            set
            {
                m_isUpdateTrigger = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the is delete trigger.
        /// </summary>
        /// <value>The is delete trigger.</value>
        public bool IsDeleteTrigger
        {
            get { return m_isDeleteTrigger != 0; }
            set
            {
                m_isDeleteTrigger = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the is disabled trigger.
        /// </summary>
        /// <value>The is disabled.</value>
        public bool IsDisabled
        {
            get { return m_isDisabled != 0; }
            set
            {
                m_isDisabled = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the is instead of trigger.
        /// </summary>
        /// <value>The is instead of trigger.</value>
        public bool IsInsteadOfTrigger
        {
            get { return m_isInsteadOfTrigger != 0; }
            set
            {
                m_isInsteadOfTrigger = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the name of the parent.
        /// </summary>
        /// <value>The name of the parent.</value>
        public ObjectName ParentName
        {
            get
            {
                return m_parentName;
            }
            set
            {
                // The parent name is passed through ProcessObjectNameField with table or view as
                // the accepted kinds, so the stored value is that call's result rather than the
                // raw value.
                m_parentName = ProcessObjectNameField(Enums.SqlTypes.Table | Enums.SqlTypes.View, m_parentName, value);
            }
        }

        /// <summary>
        /// Gets or sets the name of the parent qualified.
        /// </summary>
        /// <value>The name of the parent qualified.</value>
        public string ParentQualifiedName
        {
            get
            {
                return m_parentQualifiedName;
            }
            set
            {
                m_parentQualifiedName = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the trigger is executed before delete.
        /// </summary>
        /// <value>The flag if the trigger is executed before delete.</value>
        public bool IsFirstDelete
        {
            get
            {
                return m_isFirstDelete > 0;
            }
            set
            {
                m_isFirstDelete = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the trigger is executed after delete.
        /// </summary>
        /// <value>The flag if the trigger is executed after delete.</value>
        public bool IsLastDelete
        {
            get
            {
                return m_isLastDelete > 0;
            }
            set
            {
                m_isLastDelete = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the trigger is executed before insert.
        /// </summary>
        /// <value>The flag if the trigger is executed before insert.</value>
        public bool IsFirstInsert
        {
            get
            {
                return m_isFirstInsert > 0;
            }
            set
            {
                m_isFirstInsert = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the trigger is executed after insert.
        /// </summary>
        /// <value>The flag if the trigger is executed after insert.</value>
        public bool IsLastInsert
        {
            get
            {
                return m_isLastInsert > 0;
            }
            set
            {
                m_isLastInsert = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the trigger is executed before update.
        /// </summary>
        /// <value>The flag if the trigger is executed before update.</value>
        public bool IsFirstUpdate
        {
            get
            {
                return m_isFirstUpdate > 0;
            }
            set
            {
                m_isFirstUpdate = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the trigger is executed after update.
        /// </summary>
        /// <value>The flag if the trigger is executed after update.</value>
        public bool IsLastUpdate
        {
            get
            {
                return m_isLastUpdate > 0;
            }
            set
            {
                m_isLastUpdate = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Gets or sets the flag if the trigger is not for replication.
        /// </summary>
        /// <value>The flag if the trigger is not for replication.</value>
        public bool IsNotForReplication
        {
            get
            {
                return m_isNotForReplication > 0;
            }
            set
            {
                m_isNotForReplication = value ? 1 : 0;
            }
        }

        /// <summary>
        /// Store data in the temp table with the given index.
        /// </summary>
        /// <param name="values">The values to be inserted in the temp table.</param>
        /// <param name="saveDataEnum">The temp table to be inserted values.</param>
        /// <returns></returns>
        internal override bool SaveData(object[] values, Enums.SaveDataEnum saveDataEnum)
        {
            switch (saveDataEnum)
            {
                // Column positions here must match the layout of the triggers table; columns 8 to
                // 14 carry first/last order per statement and not-for-replication.
                case Enums.SaveDataEnum.triggers:
                    values[0] = Id;
                    values[1] = ParentId;
                    values[2] = m_isInsertTrigger;
                    values[3] = m_isUpdateTrigger;
                    values[4] = m_isDeleteTrigger;
                    values[5] = m_isDisabled;
                    // This slot receives the bool property while its neighbours receive the 0 or 1
                    // integers.
                    values[6] = IsInsteadOfTrigger;
                    values[7] = m_parentQualifiedName;
                    //SQL 2005
                    values[8] = m_isFirstDelete;
                    values[9] = m_isFirstInsert;
                    values[10] = m_isFirstUpdate;
                    values[11] = m_isLastDelete;
                    values[12] = m_isLastInsert;
                    values[13] = m_isLastUpdate;
                    values[14] = m_isNotForReplication;
                    return true;
                case Enums.SaveDataEnum.subobjects:
                    // Only triggers linked to a parent are written as sub-objects; an id of 0
                    // means no parent was resolved.
                    if (ParentId != 0)
                    {
                        values[0] = Id;
                        values[1] = Name;
                        values[2] = ObjectType;
                        values[3] = ParentId;
                        //SQL 2008
                        values[4] = ParentName.Name;
                        values[5] = ParentName.SchemaName;
                        return true;
                    }
                    return false;
                default:
                    return base.SaveData(values, saveDataEnum);
            }
        }

    }
}
