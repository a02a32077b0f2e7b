using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Chooses how an object that differs is altered in place: programmable objects (those with
    /// bodies) are altered by their body; other classes have no alter form here and are dropped
    /// and created again.
    /// </summary>
    internal static class AlterHelper
    {
        public static DelegateOnGenerateAlterScript CreateAlterScriptHelper(CatalogObject obj)
        {
            if (IsTextual(obj))
                return AlterBody;
            return NoAlter;
        }

        /// <summary>
        /// Whether the object has no body to alter and is therefore dropped and created again.
        /// </summary>
        public static bool IsNotTexturalAndWillBeRecreated(CatalogObject obj)
        {
            return !IsTextual(obj) && !(obj is CatalogTable);
        }

        private static bool IsTextual(CatalogObject obj)
        {
            return obj.SqlObjectCore1 is SqlCommentedObject || obj.SqlObjectCore2 is SqlCommentedObject;
        }

        private static bool AlterBody(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            if (!obj.InBoth)
                return false;
            SqlCommentedObject source = obj.SqlObjectSource as SqlCommentedObject;
            SqlCommentedObject destination = obj.SqlObjectDestination as SqlCommentedObject;
            if (source == null || destination == null || source.Body == null)
                return false;
            return source.Body.ScriptAlter(destination.Body, scriptBefore);
        }

        private static bool NoAlter(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            return false;
        }
    }
}
