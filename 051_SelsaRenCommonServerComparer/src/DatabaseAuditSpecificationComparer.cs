/*
 * Compares two database audit specifications. A null pair returns null. Once the base comparison
 * reports Equal, it checks the audit name, dates, enabled flag, Guid, ID and name into the
 * returned result. No child objects are compared and options.Resultset is left untouched.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DatabaseAuditSpecificationComparer : BaseComparer<DatabaseAuditSpecification>
    {
        public override ComparedObject CompareObjects(DatabaseAuditSpecification master,
            DatabaseAuditSpecification target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DATABASEAUDITSPECIFICATION;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("AuditName", result, options);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<Boolean>("Enabled", result);
                CompareProps<Guid>("Guid", result);
                CompareProps<Int32>("ID", result);
                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
