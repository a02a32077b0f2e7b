/*
 * Declares a contract for objects that expose one read-only integer parent id.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
    internal interface ISubObject
    {
        int ParentId
        {
            get;
        }
    }
}
