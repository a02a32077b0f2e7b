/*
 * Represents one schema-name string as a lookup entity stored in the table named by TABLE_NAME.
 * SchemaName owns the field. LookupValue and Value read it back, and LookupValue writes go through
 * the same change-tracking setter. Both property lists are new lists built on every call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
     /// <summary>
     /// SelsaRen.SchemaName Proxy class
     /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SchemaNameEntity : BaseEntity<Int32>, ILookupEntityGeneric<string>, ILookupEntity
    {
        // Fields
        #region Public fields

        public const string TABLE_NAME = "SelsaRen.SchemaName";

        private string m_schemaName;

        #endregion

        #region ILookupEntity Members

        public string LookupValue
        {
            get { return SchemaName; }
            // Assigns the SchemaName property, not m_schemaName, so IsDirty is raised here too.
            set { SchemaName = value; }
        }

        #endregion

        public string SchemaName
        {
            get 
            { 
                return m_schemaName; 
            }
            set
            {
                // Uses ordinal string inequality, so a change in letter case alone, such as from
                // dbo to DBO, counts as a change and sets IsDirty.
                if (m_schemaName != value)
                {
                    IsDirty = true;
                }
                m_schemaName = value;
            }
        }

        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        public override List<ComplyValue> GetProperties()
        {
            // Returns two named values, SchemaName and RowTime. The short variant omits RowTime.
            return new List<ComplyValue>()
            {
                new ComplyValue("SchemaName", SchemaName),
                new ComplyValue("RowTime", RowTime),
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>() 
            {
                new ComplyValue("SchemaName", SchemaName),
            };
        }

        /// <summary>
        /// Value is a getter-only view of LookupValue and so always equals SchemaName.
        /// </summary>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }
    }
}
