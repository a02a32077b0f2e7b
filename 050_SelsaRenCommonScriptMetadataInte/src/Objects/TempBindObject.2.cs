/*
 * Carries one pending binding of a default or rule to a user data type or table column, and
 * applies it during link resolution. The default or rule name shares one field, and DefaultName,
 * RuleName and SetIsBindDefault decide which kind it is. ResolveLinks finds the target and the
 * default or rule in the store and copies the binding onto the target. It reports and records as a
 * dependency any default or rule it cannot find. SaveData writes nothing, so this object never
 * becomes a row of its own.
 */
using System.Collections.Generic;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    /// <summary>
    /// Temporary object used for bind default bind rule during generation
    /// </summary>
    internal class TempBindObject: DataObject
    {
        /// <summary>
        /// Shared by DefaultName and RuleName. m_isBindDefault decides which getter returns it; the
        /// other getter returns null.
        /// </summary>
        private ObjectName m_defaultOrRuleName = null;
        private ObjectName m_objectName = null;
        private bool m_isBindDefault = false;

        /// <summary>
        /// Temporary bind object constructor
        /// </summary>
        public TempBindObject(DataObjectsStore dataObjectsStore) :
            base(dataObjectsStore, SqlTypes.Null)
        {
        }

        internal ObjectName DefaultName
        {
            get { return m_isBindDefault ? m_defaultOrRuleName : null; }
            set 
            { 
                m_defaultOrRuleName = value; 
                m_isBindDefault = true; 
            }
        }

        internal ObjectName RuleName
        {
            get { return m_isBindDefault ? null : m_defaultOrRuleName; }
            set 
            { 
                m_defaultOrRuleName = value; 
                m_isBindDefault = false; 
            }
        }

        internal ObjectName ObjectName
        {
            get { return m_objectName; }
            set { m_objectName = value; }
        }

        /// <summary>
        /// Switches the kind without touching the stored name. For example, a name set through
        /// RuleName can be read through DefaultName after SetIsBindDefault(true).
        /// </summary>
        internal void SetIsBindDefault(bool value)
        {
            m_isBindDefault = value;
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            return false;
        }
        
        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            bool result = base.ResolveLinks(generate, dependentObjects);

            // Nothing happens unless both names are set; in that case the base result is returned
            // unchanged.
            if (this.m_defaultOrRuleName != null && this.m_objectName != null)
            {
                // find user defined data type or column
                DataObject column = this.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.DataType, 
                    m_objectName.SchemaName, m_objectName.Name);
                // The target is first tried as a user data type named by the schema and name
                // parts.
                DataObject parent = column;
                if (column == null)
                {
                    // Failing that, the name is read as a table column one part longer. The
                    // unquoted DatabaseName part becomes the table's schema and the SchemaName
                    // part the table name. Name is then looked up as a column under that table's
                    // id.
                    string database = m_objectName.DatabaseName;
                    ObjectName.UnQuoteString(ref database);
                    string schema = m_objectName.SchemaName;
                    parent = this.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Table,
                        database, schema);
                    if (parent != null)
                        // find column in user defined list
                        column = this.DataObjectsStore.FindSubObject(SqlTypes.TableColumn,
                            parent.Id, m_objectName.Name);
                }

                // A missing target makes the result false, but the default or rule lookup still
                // runs so a missing one can be reported too.
                if (column == null)
                    result = false;

                // find the default/rule
                SqlTypes defaultOrRuleType = (m_isBindDefault) ? SqlTypes.Default : SqlTypes.Rule;

                BodyObject defaultOrRule = this.DataObjectsStore.FindObjectWithDefaultSchema(defaultOrRuleType,
                    m_defaultOrRuleName.SchemaName, m_defaultOrRuleName.Name) as BodyObject;

                if (defaultOrRule == null)
                {
                    // This chooses the error text. With no parent found, a non-empty database part
                    // means the name had table form; otherwise it is treated as a type. With a
                    // parent found, a SqlType target means type form.
                    SqlTypes parentType = (parent == null)
                        ? (this.ObjectName.DatabaseName.Length > 0) ? SqlTypes.Table : SqlTypes.DataType
                        : (column is SqlType) ? SqlTypes.DataType : SqlTypes.Table;
                    string errorMessage = (parentType == SqlTypes.DataType)
                        ? Properties.Resources.IgnoreBindDefaultOrRuleForType : Properties.Resources.IgnoreBindDefaultOrRuleForTable;
                    // The table name for the message comes from the found parent, from the full
                    // name when it is a type, or from a copy of the name moved with MoveRight.
                    string tableName;
                    if (parent != null)
                        tableName = parent.ToString();
                    else if (parentType == SqlTypes.DataType)
                        tableName = this.ObjectName.ToString();
                    else
                    {
                        ObjectName tn = new ObjectName(this.ObjectName.ToString());
                        tn.MoveRight();
                        tableName = tn.ToString();
                    }
                    // The missing default or rule is reported only when generating but is always
                    // recorded as a dependent object, flagged with the extra true argument.
                    if (generate)
                        this.DataObjectsStore.SaveError(errorMessage, (m_isBindDefault) ? "sp_bindefault" : "sp_bindrule",
                            tableName, defaultOrRuleType, m_defaultOrRuleName);
                    this.AddDependentObject(dependentObjects, defaultOrRuleType,
                        m_defaultOrRuleName.SchemaName, m_defaultOrRuleName.Name, true);
                    result = false;
                }

                // The binding is written only when both the target and the default or rule were
                // found.
                if (column != null && defaultOrRule != null)
                {
                    SqlType columnType = column as SqlType;
                    TableColumn tableColumn = (columnType == null) ? column as TableColumn : null;

                    if (columnType != null)
                    {
                        if (defaultOrRule is Default)
                        {
                            columnType.BoundDefaultId = defaultOrRule.Id;
                            columnType.BoundDefaultName = defaultOrRule.Name;
                            columnType.BoundDefaultOwnerName = defaultOrRule.SchemaName;
                        }
                        else if (defaultOrRule is Rule)
                        {
                            columnType.BoundRuleId = defaultOrRule.Id;
                            columnType.BoundRuleName = defaultOrRule.Name;
                            columnType.BoundRuleOwnerName = defaultOrRule.SchemaName;
                        }
                    }
                    else if (tableColumn != null)
                    {
                        // For a table column only the names are set; TableColumn.ResolveLinks
                        // turns them into ids by lookup.
                        if (defaultOrRule is Default)
                        {
                            tableColumn.BoundDefaultName = defaultOrRule.Name;
                            tableColumn.BoundDefaultOwnerName = defaultOrRule.SchemaName;
                        }
                        if (defaultOrRule is Rule)
                        {
                            tableColumn.BoundRuleName = defaultOrRule.Name;
                            tableColumn.BoundRuleOwnerName = defaultOrRule.SchemaName;
                        }
                    }
                }

            }

            return result;
        }
    }
}
