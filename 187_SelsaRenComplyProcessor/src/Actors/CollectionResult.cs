/*
 * Holds the outcome of a step as a success flag, info text and event type. Both the default
 * constructor and SetError mark it as failed, and SetSuccess marks it as succeeded.
 */
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Processor.Actors
{
    public class CollectionResult
    {
        public CollectionResult()
        {
            this.Success = false;
        }

        public CollectionResult(string info, AuditEventType eventType, bool success)
        {
            this.Info = info;
            this.EventType = eventType;
            this.Success = success;
        }

        /// <summary>
        /// Overwrites all three values, so nothing from an earlier result lingers; the event type
        /// defaults to None.
        /// </summary>
        public void SetError(string info, AuditEventType eventType = AuditEventType.None)
        {
            this.Success = false;
            this.Info = info;
            this.EventType = eventType;
        }

        public void SetSuccess(string info, AuditEventType eventType = AuditEventType.None)
        {
            this.Success = true;
            this.Info = info;
            this.EventType = eventType;
        }

        public bool Success { get; set;}
        public string Info { get; set;}
        public AuditEventType EventType { get; set;}
    }
}
