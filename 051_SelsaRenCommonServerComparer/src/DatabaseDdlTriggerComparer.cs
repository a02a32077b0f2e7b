/*
 * Compares two database DDL triggers. It returns null when both are missing, and also when system
 * objects are ignored and either side is one. Once the base comparison reports Equal, it checks
 * the trigger's settings, CLR assembly/class/method names, execution context, flags and text parts
 * into the result. Extended properties, unless ignored, are compared by a collection comparer and
 * appended to options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DatabaseDdlTriggerComparer : BaseComparer<DatabaseDdlTrigger>
    {
        public override ComparedObject CompareObjects(DatabaseDdlTrigger master, DatabaseDdlTrigger target,
            ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            // This filter runs before the base comparison, so a skipped system trigger produces no
            // result at all, just as a pair that does not exist.
            if (options.IgnoreSystemObjects)
            {
                // One side being a system object is enough to skip the pair. A trigger that is a
                // system object only on master is therefore dropped along with its target. Each
                // side is null-checked because one of them may be missing.
                if ((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject))
                {
                    return null;
                }
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DATABASEDDLTRIGGER;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<Boolean>("AnsiNullsStatus", result);
                CompareString("AssemblyName", result, options);
                CompareProps<Int32>("BodyStartIndex", result);
                CompareString("ClassName", result, options);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<DatabaseDdlTriggerExecutionContext>("ExecutionContext", result);
                CompareString("ExecutionContextUser", result, options);
                CompareProps<Int32>("ID", result);
                CompareProps<ImplementationType>("ImplementationType", result);
                CompareProps<Boolean>("IsEnabled", result);
                CompareProps<Boolean>("IsEncrypted", result);
                CompareProps<Boolean>("IsSystemObject", result);
                CompareString("MethodName", result, options);
                CompareProps<Boolean>("NotForReplication", result);
                CompareProps<Boolean>("QuotedIdentifierStatus", result);
                CompareString("Text", result, options);
                CompareString("Name", result, options);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection))
                            .CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("TextBody", result, options);
                CompareString("TextHeader", result, options);
                CompareProps<Boolean>("TextMode", result);
            }
            return result;
        }
    }
}
