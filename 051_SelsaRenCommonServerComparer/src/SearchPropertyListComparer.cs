/*
 * Compares two SearchPropertyList objects. Both null gives null. Otherwise the base result is
 * tagged SEARCHPROPERTYLIST and, if Equal, the dates, ID, owner and name are compared. The
 * SearchProperties collections are then handed to the collection comparer for
 * SearchPropertyCollection, whose results are appended to options.Resultset.
 */
using System;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public class SearchPropertyListComparer : BaseComparer<SearchPropertyList>
    {
        public override ComparedObject CompareObjects(SearchPropertyList master, SearchPropertyList target, ComparisonOptions options)
        {
            if (master == null && target == null)
            {
                return null;
            }

            ComparedObject comparedObject = base.CompareObjects(master, target, options);
            comparedObject.Type = ObjectType.SEARCHPROPERTYLIST;

            if (comparedObject.Result == ComparisonResult.Equal)
            {
                CompareProps<DateTime>("DateCreated", comparedObject);
                CompareProps<DateTime>("DateLastModified", comparedObject);
                CompareProps<int>("ID", comparedObject);
                CompareString("Owner", comparedObject, options);
                CompareString("Name", comparedObject, options);

                // The property entries are compared only when SEARCHPROPERTY is not ignored and
                // the lists themselves were found Equal.
                if (!options.IgnoreObjectType[ObjectType.SEARCHPROPERTY])
                {
                    options.Resultset.AddRange(ComparerFactory.GetObjectCollectionComparer(typeof(SearchPropertyCollection)).CompareObjects(master.SearchProperties, target.SearchProperties, options));
                }
            }
            return comparedObject;
        }


    }
}
