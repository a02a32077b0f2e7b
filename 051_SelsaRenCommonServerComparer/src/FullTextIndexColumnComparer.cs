/*
 * Compares two full-text index columns. When the base comparer reports Equal, it checks the
 * language, the statistical semantics setting, the type column name and the name, the three
 * strings through the option-aware string comparison. When both sides are null, it returns null.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class FullTextIndexColumnComparer : BaseComparer<FullTextIndexColumn>
    {
        public override ComparedObject CompareObjects(FullTextIndexColumn master, FullTextIndexColumn target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.FULLTEXTINDEXCOLUMN;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareString("Language", result, options);
                CompareProps<int>("StatisticalSemantics", result);
                CompareString("TypeColumnName", result, options);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
