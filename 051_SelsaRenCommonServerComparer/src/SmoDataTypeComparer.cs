/*
 * Compares a master and a target SMO DataType and returns null when both are null, or a
 * ComparedObject tagged as a data type. When the base result is Equal it checks the name,
 * SqlDataType, schema, length, precision, scale, XML constraint and the numeric and string flags
 * by property name. It works on the SMO type itself rather than a ServerLoader type, and
 * StoredProcedureParameterComparer requests a comparer keyed by this same type.
 */
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerComparer
{
    public class SmoDataTypeComparer : BaseComparer<DataType>
    {
        public override ComparedObject CompareObjects(DataType master, DataType target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.DATATYPE;

            // Properties are compared only when both sides are present.
            // This comparer has no child collections.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareString("Name", compObj, options);
                CompareProps<SqlDataType>("SqlDataType", compObj);
                CompareString("Schema", compObj, options);
                CompareProps<int>("MaximumLength", compObj);
                CompareProps<int>("NumericPrecision", compObj);
                CompareProps<int>("NumericScale", compObj);
                CompareProps<XmlDocumentConstraint>("XmlDocumentConstraint", compObj);
                CompareProps<bool>("IsNumericType", compObj);
                CompareProps<bool>("IsStringType", compObj);
            }

            return compObj;
        }
    }
}
