/*
 * Compares two UserDefinedAggregate objects. Both null gives null. Otherwise the base result is
 * tagged USERDEFINEDAGGREGATE and, if Equal, the implementing assembly and class names, two flags,
 * owner, schema and name are compared. Each side's UserDefinedType is then compared by the
 * comparer ComparerFactory returns for that type, and the single result is added to
 * options.Resultset.
 */
using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedAggregateComparer : BaseComparer<UserDefinedAggregate>
    {
        public override ComparedObject CompareObjects(UserDefinedAggregate master, UserDefinedAggregate target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.USERDEFINEDAGGREGATE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareString("ImplementationAssemblyName", comparedObject, options);
                CompareString("ImplementationClassName", comparedObject, options);
                CompareProps<bool>("IsDeterministic", comparedObject);
                CompareProps<bool>("IsSchemaOwned", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareString("Schema", comparedObject, options);
                CompareString("Name", comparedObject, options);

                // Setting USERDEFINEDTYPE in IgnoreObjectType skips only this nested comparison;
                // the property checks above still run.
                if (!options.IgnoreObjectType[ObjectType.USERDEFINEDTYPE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(UserDefinedType)).CompareObjects(master.UserDefinedType, target.UserDefinedType, options));
                }
            }
            return comparedObject;
        }


    }
}
