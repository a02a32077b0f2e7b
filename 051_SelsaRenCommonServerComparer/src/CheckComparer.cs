/*
 * Compares two check constraints. A null pair yields null, and the property checks run only when
 * the base comparison reports Equal. The constraint's dates, ID, flags, text and name are compared
 * into the returned result. Extended properties, unless that type is ignored, are compared by a
 * collection comparer from ComparerFactory whose results are appended to the shared
 * options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class CheckComparer : BaseComparer<Check>
    {
        public override ComparedObject CompareObjects(Check master, Check target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.CHECK;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<Int32>("ID", result);
                CompareProps<Boolean>("IsChecked", result);
                CompareProps<Boolean>("IsEnabled", result);
                CompareProps<Boolean>("IsFileTableDefined", result);
                CompareProps<Boolean>("NotForReplication", result);
                CompareString("Text", result, options);
                CompareString("Name", result, options);
                CompareProps<Boolean>("IsSystemNamed", result);
                // Unlike most comparers here, this comparer compares extended properties last,
                // after the name and IsSystemNamed flag, so the child results enter
                // options.Resultset after every scalar check on this result.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection))
                            .CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }
            return result;
        }
    }
}
