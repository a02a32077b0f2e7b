/*
 * Compares two UserDefinedTypeAttribute objects, returning null for two nulls and otherwise the
 * base result tagged USERDEFINEDTYPEATTRIBUTE. When the base result is Equal, collation, owner,
 * schema, type name and name are compared as strings. ID, length, precision, scale and nullability
 * go through typed CompareProps calls. Nothing is appended to options.Resultset.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedTypeAttributeComparer : BaseComparer<UserDefinedTypeAttribute>
    {
        public override ComparedObject CompareObjects(UserDefinedTypeAttribute master, UserDefinedTypeAttribute target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.USERDEFINEDTYPEATTRIBUTE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                
                CompareString("CollationName", comparedObject, options);
                CompareProps<int>("ID", comparedObject);
                CompareProps<int>("Length", comparedObject);
                CompareProps<int>("NumericPrecision", comparedObject);
                CompareProps<int>("NumericScale", comparedObject);
                CompareProps<bool>("Nullable", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareString("Schema", comparedObject, options);
                // TypeName is compared as a string only, with no DataType or UserDefinedType
                // comparer involved.
                CompareString("TypeName", comparedObject, options);
                CompareString("Name", comparedObject, options);
            }
            return comparedObject;
        }


    }
}
