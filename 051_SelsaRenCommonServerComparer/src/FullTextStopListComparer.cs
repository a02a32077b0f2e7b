/*
 * Compares two full-text stop lists. When both are absent it returns null, and when the base
 * comparer reports Equal it checks the identifier, the owner and the name on the same result.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class FullTextStopListComparer : BaseComparer<FullTextStopList>
    {
        public override ComparedObject CompareObjects(FullTextStopList master, FullTextStopList target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.FULLTEXTSTOPLIST;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<int>("ID", result);
                CompareString("Owner", result, options);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
