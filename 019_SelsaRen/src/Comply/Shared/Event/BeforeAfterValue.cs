/*
 * One changed column of an audited record, holding its value before and after the change. The
 * string properties render each value as text, with null shown as empty.
 */
using System;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Event
{
    [Serializable]
    public class BeforeAfterValue
    {
        public string Column { get; set; }

        public object BeforeValue { get; set; }

        public object Value { get; set; }

        public string BeforeValueString
        {
            // Empty when BeforeValue is null, for example when there is no previous value.
            get
            {
                return BeforeValue == null ? string.Empty : BeforeValue.ToString();
            }
        }

        public string AfterValueString
        {
            get
            {
                return Value == null ? string.Empty : Value.ToString();
            }
        }

        private AuditEvent.LookupCache m_lookupIds;

        /// <summary>
        /// Created on first read, so the getter never returns null.
        /// </summary>
        public AuditEvent.LookupCache LookupIds
        {
            get
            {
                if (m_lookupIds == null)
                {
                    m_lookupIds = new AuditEvent.LookupCache();
                }
                return m_lookupIds;
            }
        }

        public override string ToString()
        {
            return "{0}:{1}({2})".With(Column, Value, BeforeValue);
        }
    }
}
