/*
 * Internal callbacks for reloading an object class and cancelling collection checks, plus which
 * side of a comparison is the source.
 */
namespace SelsaRen.DataDiff.Engine.Model
{
    using SelsaRen.Common.Scripting;

    internal delegate bool DelegateOnReloadDictionary(SqlObjClass objectClass);

    internal delegate void DelegateOnCollectionCheckCancel();

    /// <summary>
    /// FromMasterToTarget is 0, so it is the default direction.
    /// </summary>
    public enum ComparisonDirection
    {
        FromMasterToTarget,
        FromTargetToMaster
    }
}
