/*
 * Declares a contract for objects that expose two read-only integer parent ids.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
    internal interface ISub2Object
    {
        int ParentId1
        {
            get;
        }
        int ParentId2
        {
            get;
        }
    }
}
