/*
 * Compares two SearchProperty objects, returning null for two nulls and otherwise the base result
 * tagged SEARCHPROPERTY. On Equal it is refined by the description, the two integer IDs, the
 * property set Guid and the name.
 */
using SelsaRen.Common.ServerLoader;
using System;

namespace SelsaRen.Common.ServerComparer
{
    public class SearchPropertyComparer : BaseComparer<SearchProperty>
    {
        public override ComparedObject CompareObjects(SearchProperty master, SearchProperty target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.SEARCHPROPERTY;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareString("Description", comparedObject, options);
                CompareProps<int>("ID", comparedObject);
                CompareProps<int>("IntID", comparedObject);
                // No child comparisons run here, and nothing is appended to options.Resultset.
                CompareProps<Guid>("PropertySetGuid", comparedObject);
                CompareString("Name", comparedObject, options);


            }
            return comparedObject;
        }


    }
}
