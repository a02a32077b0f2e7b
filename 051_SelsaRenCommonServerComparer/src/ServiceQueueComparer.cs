/*
 * Compares a master and a target service queue and returns null when both are null, or a
 * ComparedObject tagged as a service queue. With an Equal base result it checks by property name
 * the activation, retention, poison message and enqueue settings, dates, reader limit, procedure
 * and file group names and row counts. Extended properties come last, unlike in most sibling
 * comparers, and their results are appended to options.Resultset unless that kind is ignored.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ServiceQueueComparer : BaseComparer<ServiceQueue>
    {
        public override ComparedObject CompareObjects(ServiceQueue master, ServiceQueue target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.SERVICEQUEUE;

            // Property checks run only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareProps<ActivationExecutionContext>("ActivationExecutionContext", compObj);
                // The creation and modification dates are among the checked properties, so their
                // values take part in the comparison just as the queue settings do.
                CompareProps<System.DateTime>("CreateDate", compObj);
                CompareProps<System.DateTime>("DateLastModified", compObj);
                CompareString("ExecutionContextPrincipal", compObj, options);
                CompareString("FileGroup", compObj, options);
                CompareProps<int>("ID", compObj);
                CompareProps<bool>("IsActivationEnabled", compObj);
                CompareProps<bool>("IsEnqueueEnabled", compObj);
                CompareProps<bool>("IsPoisonMessageHandlingEnabled", compObj);
                CompareProps<bool>("IsRetentionEnabled", compObj);
                CompareProps<bool>("IsSystemObject", compObj);
                CompareProps<short>("MaxReaders", compObj);
                CompareString("ProcedureDatabase", compObj, options);
                CompareString("ProcedureName", compObj, options);
                CompareString("ProcedureSchema", compObj, options);
                CompareProps<long>("RowCount", compObj);
                CompareString("Schema", compObj, options);
                CompareString("Name", compObj, options);
                // The row count is checked twice, once as RowCount with type long and once as
                // RowCountAsDouble with type double.
                CompareProps<double>("RowCountAsDouble", compObj);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }
            return compObj;
        }
    }
}
