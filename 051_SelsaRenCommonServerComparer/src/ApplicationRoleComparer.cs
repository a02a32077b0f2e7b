/*
 * Compares a master and a target application role. A pair where both sides are null yields null.
 * Otherwise the base comparison runs first, and only when it reports Equal are the role's dates,
 * default schema, ID and name checked against that same result object. Extended properties go
 * through a collection comparer from ComparerFactory, and its results are appended to the shared
 * options.Resultset rather than folded into the returned result.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ApplicationRoleComparer : BaseComparer<ApplicationRole>
    {
        public override ComparedObject CompareObjects(ApplicationRole master, ApplicationRole target,
            ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.APPLICATIONROLE;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareString("DefaultSchema", result, options);
                CompareProps<Int32>("ID", result);
                // IgnoreObjectType holds one flag per ObjectType; when the EXTENDEDPROPERTY flag
                // is true, the child comparison is skipped entirely.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection))
                            .CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", result, options);
            }
            return result;
        }
    }
}
