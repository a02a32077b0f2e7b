/*
 * Compares two Schema objects, with an extra filter. When IgnoreSystemObjects is set, a pair in
 * which either present side is a system schema yields null before any comparison. Otherwise the
 * base result is tagged SCHEMA and, if Equal, the ID, system flag, owner and name are compared,
 * and extended properties are appended to options.Resultset.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class SchemaComparer : BaseComparer<Schema>
    {
        public override ComparedObject CompareObjects(Schema master, Schema target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            if(options.IgnoreSystemObjects) 
            {
                // Null sides are skipped in the test. So a system master with a null target also
                // returns null, the same as two missing schemas.
                if((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject)) 
                {
                    return null;
                }
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.SCHEMA;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", comparedObject);
                CompareProps<bool>("IsSystemObject", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareString("Name", comparedObject, options);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }
            }
            return comparedObject;
        }


    }
}
