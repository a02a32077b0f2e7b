/*
 * Generic contract comparing two values of type T into one ComparedObject.
 */
namespace SelsaRen.Common.ServerComparer.Interfaces
{
    public interface IBaseComparer<T>
    {
        ComparedObject CompareObjects(T master, T target, ComparisonOptions options);
    }
}
