/*
 * Contract for comparing one master ISqlObject with one target under the given options, producing
 * a single ComparedObject.
 */
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer
{
    public interface ISqlObjectComparer
    {
        ComparedObject CompareObjects(ISqlObject master, ISqlObject target, ComparisonOptions options);
    }
}
