/*
 * Holds one object-name string as a lookup entity for the table named by TABLE_NAME. It offers the
 * name through ObjectName, LookupValue and the read-only Value. Assigning a different name through
 * either writable property sets IsDirty, and both GetProperties lists are built fresh on each
 * call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// SelsaRen.ObjectName Proxy class
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ObjectNameEntity : BaseEntity<Int32>, ILookupEntityGeneric<string>, ILookupEntity
    {
        // Fields
        #region Public fields

        public const string TABLE_NAME = "SelsaRen.ObjectName";

        private string m_objectName;

        #endregion

        #region ILookupEntity Members

        public string LookupValue
        {
            get { return ObjectName; }
            // Goes through the ObjectName property so that lookup assignments are change-tracked
            // like direct ones.
            set { ObjectName = value; }
        }

        #endregion

        public string ObjectName
        {
            get
            {
                return m_objectName;
            }
            set
            {
                // A null-to-null or equal-string assignment does not set IsDirty. Nothing in this
                // class resets IsDirty to false.
                if (m_objectName != value)
                {
                    IsDirty = true;
                }
                m_objectName = value;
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
            // Yields the name and RowTime. GetShortListProperties drops RowTime and keeps only the
            // name.
            return new List<ComplyValue>() 
            {
                new ComplyValue("ObjectName", ObjectName),
                new ComplyValue("RowTime", RowTime),
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>() 
            {
                new ComplyValue("ObjectName", ObjectName),
            };
        }

        /// <summary>
        /// Has no setter and reads through LookupValue, so it always matches ObjectName.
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
