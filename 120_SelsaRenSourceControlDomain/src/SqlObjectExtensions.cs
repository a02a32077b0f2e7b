using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Helpers;

namespace SelsaRen.SourceControl.Domain
{
    public static class SqlObjectExtensions
    {
        /// <summary>
        /// The object's schema (its owner), empty when it has none.
        /// </summary>
        public static string GetSchemaName(this ISqlObject sqlObject)
        {
            return sqlObject.Owner ?? string.Empty;
        }

        /// <summary>
        /// The folder name of a class in a script folder, e.g. Tables, Views.
        /// </summary>
        public static string ToPlural(this SqlObjClass objectClass)
        {
            return objectClass.ToString().ToPlural();
        }

        /// <summary>
        /// The class's name as the user sees it, e.g. Stored procedure (076's names).
        /// </summary>
        public static string SqlObjClassFullName(this SqlObjClass objectClass)
        {
            return SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullName(objectClass);
        }
    }
}
