/*
 * Compares a master and a target stored procedure parameter and returns null when both are null,
 * or a ComparedObject tagged as a parameter. With an Equal base result it checks the name, ID,
 * default value and the cursor, output and read-only flags. It then compares extended properties
 * and the parameter's data type, appending those results to options.Resultset unless their kinds
 * are ignored.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class StoredProcedureParameterComparer : BaseComparer<StoredProcedureParameter>
    {
        public override ComparedObject CompareObjects(StoredProcedureParameter master, StoredProcedureParameter target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            var compObj = base.CompareObjects(master, target, options);
            compObj.Type = ObjectType.STOREDPROCEDUREPARAMETER;

            // Property and child checks run only when both sides are present.
            if (compObj.Result == ComparisonResult.Equal)
            {
                CompareString("Name", compObj, options);
                CompareProps<int>("ID", compObj);
                CompareString("DefaultValue", compObj, options);
                CompareProps<bool>("IsCursorParameter", compObj);
                CompareProps<bool>("IsOutputParameter", compObj);
                CompareProps<bool>("IsReadOnly", compObj);

                if (!options.IgnoreObjectType[ObjectType.EXTENDEDPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(ExtendedPropertyCollection)).CompareObjects(master.ExtendedProperties, target.ExtendedProperties, options));
                }

                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    // The data type is a single object, so it goes through GetObjectComparer and
                    // Add rather than a collection comparer and AddRange. The factory key is the
                    // SMO DataType, the type SmoDataTypeComparer handles.
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(Microsoft.SqlServer.Management.Smo.DataType)).CompareObjects(master.DataType, target.DataType, options));
                }
            }

            return compObj;
        }
    }
}
