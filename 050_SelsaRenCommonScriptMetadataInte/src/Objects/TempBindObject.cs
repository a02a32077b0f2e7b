using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Represents a sql server database bind object.
    /// </summary>
    internal class TempBindObject : DataObject
    {
        /// <summary>
        /// Default or rule name for the bind.
        /// </summary>
        private ObjectName m_defaultOrRuleName;
        /// <summary>
        /// Determines if is bind default or rule for this temp bind object.
        /// </summary>
        private bool m_isBindDefault;

        /// <summary>
        /// Initializes a new instance of the <see cref="TempBindObject"/> class.
        /// </summary>
        /// <param name="dataObjectsStore">Represents current datastore.</param>
        public TempBindObject(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, Enums.SqlTypes.Null)
        {
        }

        /// <summary>
        /// Gets or sets the name of the default.
        /// </summary>
        /// <value>The name of the default.</value>
        internal ObjectName DefaultName
        {
            // Both names share one field, so reading the name of the kind that was not set last
            // yields null rather than a stale value.
            get
            {
                return m_isBindDefault ? m_defaultOrRuleName : null;
            }
            set
            {
                // Setting a default name replaces any rule name already stored; only the most
                // recent of DefaultName and RuleName survives.
                m_defaultOrRuleName = value;
                m_isBindDefault = true;
            }
        }

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>The name of the object.</value>
        internal ObjectName ObjectName { get; set; }

        /// <summary>
        /// Gets or sets the name of the rule.
        /// </summary>
        /// <value>The name of the rule.</value>
        internal ObjectName RuleName
        {
            get
            {
                return !m_isBindDefault ? m_defaultOrRuleName : null;
            }
            set
            {
                m_defaultOrRuleName = value;
                m_isBindDefault = false;
            }
        }

        /// <summary>
        /// Resolve links between different objects. Uses predefined mechanism for finding links.
        /// </summary>
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            bool result = base.ResolveLinks(generate, dependentObjects);
            // Without both a target and a default or rule name there is nothing to link, so only
            // the base result is reported.
            if (m_defaultOrRuleName == null || ObjectName == null)
                return result;
            // Determine if the object name is of data type or column
            DataObject dataObject = DataObjectsStore.FindObjectWithDefaultSchema(Enums.SqlTypes.DataType, ObjectName.SchemaName, ObjectName.Name);
            DataObject parentObject = dataObject;
            if (dataObject == null)
            {
                // When no data type matches, the name is read one part shifted: the database part
                // is taken as the schema and the schema part as the table, the last part being the
                // column. For "dbo.T.C", schema "dbo", table "T", column "C".
                string schemaName = ObjectName.DatabaseName;
                ObjectName.UnQuoteString(ref schemaName);
                string databaseName = ObjectName.SchemaName;
                parentObject = DataObjectsStore.FindObjectWithDefaultSchema(Enums.SqlTypes.Table, schemaName, databaseName);
                if (parentObject != null)
                    dataObject = DataObjectsStore.FindSubObject(Enums.SqlTypes.TableColumn, parentObject.Id, ObjectName.Name);
            }
            // A missing target makes the result false, but the default or rule is still looked up
            // so a missing one can be reported and recorded as a dependency.
            if (dataObject == null)
                result = false;

            Enums.SqlTypes type = m_isBindDefault ? Enums.SqlTypes.Default : Enums.SqlTypes.Rule;
            BodyObject defaultOrRule = DataObjectsStore.FindObjectWithDefaultSchema(type, m_defaultOrRuleName.SchemaName, m_defaultOrRuleName.Name) as BodyObject;
            if (defaultOrRule == null)
            {
                Enums.SqlTypes parentType;
                // With no parent found, a name with a database part is taken as a table column and
                // a name without one as a data type; this only picks the wording of the error.
                if (parentObject == null)
                    parentType = ObjectName.DatabaseName.Length > 0 ? Enums.SqlTypes.Table : Enums.SqlTypes.DataType;
                else
                    parentType = dataObject is SqlType ? Enums.SqlTypes.DataType : Enums.SqlTypes.Table;

                if (generate)
                {
                    string name;
                    if (parentObject != null)
                        name = parentObject.ToString();
                    else
                    {
                        if (parentType == Enums.SqlTypes.DataType)
                            name = ObjectName.ToString();
                        else
                        {
                            // A copy is shifted so the original ObjectName stays unchanged for
                            // later passes.
                            ObjectName objectName = new ObjectName(ObjectName.ToString());
                            objectName.MoveRight();
                            name = objectName.ToString();
                        }
                    }
                    string parentTypeName = parentType == Enums.SqlTypes.DataType ? "type" : "table";
                    string storedProcName = m_isBindDefault ? "sp_bindefault" : "sp_bindrule";
                    DataObjectsStore.SaveError(string.Format("{0} statement is ignored for {1} '{2}'. {3} '{4}' does not exist.",
                        storedProcName, parentTypeName, name, type, m_defaultOrRuleName));
                }
                // The missing default or rule is recorded even when no errors are generated, so a
                // later pass can retry once it exists.
                AddDependentObject(dependentObjects, type, m_defaultOrRuleName.SchemaName, m_defaultOrRuleName.Name, true);
                result = false;
            }
            // Binding happens only when both ends were found; results of earlier steps are kept
            // otherwise.
            if (dataObject == null || defaultOrRule == null)
                return false;

            SqlType sqlType = dataObject as SqlType;
            // A data type takes precedence; the column cast is tried only when the target is not a
            // SqlType.
            TableColumn tableColumn = sqlType == null ? dataObject as TableColumn : null;
            if (sqlType != null)
            {
                if (defaultOrRule is Default)
                {
                    // Data types also keep the bound id, whereas columns below keep only name and
                    // owner.
                    sqlType.BoundDefaultId = defaultOrRule.Id;
                    sqlType.BoundDefaultName = defaultOrRule.Name;
                    sqlType.BoundDefaultOwnerName = defaultOrRule.SchemaName;
                }
                else if (defaultOrRule is Rule)
                {
                    sqlType.BoundRuleId = defaultOrRule.Id;
                    sqlType.BoundRuleName = defaultOrRule.Name;
                    sqlType.BoundRuleOwnerName = defaultOrRule.SchemaName;
                }
            }
            else if (tableColumn != null)
            {
                if (defaultOrRule is Default)
                {
                    tableColumn.BoundDefaultName = defaultOrRule.Name;
                    tableColumn.BoundDefaultOwnerName = defaultOrRule.SchemaName;
                }
                else if (defaultOrRule is Rule)
                {
                    tableColumn.BoundRuleName = defaultOrRule.Name;
                    tableColumn.BoundRuleOwnerName = defaultOrRule.SchemaName;
                }
            }
            return result;
        }

        /// <summary>
        /// Save data to the temp table with the given index.
        /// </summary>
        /// <param name="values">The values to be inserted in the temp table.</param>
        /// <param name="saveDataEnum">The temp table to be inserted values.</param>
        /// <returns></returns>
        internal override bool SaveData(object[] values, Enums.SaveDataEnum saveDataEnum)
        {
            // Bind objects are not stored.
            return false;
        }

        /// <summary>
        /// Sets the is bind default.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        internal void SetIsBindDefault(bool value)
        {
            // Switches how the stored name is read without changing it, so the same name can be
            // reread as default or rule.
            m_isBindDefault = value;
        }
    }
}
