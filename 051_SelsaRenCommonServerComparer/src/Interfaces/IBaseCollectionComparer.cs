/*
 * Untyped contract that takes the master and target as object and yields a sequence of
 * ComparedObject results.
 */
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer.Interfaces
{
    public interface IBaseCollectionComparer
    {
        IEnumerable<ComparedObject> CompareObjects(object master, object target, ComparisonOptions options);
    }
}
