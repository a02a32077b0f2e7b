/*
 * Compares two audit definitions and returns one ComparedObject tagged AUDIT, or null only when
 * both sides are null. The base comparer decides the overall result first. Only when that result
 * is Equal are the audit's properties compared into the same result. The linked server audit
 * specification is compared separately and added to options.Resultset.
 */
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Shared;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class AuditComparer : BaseComparer<Audit>
    {
        public override ComparedObject CompareObjects(Audit master, Audit target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            // When exactly one side is null, the base comparer decides the outcome, and the
            // property checks below run only if it reports Equal.
            ComparedObject res = base.CompareObjects(master, target, options);
            res.Type = ObjectType.AUDIT;

            if (res.Result == ComparisonResult.Equal)
            {
                CompareString("ServerAuditSpecificationName", res, options);

                if (!options.IgnoreObjectType[ObjectType.SERVERAUDITSPECIFICATION])
                {
                    // The specification result goes into the shared result set as its own entry,
                    // not into res. It is added before the audit's own property checks run.
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(ServerAuditSpecification)).CompareObjects(master.ServerAuditSpecification, target.ServerAuditSpecification, options));
                }

                CompareProps<DateTime>("CreateDate", res);
                CompareProps<DateTime>("DateLastModified", res);
                CompareProps<AuditDestinationType>("DestinationType", res);
                CompareProps<bool>("Enabled", res);
                CompareString("FileName", res, options);
                CompareString("FilePath", res, options);
                CompareString("Filter", res, options);
                CompareProps<Guid>("Guid", res);
                CompareProps<int>("ID", res);
                CompareProps<int>("MaximumFiles", res);
                CompareProps<int>("MaximumFileSize", res);
                CompareProps<AuditFileSizeUnit>("MaximumFileSizeUnit", res);
                CompareProps<Int64>("MaximumRolloverFiles", res);
                CompareProps<OnFailureAction>("OnFailure", res);
                CompareProps<int>("QueueDelay", res);
                CompareProps<bool>("ReserveDiskSpace", res);
                CompareString("Name", res, options);
            }

            return res;
        }
    }
}
