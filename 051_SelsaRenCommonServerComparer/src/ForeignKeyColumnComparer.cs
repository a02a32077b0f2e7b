/*
 * Compares two foreign-key columns. Once the base comparer reports Equal, it checks the
 * identifier, the referenced column and the name on the same result. When both sides are null, it
 * returns null instead of a result.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ForeignKeyColumnComparer : BaseComparer<ForeignKeyColumn>
    {
        public override ComparedObject CompareObjects(ForeignKeyColumn master, ForeignKeyColumn target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.FOREIGNKEYCOLUMN;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", result);
                CompareString("ReferencedColumn", result, options);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
