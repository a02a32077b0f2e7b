/*
 * Represents one row of the SelsaRen.ObjectName lookup table, holding a single object-name string
 * that LookupValue and Value expose under the shared lookup names. Every write, through ObjectName
 * or LookupValue, lands in the same setter, so dirty tracking works the same either way.
 * GetProperties reports the name with RowTime; GetShortListProperties reports the name alone.
 */
namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ObjectNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = @"SelsaRen.ObjectName";
        private string m_objectName;

        public string LookupValue
        {
            get
            {
                return ObjectName;
            }

            // Delegating to the ObjectName setter rather than m_objectName keeps dirty tracking in
            // one place.
            set
            {
                ObjectName = value;
            }
        }

        public string ObjectName
        {
            get
            {
                return m_objectName;
            }
            set
            {
                // String inequality compares text, so reassigning "Orders" over "Orders" leaves
                // IsDirty as it was, while "Orders" to "Items" sets it; this setter never clears
                // the flag.
                if (m_objectName != value)
                {
                    IsDirty = true;
                }
                m_objectName = value;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        /// <summary>
        /// Gets the value to use in user friendly lists.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ObjectName", ObjectName),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ObjectName", ObjectName)
            };
        }
    }
}
