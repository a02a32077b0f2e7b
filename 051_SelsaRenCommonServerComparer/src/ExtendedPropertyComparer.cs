/*
 * Compares two extended properties. When the base comparer calls them Equal, the stored value is
 * checked as a plain object and the name through the string comparison, the only check here that
 * is given the options.
 */
using System;

using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class ExtendedPropertyComparer : BaseComparer<ExtendedProperty>
    {
        public override ComparedObject CompareObjects(ExtendedProperty master, ExtendedProperty target, ComparisonOptions options)
        {
            if(master == null && target == null)
                return null;

            ComparedObject result = base.CompareObjects(master, target,options);
            result.Type = ObjectType.EXTENDEDPROPERTY;

            if (result.Result == ComparisonResult.Equal)
            {
                CompareProps<object>("Value", result);
                CompareString("Name", result, options);
            }

            return result;
        }
    }
}
