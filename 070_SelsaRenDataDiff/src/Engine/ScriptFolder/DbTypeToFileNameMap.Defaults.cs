namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    using System;
    using System.Linq;
    using SelsaRen.Common.Scripting;

    public partial class DbTypeToFileNameMap
    {
        /// <summary>
        /// Every object type: All (no restriction) and Unknown are no types of their own.
        /// </summary>
        private static SqlObjClass[] SupportedTypesByDefault
        {
            get
            {
                return Enum.GetValues(typeof(SqlObjClass)).Cast<SqlObjClass>()
                    .Where(t => t != SqlObjClass.All && t != SqlObjClass.Unknown).ToArray();
            }
        }
    }
}
