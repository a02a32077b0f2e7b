/*
 * Describes one trace event class, its subclass and a list of SQL object types; changes to the
 * subclass and the object list raise property notifications.
 */
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Event
{
    public class TraceEventGroup : NotifyPropertyChanged<TraceEventGroup>
    {
        private int m_traceEventSubclass;
        private List<SqlObjectType> m_traceObjects;

        public TraceEventGroup()
        {
            TraceObjects = new List<SqlObjectType>();
        }

        public TraceEventId TraceEventClass { get; set; }

        public int TraceEventSubclass
        {
            get { return m_traceEventSubclass; }
            set
            {
                this.SetProperty(p => p.TraceEventSubclass, ref m_traceEventSubclass, value);
            }
        }

        public List<SqlObjectType> TraceObjects
        {
            get { return m_traceObjects; }
            set
            {
                this.SetProperty(p => p.TraceObjects, ref m_traceObjects, value);
            }
        }

        /// <summary>
        /// The object list is copied into a new list, so adding or removing entries in the clone's
        /// list leaves the original list unchanged.
        /// </summary>
        public TraceEventGroup Clone()
        {
            return new TraceEventGroup
            {
                TraceEventClass = TraceEventClass,
                TraceEventSubclass = TraceEventSubclass,
                TraceObjects = new List<SqlObjectType>(TraceObjects)
            };
        }
    }
}
