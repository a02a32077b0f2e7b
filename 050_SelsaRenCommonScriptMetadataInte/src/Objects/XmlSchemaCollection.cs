/*
 * Holds an XML schema collection's name, schema, principal id and definition text, and writes them
 * as one row for the XML schema collections table.
 */
using System;

using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class XmlSchemaCollection : DataObject, Interfaces.ISchemaObject, Interfaces.IOwnerObject
    {
        private int m_schemaId = 0;
        private string m_definition = null;
        /// <summary>
        /// Keeps -1 unless PrincipalId is set, and that value is saved as is.
        /// </summary>
        private int m_principalId = -1;
        /// <summary>
        /// Taken from the local clock when the object is built, and saved as the create date.
        /// </summary>
        private DateTime m_createDate = DateTime.Now;
        private string m_schemaName = string.Empty;
        
        public XmlSchemaCollection(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.XmlSchemaCollection)
        {

        }

        #region following properities are not supported at the moment, however are implemented
        /// <summary>
        /// Always reads null and ignores writes, so SaveData stores an empty string for it.
        /// </summary>
        public string PrincipalName { get { return null; } set { } }
        #endregion

        
        public int PrincipalId
        {
            get
            {
                return m_principalId;
            }
            set
            {
                m_principalId = value;
            }
        }

        
        public string Definition
        {
            get
            {
                return m_definition;
            }
            set
            {
                m_definition = value;
            }
        }

        public int SchemaId
        {
            get
            {
                return m_schemaId;
            }
            set
            {
                m_schemaId = value;
            }
        }

        public string SchemaName
        {
            get
            {
                return m_schemaName;
            }
            set
            {
                // A null or empty value is replaced by the store's default schema name before
                // ProcessStringField handles it with the schema type.
                m_schemaName = ProcessStringField(SqlTypes.Schema, m_schemaName, string.IsNullOrEmpty(value) ? DataObjectsStore.DefaultSchemaName : value);
            }
        }

        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.xmlSchemaCollections)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = m_schemaId;
                values[3] = m_principalId;
                values[4] = m_definition;
                values[5] = m_createDate;
                // The schema name stays empty if the setter never ran, and the coalesce also saves
                // a null value as an empty string.
                values[6] = m_schemaName ?? string.Empty;
                values[7] = PrincipalName ?? string.Empty;
                return true;
            }
            return false;
        }
    }
}
