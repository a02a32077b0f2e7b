/*
 * Compares a server audit specification on two servers. It returns null when both are absent;
 * otherwise it returns a SERVERAUDITSPECIFICATION entry. On an Equal result, AuditName and Name
 * are compared as strings with the options, and CreateDate, DateLastModified, Enabled, Guid and ID
 * as plain values, so timestamps and identifiers are part of the check.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServerAuditSpecificationComparer : BaseComparer<ServerAuditSpecification>
    {
        public override ComparedObject CompareObjects(ServerAuditSpecification master, ServerAuditSpecification target, ComparisonOptions options)
        {
            if (master == null &&
                target == null)
                return null;

            ComparedObject obj = base.CompareObjects(master, target, options);
            obj.Type = ObjectType.SERVERAUDITSPECIFICATION;

            if (obj.Result == ComparisonResult.Equal)
            {
                CompareString(nameof(ServerAuditSpecification.AuditName), obj, options);
                CompareProps(nameof(ServerAuditSpecification.CreateDate), obj);
                CompareProps(nameof(ServerAuditSpecification.DateLastModified), obj);
                CompareProps(nameof(ServerAuditSpecification.Enabled), obj);
                CompareProps(nameof(ServerAuditSpecification.Guid), obj);
                CompareProps(nameof(ServerAuditSpecification.ID), obj);
                CompareString(nameof(ServerAuditSpecification.Name), obj, options);
            }

            return obj;
        }
    }
}
