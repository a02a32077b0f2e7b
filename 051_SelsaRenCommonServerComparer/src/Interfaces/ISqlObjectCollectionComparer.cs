/*
 * Compares master and target values of type Col into many ComparedObject results, with T
 * constrained to ISqlObject.
 */
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer.Interfaces
{
    public interface ISqlObjectCollectionComparer<T,Col> where T : ISqlObject
    {
        IEnumerable<ComparedObject> CompareObjects(Col master, Col target, ComparisonOptions options);
    }
}
