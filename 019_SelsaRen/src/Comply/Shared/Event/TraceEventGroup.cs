/*
 * Groups a trace event class and subclass with the SQL object types it applies to.
 * TraceEventSubclass and TraceObjects raise change notifications through SetProperty, while
 * TraceEventClass is a plain property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace SelsaRen.Comply.Shared.Event
{
    [DataContract]
    [Serializable]
    public class TraceEventGroup : NotifyPropertyChanged<TraceEventGroup>
    {
        private int m_traceEventSubclass;
        private List<SqlObjectType> m_traceObjects;

        public TraceEventGroup()
        {
            TraceObjects = new List<SqlObjectType>();
        }

        [DataMember]
        public TraceEventId TraceEventClass { get; set; }

        [DataMember]
        public int TraceEventSubclass
        {
            get { return m_traceEventSubclass; }
            set { this.SetProperty(p => p.TraceEventSubclass, ref m_traceEventSubclass, value); }
        }

        [DataMember]
        public List<SqlObjectType> TraceObjects
        {
            get { return m_traceObjects; }
            set { this.SetProperty(p => p.TraceObjects, ref m_traceObjects, value); }
        }

        /// <summary>
        /// Copies the scalar values and builds a new list from TraceObjects, so adding or removing
        /// items on the clone leaves the source list unchanged; the items themselves are copied as
        /// they are.
        /// </summary>
        public TraceEventGroup Clone()
        {
            return new TraceEventGroup() 
                { 
                    TraceEventClass = TraceEventClass, 
                    TraceEventSubclass = TraceEventSubclass, 
                    TraceObjects = new List<SqlObjectType>(TraceObjects)
                };
        }
    }
}
