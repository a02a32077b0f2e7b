/*
 * Compares two user-defined aggregates into a ComparedObject tagged USERDEFINEDAGGREGATE, or null
 * when both are null; there is no system-object filter here. After an Equal base outcome it checks
 * assembly, class, dates, ownership and naming on the result. It then appends extended property,
 * parameter and data type comparisons to options.Resultset, each gated by its own IgnoreObjectType
 * entry.
 */
using SelsaRen.Common.ServerLoader;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedAggregateComparer : BaseComparer<UserDefinedAggregate>
    {
        public override ComparedObject CompareObjects(UserDefinedAggregate master, UserDefinedAggregate target, ComparisonOptions options)
        {
            if (master == null && target == null)
                return null;

            // The result is written to at once, so the base must return an object whenever one
            // aggregate is given. The child blocks below also read both aggregates.
            var result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.USERDEFINEDAGGREGATE;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("AssemblyName", result, options);
                CompareString("ClassName", result, options);
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsSchemaOwned", result);
                CompareString("Owner", result, options);
                CompareString("Schema", result, options);
                CompareString("Name", result, options);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
                if (!options.IgnoreObjectType[ObjectType.USERDEFINEDAGGREGATEPARAMETER])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(UserDefinedAggregateParameterCollection)).CompareObjects(master.Parameters, target.Parameters, options));
                }
                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    // DataType is a single object, so Add puts one entry in the list, after the
                    // parameter entries.
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType)).CompareObjects(master.DataType, target.DataType, options));
                }
            }

            return result;
        }
    }
}
