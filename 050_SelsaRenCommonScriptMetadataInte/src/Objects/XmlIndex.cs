/*
 * Keeps an XML index defined on a table or view column. Setters fill its options and names.
 * ResolveLinks later turns the column name, and the name of the index it is built on, into ids by
 * looking them up among sub-objects of the parent table id. SaveData writes those ids with the
 * options as a row for the XML index table. ParentId and TableId read the same parent id, and
 * Table and ParentName share one parent table name.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class XmlIndex : DataObject, Interfaces.IIndex, Interfaces.ISubObject, Interfaces.ITableViewChild, Interfaces.IParentedNameObject
    {
        private int m_parentObjectId;
        private string m_secondaryType = string.Empty;
        /// <summary>
        /// Stays 0 unless ResolveLinks finds the named index this one is built on, so an index
        /// without a using name is saved with 0.
        /// </summary>
        private int m_usingXmlIndexId = 0;
        private byte m_fillFactor = 0;
        private bool m_isPadded = false;
        private bool m_ignoreDupKey = false;
        private bool m_noRecompute = false;
        /// <summary>
        /// Row and page locks start allowed and the other options start off, so a definition that
        /// sets none of them saves these defaults.
        /// </summary>
        private bool m_allowRowLocks = true;
        private bool m_allowPageLocks = true;
        /// <summary>
        /// Filled from m_columnName by ResolveLinks, and it remains 0 if the column is not found.
        /// </summary>
        private int m_columnId = 0;
        private bool m_isDisabled = false;
        private string m_columnName;

        private ObjectName m_parentTable;
        private string m_usingXmlIndexName;

        public XmlIndex(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, Enums.SqlTypes.XmlIndex)
        {
        }

        public int ParentId
        {
            get
            {
                return m_parentObjectId;
            }
        }

        public string SecondaryType
        {
            get
            {
                return m_secondaryType;
            }
            set{
                m_secondaryType = value;
            }
        }

        /// <summary>
        /// Write-only: the name is read only by ResolveLinks, to look up the id of the index it
        /// refers to.
        /// </summary>
        public string UsingXmlIndexName
        {
            set
            {
                m_usingXmlIndexName = ProcessStringField(Enums.SqlTypes.XmlIndex, m_usingXmlIndexName, value);
            }
        }

        public byte FillFactor
        {
            get
            {
                return m_fillFactor;
            }
            set
            {
                m_fillFactor = value;
            }
        }

        public bool IsPadded
        {
            get
            {
                return m_isPadded;
            }
            set
            {
                m_isPadded = value;
            }
        }


        public bool IgnoreDupKey
        {
            get
            {
                return m_ignoreDupKey;
            }
            set
            {
                m_ignoreDupKey = value;
            }
        }


        public bool NoRecompute
        {
            get
            {
                return m_noRecompute;
            }
            set
            {
                m_noRecompute = value;
            }
        }

        public bool AllowRowLocks
        {
            get
            {
                return m_allowRowLocks;
            }
            set
            {
                m_allowRowLocks = value;
            }
        }

        public bool AllowPageLocks
        {
            get
            {
                return m_allowPageLocks;
            }
            set
            {
                m_allowPageLocks = value;
            }
        }

        public string ColumnName
        {
            get
            {
                return m_columnName;
            }
            set
            {
                m_columnName = value;
            }
        }

        public bool IsDisabled
        {
            get { return m_isDisabled; }
            set { m_isDisabled = value; }
        }

        internal override bool SaveData(object[] values, Enums.SaveDataEnum saveDataEnum)
        {
            // Writes thirteen values in a fixed column order. Any other table gets nothing, and
            // there is no fallback to the base class.
            if (saveDataEnum == Enums.SaveDataEnum.xmlIndexes)
            {
                values[0] = m_parentObjectId;
                values[1] = Id;
                values[2] = Name;
                values[3] = m_secondaryType;
                values[4] = m_usingXmlIndexId;
                values[5] = m_fillFactor;
                values[6] = m_isPadded;  
                values[7] = m_ignoreDupKey;
                values[8] = m_noRecompute;
                values[9] = m_allowRowLocks;
                values[10] = m_allowPageLocks;
                values[11] = m_columnId;
                values[12] = m_isDisabled;
                return true;
            }
            return false;
        }

        internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
        {
            // Stops only when base resolution fails during generation; otherwise both lookups
            // below still run.
            if (!base.ResolveLinks(generate, dependentObjects) && generate)
                return false;
            
            bool result = true;
            // With no parent table id yet, neither the column nor the using index can be looked
            // up, and the result stays true.
            if (m_parentObjectId != 0)
            {
                TableColumn column = DataObjectsStore.FindSubObject(Enums.SqlTypes.TableColumn, m_parentObjectId, m_columnName) as TableColumn;
                if (column != null)
                    m_columnId = column.Id;
                else
                {
                    if (generate)
                        DataObjectsStore.SaveError(string.Format("Ignored index column of index {0}. Table column {1} of table with id = {2} not found.", this, m_columnName, Table));
                    // A missing column fails the resolution but, unlike a missing using index, is
                    // not added to the dependent objects.
                    result = false;
                }
                // Runs even when the column lookup failed, so both problems are reported in one
                // pass.
                if (!string.IsNullOrEmpty(m_usingXmlIndexName))
                {
                    XmlIndex index = DataObjectsStore.FindSubObject(Enums.SqlTypes.XmlIndex, m_parentObjectId, m_usingXmlIndexName) as XmlIndex;
                    if (index != null)
                        m_usingXmlIndexId = index.Id;
                    else
                    {
                        if (generate)
                            DataObjectsStore.SaveError(string.Format("Xml index {0} on {1} ignored. XML index {2} not found.", this, m_parentTable, m_usingXmlIndexName));
                        // Records the missing index by name in the dependent object list passed in
                        // by the caller.
                        AddDependentObject(dependentObjects, Enums.SqlTypes.XmlIndex, m_usingXmlIndexName);
                        result = false;
                    }
                }
            }
            return result;
        }

        #region ITableViewChild Members

        public ObjectName Table
        {
            get
            {
                return m_parentTable;
            }
            set
            {
                // Goes through ProcessObjectNameField with the table or view type. ParentName
                // writes here too, so both names always match.
                m_parentTable = ProcessObjectNameField(Enums.SqlTypes.Table | Enums.SqlTypes.View, m_parentTable, value);
            }
        }

        public int TableId
        {
            get
            {
                return m_parentObjectId;
            }
            set
            {
                m_parentObjectId = value;
            }
        }

        public bool HasOnlyTable
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IParentedNameObject Members

        public ObjectName ParentName
        {
            get
            {
                return Table;
            }
            set
            {
                Table = value;
            }
        }

        #endregion
    }
}
