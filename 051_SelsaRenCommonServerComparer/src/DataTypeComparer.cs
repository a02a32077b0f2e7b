/*
 * Compares two data type descriptors, returning null for a null pair. It checks name, SQL type,
 * schema, length, precision, scale, XML constraint and the numeric and string flags, but only once
 * the base comparison reports Equal. No child comparers are called, so every outcome stays in the
 * returned result.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class DataTypeComparer : BaseComparer<DataType>
    {
        public override ComparedObject CompareObjects(DataType master, DataType target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject result = base.CompareObjects(master, target, options);
            result.Type = ObjectType.DATATYPE;
            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("Name", result, options);
                CompareProps<SqlDataType>("SqlDataType", result);
                CompareString("Schema", result, options);
                CompareProps<Int32>("MaximumLength", result);
                CompareProps<Int32>("NumericPrecision", result);
                CompareProps<Int32>("NumericScale", result);
                CompareProps<XmlDocumentConstraint>("XmlDocumentConstraint", result);
                CompareProps<Boolean>("IsNumericType", result);
                CompareProps<Boolean>("IsStringType", result);
            }
            return result;
        }
    }
}
