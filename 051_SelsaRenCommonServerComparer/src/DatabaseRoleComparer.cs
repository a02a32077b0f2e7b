/*
 * Compares two database roles, returning null when both are missing. After the base comparison
 * reports Equal, the dates, ID and fixed-role flag are compared, then extended properties (unless
 * ignored), and finally name and owner. Extended-property results are produced by a collection
 * comparer from ComparerFactory and appended to the shared options.Resultset, not to the role's
 * own result.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DatabaseRoleComparer : BaseComparer<DatabaseRole>
    {
        public override ComparedObject CompareObjects(DatabaseRole master, DatabaseRole target,
            ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DATABASEROLE;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<Int32>("ID", result);
                CompareProps<Boolean>("IsFixedRole", result);
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(
                        ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection))
                            .CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", result, options);
                CompareString("Owner", result, options);
            }
            return result;
        }
    }
}
