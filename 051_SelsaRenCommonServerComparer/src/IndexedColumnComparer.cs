/*
 * Compares two indexed columns. A null pair yields null, and once the base comparer reports Equal
 * it checks the sort direction, the identifier, whether the column is computed or included, and
 * the name, all on the same result tagged as an indexed column.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class IndexedColumnComparer : BaseComparer<IndexedColumn>
    {
        public override ComparedObject CompareObjects(IndexedColumn master, IndexedColumn target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.INDEXEDCOLUMN;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<bool>("Descending", result);
                CompareProps<int>("ID", result);
                CompareProps<bool>("IsComputed", result);
                CompareProps<bool>("IsIncluded", result);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
