/*
 * An ApplicationException whose only constructor supplies a fixed message from the strings
 * resource, so callers pass no text.
 */
using SelsaRen.Trigger.Core.Properties;

namespace SelsaRen.Trigger.Core
{
    public class AuditProcedureMissingException : System.ApplicationException
    {
        public AuditProcedureMissingException()
            : base(strings.AuditProcedureMissingExceptionMessage)
        {
            
        }
    }
}
