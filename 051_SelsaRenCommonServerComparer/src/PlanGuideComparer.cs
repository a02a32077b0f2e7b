/*
 * Compares two PlanGuide objects. Both null yields null. Otherwise the base result is tagged
 * PLANGUIDE and, if Equal, the hints, ID, disabled flag, parameters, scope fields, scope type and
 * statement are compared, then the extended properties, then the name. Parameters here is a single
 * string compared with CompareString, not a child collection.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class PlanGuideComparer : BaseComparer<PlanGuide>
    {
        public override ComparedObject CompareObjects(PlanGuide master, PlanGuide target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.PLANGUIDE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareString("Hints", comparedObject, options);
                CompareProps<int>("ID", comparedObject);
                CompareProps<bool>("IsDisabled", comparedObject);
                CompareString("Parameters", comparedObject, options);
                CompareString("ScopeBatch", comparedObject, options);
                CompareString("ScopeObjectName", comparedObject, options);
                CompareString("ScopeSchemaName", comparedObject, options);
                CompareProps<PlanGuideType>("ScopeType", comparedObject);
                CompareString("Statement", comparedObject, options);

                // Extended properties are compared between the statement and the name checks.
                // Their results go to options.Resultset, not onto comparedObject.
                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
