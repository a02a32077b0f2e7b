/*
 * Generic collection comparer for ISqlObject items, also exposed as ISqlObjectCollectionComparer;
 * its GetName returns each item's Name as it is.
 */
using System.Collections.Generic;
using System.Collections;

using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerComparer.Interfaces;

namespace SelsaRen.Common.ServerComparer
{
    public class SqlObjectCollectionComparer<T, Col> : BaseCollectionComparer<T, Col>
        , ISqlObjectCollectionComparer<T, Col>
        where T : ISqlObject
        where Col : ISqlObjectCollection, ISqlObjectCollection<T>, IEnumerable, IEnumerable<T>
    {
        public override string GetName(T obj)
        {
            return obj.Name;
        }
    }
}
