/*
 * Compares sub-objects of two T values against a caller-supplied ComparedObject, returning
 * nothing.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer.Interfaces
{
    public interface ISubObjectComparer<T>
    {
        void CompareSubObjects(T master, T target, ComparisonOptions options, ComparedObject res);
    }
}
