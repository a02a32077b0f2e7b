/*
 * Compares a master and a target default constraint and returns one ComparedObject tagged as a
 * default constraint. The base comparer gives its verdict first. Only when that verdict is Equal
 * are the individual properties checked on the same result. The extended properties then go to
 * their collection comparer, whose findings are appended to the shared options.Resultset.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DefaultConstraintComparer : BaseComparer<DefaultConstraint>
    {
        public override ComparedObject CompareObjects(DefaultConstraint master, DefaultConstraint target, ComparisonOptions options)
        {
            // Two absent objects yield no result at all, so callers must accept null. When only
            // one side is missing, the pair still goes to the base comparer.
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.DEFAULTCONSTRAINT;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", result);
                CompareProps<DateTime>("DateLastModified", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsFileTableDefined", result);
                CompareString("Text", result, options);
                CompareString("Name", result, options);
                CompareProps<bool>("IsSystemNamed", result);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.
                        GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).
                        CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }

            return result;
        }
    }
}
