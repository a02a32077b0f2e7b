/*
 * Generic collection comparer for named objects that wrap an SMO SqlSmoObject; GetName returns
 * each item's Name unchanged, and a null item would throw there.
 */
using System.Collections.Generic;
using System.Collections;

using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerComparer.Interfaces;

namespace SelsaRen.Common.ServerComparer
{
    public class SqlNamedObjectCollectionComparer<Src, Col, SmoSrc> : BaseCollectionComparer<Src, Col>
        where Src : SqlNamedObject<SmoSrc>
        where Col : ISqlObjectCollection, ISqlObjectCollection<Src>, IEnumerable, IEnumerable<Src>
        where SmoSrc : Microsoft.SqlServer.Management.Smo.SqlSmoObject
    {
        public override string GetName(Src obj)
        {
            return obj.Name;
        }
    }
}
