/*
 * Lists four values naming the outcome of comparing a master and a target object.
 */
namespace SelsaRen.Common.ServerComparer
{
    public enum ComparisonResult
    {
        Equal,
        Different,
        Master,
        Target
    }
}
