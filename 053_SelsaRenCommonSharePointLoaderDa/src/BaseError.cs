/*
 * Holds one error record: description, a DiagnosticsService.EventSeverity level, the caught
 * exception, and the object type, property name and property type involved; setters are internal
 * to this assembly.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using System;

namespace SelsaRen.Common.SharePointLoader.Data
{
    public class BaseError
    {
        public string Description { get; internal set; }
        public DiagnosticsService.EventSeverity EventType { get; internal set; }
        public Exception Exception { get; internal set; }
        public Type ObjectType { get; internal set; }
        public string PropertyName { get; internal set; }
        public Type PropertyType { get; internal set; }
    }
}
