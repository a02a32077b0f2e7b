/*
 * Compares two triggers into a ComparedObject tagged TRIGGER. It returns null when both triggers
 * are null or, with system objects ignored, when either trigger is a system object. After an Equal
 * base outcome it checks firing events and their activation orders, implementation details, status
 * flags, name and text on the result. Unless they are excluded, it also appends extended property
 * comparisons to options.Resultset.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class TriggerComparer : BaseComparer<Trigger>
    {
        public override ComparedObject CompareObjects(Trigger master, Trigger target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            // A single system trigger on either side is enough to drop the pair, so a system
            // trigger present only in master gives null, not a missing-object result.
            if (options.IgnoreSystemObjects)
            {
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                    return null;
            }

            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.TRIGGER;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("AnsiNullsStatus", result);
                CompareString("AssemblyName", result, options);
                CompareString("ClassName", result, options);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                // Each firing event is a bool paired with an ActivationOrder check: Delete with
                // DeleteOrder, Insert with InsertOrder, and Update with UpdateOrder.
                CompareProps<bool>("Delete", result);
                CompareProps<ActivationOrder>("DeleteOrder", result);
                CompareString("ExecutionContextPrincipal", result, options);
                CompareProps<int>("ID", result);
                CompareProps<ImplementationType>("ImplementationType", result);
                CompareProps<bool>("Insert", result);
                CompareProps<ActivationOrder>("InsertOrder", result);
                CompareProps<bool>("InsteadOf", result);
                CompareProps<bool>("IsEnabled", result);
                CompareProps<bool>("IsEncrypted", result);
                CompareProps<bool>("IsNativelyCompiled", result);
                CompareProps<bool>("IsSchemaBound", result);
                CompareProps<bool>("IsSystemObject", result);
                CompareString("MethodName", result, options);
                CompareProps<bool>("NotForReplication", result);
                CompareProps<bool>("QuotedIdentifierStatus", result);
                CompareProps<bool>("Update", result);
                CompareProps<ActivationOrder>("UpdateOrder", result);
                CompareString("Name", result, options);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    // This reads ExtendedProperties from both triggers, so it depends on the Equal
                    // outcome meaning both sides exist.
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                CompareString("TextBody", result, options);
                CompareString("TextHeader", result, options);
                CompareProps<bool>("TextMode", result);
            }

            return result;
        }
    }
}
