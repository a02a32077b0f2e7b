/*
 * Decides whether a wrapped loading exception is thrown (true) or dropped without throwing
 * (false).
 */
namespace SelsaRen.Common.SsisLoader
{
    interface ILoadBreakProvider
    {
        bool BreakLoad(SsisPackageComparisonEngineException e);
    }
}
