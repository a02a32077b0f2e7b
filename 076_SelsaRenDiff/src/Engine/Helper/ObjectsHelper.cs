using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Object class rules of the schema compare.
    /// </summary>
    internal static class ObjectsHelper
    {
        /// <summary>
        /// Whether objects of the class live on the server rather than in a database.
        /// </summary>
        public static bool IsSQLObjClassServerLevelOnly(SqlObjClass objClass)
        {
            switch (objClass)
            {
                case SqlObjClass.Login:
                case SqlObjClass.ServerRole:
                case SqlObjClass.Credential:
                case SqlObjClass.Alert:
                case SqlObjClass.BackupDevice:
                case SqlObjClass.Job:
                case SqlObjClass.JobHistory:
                case SqlObjClass.LinkedServer:
                case SqlObjClass.Operator:
                case SqlObjClass.ExternalResourcePool:
                    return true;
                default:
                    return false;
            }
        }
    }
}
