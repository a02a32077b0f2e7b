/*
 * Compares two UserDefinedDataType objects. With IgnoreSystemObjects set, a pair where either
 * present side is a system type returns null before the base comparison. Otherwise the base result
 * is tagged USERDEFINEDDATATYPE and, if Equal, the dates, ID, flags, owner, schema and name are
 * compared. Each side's DataType is then compared through a comparer from ComparerFactory, and its
 * result is added to options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;


namespace SelsaRen.Common.ServerComparer
{
    public class UserDefinedDataTypeComparer : BaseComparer<UserDefinedDataType>
    {
        public override ComparedObject CompareObjects(UserDefinedDataType master, UserDefinedDataType target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            if(options.IgnoreSystemObjects) 
            {
                // Example: with IgnoreSystemObjects true, a system master and a null target, the
                // first test is true, so null is returned just as for two nulls.
                if((master != null && master.IsSystemObject) || (target != null && target.IsSystemObject)) 
                {
                    return null;
                }
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.USERDEFINEDDATATYPE;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("CreateDate", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                CompareProps<int>("ID", comparedObject);
                CompareProps<bool>("IsSchemaOwned", comparedObject);
                CompareProps<bool>("IsSystemObject", comparedObject);
                CompareProps<bool>("IsTableType", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareString("Schema", comparedObject, options);
                CompareString("Name", comparedObject, options);

                if (!options.IgnoreObjectType[ObjectType.DATATYPE])
                {
                    options.Resultset.Add(ComparerFactory.GetObjectComparer(typeof(DataType)).CompareObjects(master.DataType, target.DataType, options));
                }
            }
            return comparedObject;
        }


    }
}
